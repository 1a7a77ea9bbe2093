/*
 * Exposes a core machine held in Q and forwards most properties and calls to it. A machine's
 * configuration lives as files under the data directory, in a folder named by its Id. Setting Name
 * rewrites the options ini there, GetConfig exports the listed local files, and SetConfig imports
 * them and then reloads the machine. Static members work on the lists of available and installed
 * machines without needing an instance.
 */
using System.Collections.Immutable; 
using System.IO;
using System.Linq;
 
namespace Flux.API; 
 
public class Machine 
{
  #region Instance fields & Settings

  internal readonly Flux.Machine Q; 
 
  #endregion 
 
  #region Propery&field copies 
 
  public static string Missing => Flux.Machine.Missing;

  [Rep(667)] 
  public string Name 
  { 
    get => Q.Name; 
    set  
    { 
      // Blank names are ignored. Carriage returns and line feeds become underscores so the stored
      // name stays on one line of the ini file.
      if(!value.IsBlank()) 
      { 
        Q.Name = value.Replace('\n', '_').Replace('\r', '_'); 
        using IniFile f = new($"{FX.DataDir}/Machine/{Id}/{"options"}.ini", ""); 
        f["Data"] .Set("Version", 5).Set("Name", Q.Name);
      } 
    } 
  } 
  public void GetConfig(string folder) 
  { 
    Directory.CreateDirectory(folder); 
    foreach(var name in Flux.Machine.LocalFiles) 
    { 
      string machfile = $"{FX.DataDir}/Machine/{Id}/{name}"; 
      string destpath = Path.Combine(folder, name); 
      // Files that do not exist for this machine are skipped, and existing copies in the target
      // folder are overwritten.
      if(machfile.IsFile()) File.Copy(machfile, destpath, true); 
    }                        
  }
  public void SetConfig(string folder) 
  { 
    foreach(var name in Flux.Machine.LocalFiles) 
    { 
      string srcpath = Path.Combine(folder, name); 
      string dstpath = $"{FX.DataDir}/Machine/{Id}/{name}";                                               
      if(srcpath.IsFile()) File.Copy(srcpath, dstpath, true); 
    }
    // Reload runs after the copy loop so the core machine rereads the replaced files.
    Flux.Machine.Reload(Id); 
  }
  protected internal Machine(Flux.Machine q) => Q = q; 
 
  internal static Machine? Wrap(Flux.Machine? q)  
  { 
    if(q is null) return null; 
    // Wrapping picks the bend or cut wrapper by runtime type, and any other subtype throws.
    if(q is Flux.BendMachine m1) return Flux.API.BendMachine.Wrap(m1); 
    if(q is Flux.CutMachine m2) return Flux.API.CutMachine.Wrap(m2); 
    throw new Exception("Unmapped type " + q.GetType().FullName); 
  }
  #endregion 
   
  #region Overrides 
  public override string ToString() => Q.ToString(); 
 
  public override int GetHashCode() => Q.GetHashCode(); 
 
  public override bool Equals(object? obj) => obj is Machine m && m.Q.Equals(Q); 
 
  #endregion 
   #region proxies 
  [Rep(668)] 
  public string Brand => Q.Brand; 
 
  public string ControlType => Q.ControlType; 
 
  public string EquipmentNumber => Q.EquipmentNumber; 
 
  [Rep(669)] 
  public string Id => Q.Id; 
 
  public string NCExtension => Q.NCExtension;

  public static ImmutableArray<MCIndex> Available =>  
                                         Flux.Machine.Available.Select(MCIndex.Wrap).ToIArray();

  public static ImmutableArray<MCIndex> Installed => 
                                         Flux.Machine.Installed.Select(MCIndex.Wrap).ToIArray();

  public string InstanceSuffix => Q.InstanceSuffix; 
 
  public static bool Install(string idMC, bool setAsDefault = false) => 
                                                               Flux.Machine.Install(idMC, setAsDefault); 
 
  public static void Reload(string idMC) => Flux.Machine.Reload(idMC); 
 
  public static bool Uninstall(string sidMC) => Flux.Machine.Uninstall(sidMC);
  #endregion 
} 
