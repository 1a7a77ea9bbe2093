/*
 * Public wrapper over engine I/O settings with no members of its own; text, hashing and equality
 * all forward to the wrapped engine object.
 */
namespace Flux.API;

public class IOSettings
{
   internal readonly Flux.IOSettings Q;

   protected internal IOSettings (Flux.IOSettings q) => Q = q;
   internal static IOSettings Wrap (Flux.IOSettings q) => q != null ? new IOSettings (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is IOSettings a && a.Q.Equals (Q);
}
