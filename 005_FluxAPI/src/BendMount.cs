using System.Linq;

namespace Flux.API;

public class BendMount
{
   internal readonly Flux.BendMount Q;

   protected internal BendMount (Flux.BendMount q) => Q = q;
   internal static BendMount Wrap (Flux.BendMount q) => q != null ? new BendMount (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendMount a && a.Q.Equals (Q);

   public Flux.BTool Tool      => Q.Tool;
   public string  ToolName     => Q.Tool.Name;
   public string  CodeToolName => Q.CodeToolName;
   public bool    IsFlipped    => Q.IsFlipped;
   public bool    IsUpper      => Q.IsUpper;
   public double  Length       => Q.Length;
   public double  XPosition    => Q.XPosition;
   /// <summary>
   /// Left end of the mount on the table.
   /// </summary>
   public double  LPosition    => Q.XPosition - Q.Length / 2;
   public DRange  XSpan        => new DRange (Q.XSpan);
   public Point3  MountPt      => new Point3 (Q.MountPt);
   public List<Flux.BToolPiece> Pieces => Q.Pieces;

   /// <summary>
   /// The tool map's name for the stack of mounts, with the mounts it takes in; blank and none when
   /// the map has no name for the stack.
   /// </summary>
   public static (string, List<BendMount>) CombinedToolName (List<BendMount> mounts, Dictionary<string, string> toolMap, bool useMap)
   {
      var (name, replaced) = Flux.BendMount.CombinedToolName (mounts.Select (a => a.Q).ToList(), toolMap, useMap);
      return (name, replaced.Select (Wrap).ToList());
   }
}
