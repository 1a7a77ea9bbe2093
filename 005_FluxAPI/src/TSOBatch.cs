/*
 * Public wrapper over an engine TSO batch exposing no data of its own; text, hashing and equality
 * forward to the engine object.
 */
namespace Flux.API;

public class TSOBatch
{
   internal readonly Flux.TSOBatch Q;

   protected internal TSOBatch (Flux.TSOBatch q) => Q = q;
   internal static TSOBatch Wrap (Flux.TSOBatch q) => q != null ? new TSOBatch (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is TSOBatch a && a.Q.Equals (Q);

}
