/*
 * Wraps an engine dimension entity as a public Entity2 with no added members. Equality and hashing
 * defer to the engine object, and Wrap maps null to null.
 */
namespace Flux.API;

public class E2Dimension : Entity2
{
   internal readonly Flux.E2Dimension Q2;

   protected internal E2Dimension (Flux.E2Dimension q) : base (q)
   {
      Q2 = q;
   }

   internal static E2Dimension Wrap (Flux.E2Dimension q) => q != null ? new E2Dimension (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is E2Dimension a && a.Q.Equals (Q);
}
