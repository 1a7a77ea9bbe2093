/*
 * Each getter reads the wrapped engine info on every call, so nothing is cached here; only Name,
 * MatlName and Thickness have setters, and wrappers over equal engine infos compare equal.
 */
namespace Flux.API;

/// <summary>
/// Header data of a part: names, material, thickness, code file names and the free metadata
/// dictionary. Setters write through to the engine part.
/// </summary>
public class PartInfo
{
   internal readonly Flux.PartInfo Q;

   protected internal PartInfo (Flux.PartInfo q) => Q = q;
   internal static PartInfo Wrap (Flux.PartInfo q) => q != null ? new PartInfo (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is PartInfo a && a.Q.Equals (Q);

   public string   Name        { get => Q.Name;       set => Q.Name       = value; }
   public string   MatlName    { get => Q.MatlName;   set => Q.MatlName   = value; }
   public double   Thickness   { get => Q.Thickness;  set => Q.Thickness  = value; }
   public string   FileName    => Q.FileName;
   public Guid     Guid        => Q.Guid;
   /// <summary>
   /// Dict and Attachments pass the engine's values through unwrapped; Attachments keeps the engine
   /// Flux.Attachment element type.
   /// </summary>
   public Dictionary<string, string> Dict => Q.Dict;
   public Flux.Attachment[] Attachments => Q.Attachments;
   public string   Author      => Q.Author;
   public string   Comments    => Q.Comments;
   public string   Customer    => Q.Customer;
   public string   JobNumber   => Q.JobNumber;
   public string   PartID      => Q.PartID;
   public string   NCMaterial  => Q.NCMaterial;
   public string   SrcFilename => Q.SrcFilename;
   public double   Tensile     => Q.Tensile;
   public double   EModulus    => Q.EModulus;
   public double   Weight      => Q.Weight;
   /// <summary>
   /// Read-only here; the code file names and timestamp come from the engine info as they are.
   /// </summary>
   public string   CodeFileName     => Q.CodeFileName;
   public string   CodeFileNameRoot => Q.CodeFileNameRoot;
   public DateTime CodeTimestamp    => Q.CodeTimestamp;
   /// <summary>
   /// Each read wraps the engine's current flat or model size in a new Size2 or Size3.
   /// </summary>
   public Size2    FlatSize    => new Size2 (Q.FlatSize);
   public Size3    ModelSize   => new Size3 (Q.ModelSize);
}
