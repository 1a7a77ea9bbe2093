/*
 * Exposes installed machines and a catalog of licensed machine models to API callers. Machine
 * wraps an internal machine record, and Wrap picks the CutMachine or BendMachine subclass from the
 * record's runtime type, which is what lets the typed Get methods downcast with as. MCEntry builds
 * its catalog from Flux and MetaCAM sources, keeps only licensed IDs, and caches the result in a
 * static list on the first GetAll; every lookup then reads that cache. InstallMachine turns a
 * catalog entry into an installed machine, and UninstallMachine removes one by replacing the whole
 * machine list.
 */
namespace Dradetor.API {
  public class Machine : IEquatable<Machine> {
    internal readonly Dradetor.Machine Q;

    internal Machine(Dradetor.Machine q) => Q = q;

    /// <summary>
    /// A cut or bend record gets its subclass wrapper, any other record gets a plain Machine, and
    /// null stays null.
    /// </summary>
    internal static Machine Wrap(Dradetor.Machine q)
      => q switch {
            null => null,
            Dradetor.CutMachine cm => new CutMachine(cm),
            Dradetor.BendMachine bm => new BendMachine(bm),
            _ => new Machine(q),
         };

    public int ID => Q.ID;

    public string Name {
      get => Q.Name;
      // Each assignment calls Dradetor.Machine.SaveAll right away, so renaming several machines
      // costs one SaveAll per rename.
      set { Q.Name = value; Dradetor.Machine.SaveAll(); }
    }

    public string Brand => Q.Brand;

    public ETech Tech => (ETech)Q.Tech;

    public EProcess Process => Q.Process;

    public override bool Equals(object obj) => Equals(obj as Machine);
    public override int GetHashCode() => Q.GetHashCode();
    public override string ToString() => Q.ToString();

    /// <summary>
    /// Two wrappers are equal when their IDs match, even if they wrap different record instances.
    /// </summary>
    public bool Equals(Machine other)
      => other != null && other.ID == ID;

    /// <summary>
    /// Get all Installed Machines.
    /// </summary>
    public static IEnumerable<Machine> All
      => (from x in Dradetor.Machine.All
          select Wrap(x)).NonNull()
         ;

    /// <summary>
    /// Get all Machines that are currently available for an activity.
    /// </summary>
    public static IEnumerable<Machine> Available
      => (from x in Dradetor.Machine.Available
          select Wrap(x)).NonNull()
         ;

    public static Machine Get(int idMC) => Wrap(Dradetor.Machine.Get(idMC));
  }

  /// <summary>
  /// A catalog entry for a machine model that can be installed; ID holds the numeric ID as text and
  /// NId the number itself.
  /// </summary>
  public class MCEntry : IEquatable<MCEntry> {
    public string ID { get; private set; }
    public string Name { get; private set; }
    public ETech Tech { get; private set; }
    public EProcess Process { get; private set; }
    public string NickName { get; private set; }
    /// <summary>
    /// Brand of the machine.
    /// </summary>
    public string Brand { get; private set; } = "";
    /// <summary>
    /// Family to which the machine belongs.
    /// </summary>
    public string Family { get; private set; } = "";
    public string Table { get; private set; } = "";

    /// <summary>
    /// True when some installed machine has the same numeric ID as this entry.
    /// </summary>
    public bool IsInstalled
      => Dradetor.Machine.All.Any(x => x.ID == NId);

    /// <summary>
    /// Which provider is associated with this machine, ie, Flux/MetaCAM/Etc.
    /// </summary>
    public string Provider { get; private set; } = "";

    public override bool Equals(object obj) => Equals(obj as MCEntry);
    public override int GetHashCode() => this.ID.GetHashCode();
    public bool Equals(MCEntry other) => other != null && other.ID == ID;

    /// <summary>
    /// Filled on the first GetAll call and never reset here, so later changes in the sources or
    /// licenses are not picked up by this process.
    /// </summary>
    static List<MCEntry> sAll;

    private MCEntry(int id, string name, ETech tech, EProcess proc) {
      ID       = id.ToString();
      NId      = id;
      Name     = name;
      Tech     = tech;
      Process  = proc;
      NickName = name;
    }

    internal int NId { get; private set; }

    public override string ToString()
      => $"{ID}. {Name} ({Brand}, {Family})";

