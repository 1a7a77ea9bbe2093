/*
 * Wraps an engine straight 3D line as a public Curve3. It adds only a constructor that builds the
 * engine line from two public points.
 */
#nullable enable

using Flux;

namespace Flux.API;

public class Line3 : Curve3
{
   internal readonly Flux.Line3 Q2;

   protected internal Line3 (Flux.Line3 q) : base (q) => Q2 = q;
   internal static Line3? Wrap (Flux.Line3? q)         => q != null ? new Line3 (q) : null;
   public override string ToString()            => Q2.ToString();
   public override int    GetHashCode()         => Q2.GetHashCode();
   public override bool   Equals (object? obj) => obj is Line3 a && a.Q.Equals (Q);

   public Line3 (Point3 start, Point3 end) : this (new Flux.Line3 (start.Q, end.Q)) {}
}
