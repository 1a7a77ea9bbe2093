/*
 * Exposes an engine bend line as a public Entity2. Each property reads and writes the engine
 * object directly, so a change takes effect at once.
 */
using System.Linq;

namespace Flux.API;

public class E2Bendline : Entity2
{
   internal readonly Flux.E2Bendline Q2;

   protected internal E2Bendline (Flux.E2Bendline q) : base (q)
   {
      Q2 = q;
   }

   /// <summary>
   /// Passing null yields null.
   /// </summary>
   internal static E2Bendline Wrap (Flux.E2Bendline q) => q != null ? new E2Bendline (q) : null;
   public override string ToString() => Q2.ToString();
   public override int    GetHashCode() => Q2.GetHashCode();
   public override bool   Equals (object obj) => obj is E2Bendline a && a.Q.Equals (Q);

   public short  BumpCount { get => Q2.BumpCount;      set => Q2.BumpCount      = value; }
   public double Angle     { get => Q2.Angle;          set => Q2.Angle          = value; }

   public double InteriorAngle { get => Q2.InteriorAngle; set => Q2.InteriorAngle = value; }

   public bool   IsFlatBend    { get => Q2.IsFlatBend;    set => Q2.IsFlatBend    = value; }
   public double KFactor       { get => Q2.KFactor;       set => Q2.KFactor       = value; }
   public double PrebendAngle  { get => Q2.PrebendAngle;  set => Q2.PrebendAngle  = value; }

   /// <summary>
   /// Builds a new array of new Point2 wrappers on every read. Replacing its elements leaves the
   /// bend line unchanged, and each read allocates again.
   /// </summary>
   public Point2[] Pts => Q2.Pts.Select (a => new Point2 (a)).ToArray();

   public double Radius { get => Q2.Radius; set => Q2.Radius = value; }
   public short  SeqNo  { get => Q2.SeqNo;  set => Q2.SeqNo  = value; }
}
