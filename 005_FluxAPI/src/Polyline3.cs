/*
 * Wraps an engine 3D polyline as a public Curve3, built from public points and exposing its
 * vertices.
 */
#nullable enable
using System.Linq;
using System.Collections.Generic;

using Flux;

namespace Flux.API;

public class Polyline3 : Curve3
{
   internal readonly Flux.Polyline3 Q2;

   protected internal Polyline3 (Flux.Polyline3 q) : base (q) => Q2 = q;
   internal static Polyline3? Wrap (Flux.Polyline3? q) => q != null ? new Polyline3 (q) : null;
   public override string ToString() => Q2.ToString();
   public override int GetHashCode() => Q2.GetHashCode();
   public override bool Equals (object? obj) => obj is Polyline3 a && a.Q.Equals (Q);

   /// <summary>
   /// Builds a new list of wrappers on every read.
   /// </summary>
   public IReadOnlyList<Point3> Pts => Q2.Pts.Select (a => new Point3 (a)).ToList();
   /// <summary>
   /// The base stores the new engine polyline in Q, and Q2 is that object cast back.
   /// </summary>
   public Polyline3 (IEnumerable<Point3> pts) : base (new Flux.Polyline3 (pts.Select (a => a.Q))) => Q2 = (Flux.Polyline3) Q;
}
