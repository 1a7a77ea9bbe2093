namespace Flux.API;

public class BendOpSettings
{
   internal readonly Flux.BendOpSettings Q;

   protected internal BendOpSettings (Flux.BendOpSettings q) => Q = q;
   internal static BendOpSettings Wrap (Flux.BendOpSettings q) => q != null ? new BendOpSettings (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendOpSettings a && a.Q.Equals (Q);
}
