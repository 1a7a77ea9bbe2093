/*
 * Public wrapper over an engine stitch cut, a LaserPathCut subtype; its constructor hands the same
 * engine object to the base and to Q4.
 */
namespace Flux.API;

public class StitchCut : LaserPathCut
{
   internal readonly Flux.StitchCut Q4;

   protected internal StitchCut (Flux.StitchCut q) : base (q) => Q4 = q;
   internal static StitchCut Wrap (Flux.StitchCut q) => q != null ? new StitchCut (q) : null;
   public override string ToString() => Q4.ToString();
   public override int    GetHashCode() => Q4.GetHashCode();
   public override bool   Equals (object obj) => obj is StitchCut a && a.Q.Equals (Q);
}
