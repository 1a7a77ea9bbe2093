/*
 * Opaque public handle to an engine BToolList; text, hashing and equality pass through to the
 * wrapped object, and Wrap turns null into null.
 */
namespace Flux.API;

public class BToolList
{
   internal readonly Flux.BToolList Q;

   protected internal BToolList (Flux.BToolList q) => Q = q;
   internal static BToolList Wrap (Flux.BToolList q) => q != null ? new BToolList (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BToolList a && a.Q.Equals (Q);
}
