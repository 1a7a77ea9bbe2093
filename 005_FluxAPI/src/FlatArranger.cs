/*
 * Public wrapper over an engine FlatArranger; q is also handed to the IStepCollection base, Equals
 * compares the base's Q, and Q2 keeps it typed.
 */
namespace Flux.API;

public class FlatArranger : IStepCollection
{
   internal readonly Flux.FlatArranger Q2;

   protected internal FlatArranger (Flux.FlatArranger q) : base (q) => Q2 = q;
   internal static FlatArranger Wrap (Flux.FlatArranger q) => q != null ? new FlatArranger (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is FlatArranger a && a.Q.Equals (Q);
}
