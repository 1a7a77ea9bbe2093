/*
 * Public wrapper over an engine BGripper that exposes only its name; equality and hashing defer to
 * the wrapped object, so separate wrappers of it compare equal.
 */
namespace Flux.API;

public class BGripper
{
   internal readonly Flux.BGripper Q;

   protected internal BGripper (Flux.BGripper q) => Q = q;
   internal static BGripper Wrap (Flux.BGripper q) => q != null ? new BGripper (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BGripper a && a.Q.Equals (Q);

   public string Name => Q.Name;
}
