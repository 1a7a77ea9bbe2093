namespace Flux.API;

public class BendOp
{
   internal readonly Flux.BendOp Q;

   protected internal BendOp (Flux.BendOp q) => Q = q;
   internal static BendOp Wrap (Flux.BendOp q) => q != null ? new BendOp (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendOp a && a.Q.Equals (Q);
}
