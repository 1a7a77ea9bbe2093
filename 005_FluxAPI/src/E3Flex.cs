/*
 * Public view of an engine flex entity, a thick entity whose engine object is held three times, as
 * Q, Q2 and Q3, each typed to a different level. Properties forward to the engine. Reads build
 * fresh wrappers, and the spine and trims go through their own Wrap methods.
 */
#nullable enable
using System.Linq;
using System.Collections.Generic;

using Flux;

namespace Flux.API;

public class E3Flex : E3Thick
{
   internal readonly Flux.E3Flex Q3;

   protected internal E3Flex (Flux.E3Flex q) : base (q) => Q3 = q;
   internal static E3Flex Wrap (Flux.E3Flex q)            => q != null ? new E3Flex (q) : null;
   public override string ToString()            => Q3.ToString();
   public override int    GetHashCode()         => Q3.GetHashCode();
   public override bool   Equals(object? obj) => obj is E3Flex a && a.Q.Equals (Q);

   public string    Moniker        => Q3.Moniker;
   public bool      IsMountain     { get => Q3.IsMountain;    set => Q3.IsMountain    = value; }
   public bool IsPostBent     { get => Q3.IsPostBent;    set => Q3.IsPostBent    = value; }
   public bool IsPreBent      { get => Q3.IsPreBent;     set => Q3.IsPreBent     = value; }
   public double    KFactor        { get => Q3.KFactor;       set => Q3.KFactor       = value; }
   /// <summary>
   /// Null from the engine gives null.
   /// </summary>
   public E2Bendline PairedBendline => E2Bendline.Wrap (Q3.PairedBendline);
   public double    Radius         { get => Q3.Radius;   set => Q3.Radius    = value; }
   public CoordSystem Socket { get => new (Q3.Socket); set => Q3.Socket = value.Q; }
   /// <summary>
   /// Throws for any engine spine other than an air-bend spine, since FlexSpine.Wrap maps only that
   /// type.
   /// </summary>
   public FlexSpine Spine => FlexSpine.Wrap (Q3.Spine);
   /// <summary>
   /// The getter is deferred and wraps anew on each enumeration; the setter unwraps each Pline to
   /// its engine object.
   /// </summary>
   public IEnumerable<Pline> Trims { get => Q3.Trims.Select (Pline.Wrap); set => Q3.Trims = value.Select (a => a.Q); }

   public (Point3, Point3) Axis
   {
      get
      {
         Flux.Point3 c = default, d = default;
         // The engine fills c and d through out parameters, and they are returned in that order as
         // new Point3 wrappers.
         Q3.GetAxis (out c, out d);
         return new (new (c), new (d));
      }
   }

   public (Point3 Point, Vector3 Vector) Project (Point2 pt)
   {
      var (point, vector) = Q3.Project (pt.Q);
      return new (new (point), new (vector));
   }

   /// <summary>
   /// Read through the E3Thick-typed reference, which points at the same engine object as Q3.
   /// </summary>
   public double Thickness => Q2.Thickness;
}
