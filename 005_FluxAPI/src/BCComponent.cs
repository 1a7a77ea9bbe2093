/*
 * Wraps an engine BCComponent for the public API; text, hashing and equality all defer to the
 * wrapped object, so two wrappers of one object compare equal.
 */
namespace Flux.API;

public class BCComponent
{
   internal readonly Flux.BCComponent Q;

   protected internal BCComponent (Flux.BCComponent q) => Q = q;
   internal static BCComponent Wrap (Flux.BCComponent q) => q != null ? new BCComponent (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BCComponent a && a.Q.Equals (Q);
}
