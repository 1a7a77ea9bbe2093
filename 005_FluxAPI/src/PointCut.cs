/*
 * Public wrapper over an engine point cut step; the LaserStep base and Q3 both receive the one
 * engine object passed in.
 */
namespace Flux.API;

public class PointCut : LaserStep
{
   internal readonly Flux.PointCut Q3;

   protected internal PointCut (Flux.PointCut q) : base (q) => Q3 = q;
   internal static PointCut Wrap (Flux.PointCut q) => q != null ? new PointCut (q) : null;
   public override string ToString() => Q3.ToString();
   public override int    GetHashCode() => Q3.GetHashCode();
   public override bool   Equals (object obj) => obj is PointCut a && a.Q.Equals (Q);
}
