/*
 * Opaque public handle to an engine FinishRule; text, hashing and equality all defer to the
 * wrapped object.
 */
namespace Flux.API;

public class FinishRule
{
   internal readonly Flux.FinishRule Q;

   protected internal FinishRule (Flux.FinishRule q) => Q = q;
   internal static FinishRule Wrap (Flux.FinishRule q) => q != null ? new FinishRule (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is FinishRule a && a.Q.Equals (Q);
}
