namespace Flux.API;

public class BendTech
{
   internal readonly Flux.BendTech Q;

   protected internal BendTech (Flux.BendTech q) => Q = q;
   internal static BendTech Wrap (Flux.BendTech q) => q != null ? new BendTech (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendTech a && a.Q.Equals (Q);
}
