namespace Flux.API;

public class Entity2
{
   internal readonly Flux.Entity2 Q;

   protected internal Entity2 (Flux.Entity2 q) => Q = q;
   internal static Entity2 Wrap (Flux.Entity2 q) => q != null ? new Entity2 (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is Entity2 a && a.Q.Equals (Q);
}
