/*
 * Wraps an engine circular arc as a public Curve3. It builds the arc from four points and exposes
 * its center, radius, transform and a wrapped point sequence.
 */
#nullable enable
using System.Linq;
using System.Collections.Generic;

using Flux;

namespace Flux.API;

public class Arc3 : Curve3
{
   internal readonly Flux.Arc3 Q2;

   protected internal Arc3 (Flux.Arc3 q) : base (q) => Q2 = q;
   internal static Arc3? Wrap (Flux.Arc3? q)          => q != null ? new Arc3 (q) : null;
   public override string ToString()            => Q2.ToString();
   public override int    GetHashCode()         => Q2.GetHashCode();
   public override bool   Equals (object? obj) => obj is Arc3 a && a.Q.Equals (Q);

   public Arc3 (Point3 start, Point3 mid, Point3 threeQ, Point3 end)
      : this (new Flux.Arc3 (start.Q, mid.Q, threeQ.Q, end.Q))
      {}

   public Point3 Center => new Point3 (Q2.Center);
   public double Radius => Q2.Radius;
   public Matrix3 Xfm => Matrix3.Wrap (Q2.Xfm);

    /// <summary>
    /// Returns a deferred sequence: each enumeration calls the engine again and wraps its points
    /// anew, unlike the base overload, which appends into a list.
    /// </summary>
    public IEnumerable<Point3> Discretize(double error)
        => Q.Discretize(error).Select(a => new Point3(a));
}
