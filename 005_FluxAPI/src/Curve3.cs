/*
 * Public wrapper over engine 3D curves. Wrap picks the concrete wrapper from the engine object's
 * runtime type, so Flipped gives back an Arc3, Line3 or Polyline3 to match the engine result. Most
 * members forward to the engine and wrap what it returns in fresh public objects.
 */
#nullable enable
using System;
using System.Linq;
using System.Collections.Generic;

using Flux;

namespace Flux.API;

public class Curve3
{
   internal readonly Flux.Curve3 Q;

   protected internal Curve3 (Flux.Curve3 q) => Q = q;

   internal static Curve3? Wrap (Flux.Curve3? q)
   {
      if (q == null)
         return null;

      if (q is Flux.Arc3 arc)
         return Arc3.Wrap (arc);

      if (q is Flux.Line3 line)
         return Line3.Wrap (line);

      if (q is Flux.Polyline3 poly)
         return Polyline3.Wrap (poly);

      // Any engine curve type other than the three mapped above ends here.
      throw new Exception ("Unmapped type " + q.GetType().FullName);
   }

   public override string ToString()            => Q.ToString();
   public override int    GetHashCode()         => Q.GetHashCode();
   public override bool   Equals (object? obj) => obj is Curve3 a && a.Q.Equals (Q);

   public TDomain   Domain { get => new TDomain (Q.Domain); set => Q.Domain = value.Q; }
   public Point3    End    => new Point3 (Q.End);
   public Point3    Start  => new Point3 (Q.Start);
   /// <summary>
   /// The engine fills a new list built here, and the points it adds are then copied into the
   /// caller's pts list.
   /// </summary>
   public void Discretize (List<Point3> pts, double fTolerance, bool iAddLast)
   {
      var list = pts.Select (a => a.Q).ToList();
      int n = list.Count;
      Q.Discretize (list, fTolerance, iAddLast);
      // Only points past the original count n are wrapped and appended. For example, with 2 points
      // passed in and 5 added by the engine, the list reaches 7 and Skip(2) appends those 5; any
      // change the engine makes to the first 2 is not carried back.
      pts.AddRange (list.Skip (n).Select (a => new Point3 (a)));
   }

   public Vector3  EvalTangent (double t) => new Vector3 (Q.EvalTangent (t));
   public Point3   Evaluate    (double t) => new Point3 (Q.Evaluate (t));
   public Curve3?  Flipped ()  => Wrap (Q.Flipped());
   /// <summary>
   /// Sums DistTo over the pairs SelectPair forms from a discretization at a fixed tolerance of 1,
   /// so the value depends on that tolerance.
   /// </summary>
   public double   Length      => Q.Discretize(1).SelectPair (((a, b) => a.DistTo (b))).Sum();
}
