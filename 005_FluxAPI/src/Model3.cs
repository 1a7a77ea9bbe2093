namespace Flux.API;

public class Model3
{
   internal readonly Flux.Model3 Q;

   protected internal Model3 (Flux.Model3 q) => Q = q;
   internal static Model3 Wrap (Flux.Model3 q) => q != null ? new Model3 (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Model3 a && a.Q.Equals (Q);
}
