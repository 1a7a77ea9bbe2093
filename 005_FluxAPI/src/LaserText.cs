/*
 * Public wrapper over an engine laser text step, kept as a LaserStep whose base constructor
 * receives the same engine object.
 */
namespace Flux.API;

public class LaserText : LaserStep
{
   internal readonly Flux.LaserText Q3;

   protected internal LaserText (Flux.LaserText q) : base (q) => Q3 = q;
   internal static LaserText Wrap (Flux.LaserText q) => q != null ? new LaserText (q) : null;
   public override string ToString() => Q3.ToString();
   public override int    GetHashCode() => Q3.GetHashCode();
   public override bool   Equals (object obj) => obj is LaserText a && a.Q.Equals (Q);
}