    /// <summary>
    /// Returns the idxBrand-th '/'-separated segment of a family path, or an empty span if there
    /// are too few segments.
    /// </summary>
    internal static ReadOnlySpan<char> FamilySegment(
        ReadOnlySpan<char> family, int idxBrand = 0) {
      // Two extra slots keep the wanted segment from being the last range, which would swallow the
      // rest of the text. Example: "A/B/C" with idxBrand 1 gives "B"; with idxBrand 3, Split finds
      // 3 segments, 3 <= 3, so the result is empty.
      Span<Range> parts = stackalloc Range[idxBrand+2];
      if(family.Split(parts, '/') <= idxBrand) return new();
      return family[parts[idxBrand]];
    }

    public static IEnumerable<MCEntry> GetAll(string provider = "") {
      IEnumerable<MCEntry> res = null;

      // Once cached, only the provider filter runs; it ignores case, and a blank provider returns
      // every entry.
      if(sAll != null) {
        res = sAll;
        if(!provider.IsBlank())
          res = res.Where(x => x.Provider.EqualsIC(provider));
        return res; 
      } res = from fx in FX.GetMachines()
              where Lic.IsAllowed(fx.Id)
              select new MCEntry(fx.Id, fx.Name, fx.Tech, fx.Process) {
                 NickName = fx.NickName,
                 Family   = fx.Family,
                 Table    = fx.Table.ToString(),
                 Brand    = FamilySegment(fx.Family, 0).ToString(),
                 Provider = "Flux"
              };

      // MetaCAM entries are always given the Cutting process and take their brand from the second
      // family segment, while Flux entries use the first.
      res = res.Concat(from mc in Dradetor.MCAM.GetMachines()
                       where Lic.IsAllowed(mc.Id)
                       select new MCEntry(mc.Id, mc.Name,
                                          mc.Tech, EProcess.Cutting) {
                          NickName = mc.NickName,
                          Family   = mc.Family,
                          Brand    = FamilySegment(mc.Family, 1).ToString(),
                          Table    = mc.Table,
                          Provider = "MetaCAM"
                        });
      
      // ToList runs both source queries and the license checks once; the cache keeps the
      // unfiltered list so any provider can be filtered later.
      sAll = res.ToList();
      res = sAll;
      
      if(!provider.IsBlank())
        res = res.Where(x => x.Provider.EqualsIC(provider));
      
      return res;
    }

    public static MCEntry GetByID(string idMC)
      => GetAll().FirstOrDefault(x => x.ID.EqualsIC(idMC));

    /// <summary>
    /// Matches nickname or name, ignoring case, and returns the first hit in catalog order, with
    /// Flux entries ahead of MetaCAM.
    /// </summary>
    public static MCEntry GetByName(string macname) 
      => GetAll().FirstOrDefault(x => x.NickName.EqualsIC(macname) ||
                                      x.Name.EqualsIC(macname));

    /// <summary>
    /// If a machine with the entry's numeric ID is already installed, that machine is returned
    /// instead of installing a second one.
    /// </summary>
    public static Machine InstallMachine(MCEntry mc) {
      var q =  Dradetor.Machine.All.FirstOrDefault(x => x.ID == mc.NId);
      q ??=  Praxis.InstallMachine(mc.Tech, int.Parse(mc.ID), mc.NickName,
                                   mc.Brand, mc.Table);
      return Machine.Wrap(q);
    }

    /// <summary>
    /// Throws APIException when the machine is not found, has active layouts, or is not among the
    /// installed NC machines.
    /// </summary>
    public static bool UninstallMachine(Machine mc) {
      var cm = Dradetor.Machine.Get(mc.ID)
        ?? throw new APIException($"The machine '{mc.Name}' is not found.");

      if(Dradetor.EntityUtils.HasActiveLayouts(cm))
        throw new APIException($"The machine '{mc.Name}' is in use and can't be uninstalled now.");

      var all = Dradetor.Machine.All.OfType<Dradetor.NCMachine>().ToArray();
      var upd = all.Where(x => x.ID != mc.ID).ToArray();
      // If dropping this ID leaves the NC machine list the same length, the ID matched no NC
      // machine, so nothing is removed.
      if(upd.Length == all.Length)
        throw new APIException($"Invalid machine '{mc.ID}' for uninstallation.");
      
      // Replaces the whole machine list with every machine except this one.
      Dradetor.Praxis.SetMachines(Dradetor.Machine.All.Where(x => x.ID != mc.ID).ToArray());
      // Success is confirmed by looking the ID up again after the machine list is replaced.
      return Machine.Get(mc.ID) == null;
    }
  }
}
