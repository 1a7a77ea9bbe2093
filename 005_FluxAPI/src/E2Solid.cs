/*
 * Wraps an engine solid entity as a public Entity2 with no added members. Equality and hashing
 * defer to the engine object, and Wrap maps null to null.
 */
namespace Flux.API;

public class E2Solid : Entity2
{
   internal readonly Flux.E2Solid Q2;

   protected internal E2Solid (Flux.E2Solid q) : base (q)
   {
      Q2 = q;
   }

   internal static E2Solid Wrap (Flux.E2Solid q) => q != null ? new E2Solid (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is E2Solid a && a.Q.Equals (Q);
}
