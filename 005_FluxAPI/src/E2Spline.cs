/*
 * Wraps an engine spline entity as a public Entity2 with no added members. Equality and hashing
 * defer to the engine object, and Wrap maps null to null.
 */
namespace Flux.API;

public class E2Spline : Entity2
{
   internal readonly Flux.E2Spline Q2;

   protected internal E2Spline (Flux.E2Spline q) : base (q)
   {
      Q2 = q;
   }

   internal static E2Spline Wrap (Flux.E2Spline q) => q != null ? new E2Spline (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is E2Spline a && a.Q.Equals (Q);
}
