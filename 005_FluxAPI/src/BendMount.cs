namespace Flux.API;

public class BendMount
{
   internal readonly Flux.BendMount Q;

   protected internal BendMount (Flux.BendMount q) => Q = q;
   internal static BendMount Wrap (Flux.BendMount q) => q != null ? new BendMount (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendMount a && a.Q.Equals (Q);
}
