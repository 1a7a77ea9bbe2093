/*
 * Wraps an engine polyline for the public API, passing each query through to the wrapped object.
 */
namespace Flux.API;

/// <summary>
/// Public wrapper over an engine polyline of lines and arcs.
/// </summary>
public class Pline
{
   internal readonly Flux.Pline Q;

   protected internal Pline (Flux.Pline q) => Q = q;
   /// <summary>
   /// A null engine polyline maps to null, not an empty wrapper, so E2Pline.Pline stays null when
   /// its entity has no polyline.
   /// </summary>
   internal static Pline Wrap (Flux.Pline q) => q != null ? new Pline (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   /// <summary>
   /// Equality goes by the engine polyline, so two wrappers of the same polyline compare equal.
   /// </summary>
   public override bool   Equals (object obj) => obj is Pline a && a.Q.Equals (Q);

   public double Area     => Q.Area;
   public Bound2 Bound    => new Bound2 (Q.Bound);
   public bool   IsClosed => Q.IsClosed;
   public double Length   => Q.Length;
}
