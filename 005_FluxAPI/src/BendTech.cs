/*
 * Top of the public bend-program view: from a tech a caller reaches its machine, setups, ops, cell
 * tech and DLD writer, each wrapped afresh on access, with null engine links staying null.
 */
using System.Linq;

namespace Flux.API;

public class BendTech
{
   internal readonly Flux.BendTech Q;

   protected internal BendTech (Flux.BendTech q) => Q = q;
   internal static BendTech Wrap (Flux.BendTech q) => q != null ? new BendTech (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendTech a && a.Q.Equals (Q);

   public BendMachine Machine  => BendMachine.Wrap (Q.Machine);
   public BendSetup   Setup    => BendSetup.Wrap (Q.Setup);
   /// <summary>
   /// Each read builds new wrapper arrays; editing them does not touch the tech.
   /// </summary>
   public BendSetup[] Setups   => Q.Setups.Select (BendSetup.Wrap).ToArray();
   public BendOp[]    Ops      => Q.Ops.Select (BendOp.Wrap).ToArray();
   /// <summary>
   /// Counts the engine ops directly, so it matches Ops.Length without building any wrappers.
   /// </summary>
   public int         BendCount => Q.Ops.Count;
   public BCellTech   CellTech => BCellTech.Wrap (Q.Cell);
   public string      Material => Q.Material;
   public bool        NCPictures => Q.NCPictures;
   public bool        IsHalfTandem => Q.IsHalfTandem;
   public double      BendToolShorterBy => Q.BendToolShorterBy;

   /// <summary>
   /// Wraps the engine's writer on each call; a null writer gives null.
   /// </summary>
   public DLDWriter GetDLDWriter() => DLDWriter.Wrap (Q.GetDLDWriter());
}
