/*
 * Exposes one engine bend op to callers: scalar properties read straight through to the engine op
 * on each access, while object-valued ones wrap or copy on every read. Tech, Setup and Settings
 * hand back new wrappers each time, and Mounts and BGData build fresh arrays, so results should be
 * compared with Equals, which matches on the wrapped engine object, rather than by reference.
 * DLDWriter takes these wrappers back and unwraps them through Q.
 */
using System.Linq;

namespace Flux.API;

public class BendOp
{
   internal readonly Flux.BendOp Q;

   protected internal BendOp (Flux.BendOp q) => Q = q;
   internal static BendOp Wrap (Flux.BendOp q) => q != null ? new BendOp (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendOp a && a.Q.Equals (Q);

   /// <summary>
   /// A new BendTech wrapper on each read; a null engine tech gives null through Wrap.
   /// </summary>
   public BendTech    Tech      => BendTech.Wrap (Q.Tech);
   /// <summary>
   /// The tech that owns the op; the same as Tech.
   /// </summary>
   public BendTech    Owner     => BendTech.Wrap (Q.Tech);
   public BendSetup   Setup     => BendSetup.Wrap (Q.Setup);
   public BendOpSettings Settings => BendOpSettings.Wrap (Q.Settings);
   /// <summary>
   /// Each read maps every engine mount through BendMount.Wrap into a new array, so replacing items
   /// in it leaves the op's own mount list untouched.
   /// </summary>
   public BendMount[] Mounts    => Q.Mounts.Select (BendMount.Wrap).ToArray();
   public int[]       PunchMounts => Q.PunchMounts;

   public int      Index          => Q.Index;
   public int      SeqNo          => Q.SeqNo;
   public EBendKind Kind          => Q.Kind;
   public string   Method         => Q.Method;
   public string   Comments       => Q.Comments;
   public double   IntAngle       => Q.IntAngle;
   public double   Radius         => Q.Radius;
   public double   BendLength     => Q.BendLength;
   public double   FlatWidth      => Q.FlatWidth;
   public double   XPosition      => Q.XPosition;
   public double   Deduction      => Q.Deduction;
   public float    BendSpeed      => Q.BendSpeed;
   public double   BendingForce   => Q.BendingForce;
   public float    LinearForce    => Q.LinearForce;
   public double   MCLoadFactor   => Q.MCLoadFactor;
   public double   OpenStroke     => Q.OpenStroke;
   public double   OpenStrokeTr   => Q.OpenStrokeTr;
   public double   DieHeight      => Q.DieHeight;
   public double   PunchHeight    => Q.PunchHeight;
   public double   BoxHeight      => Q.BoxHeight;
   public double   DelemBendDepth => Q.DelemBendDepth;
   public double   IAxisPosition  => Q.IAxisPosition;
   public double   SpringHemDZ    => Q.SpringHemDZ;
   /// <summary>
   /// A new Point3 is built from the engine position on every read.
   /// </summary>
   public Point3   SSTablePos     => new Point3 (Q.SSTablePos);
   public int      BumpSteps      => Q.BumpSteps;
   public int      BumpIndex      => Q.BumpIndex;
   public int      ActualBumpSteps => Q.ActualBumpSteps;
   public bool     IsBumping      => Q.IsBumping;
   public bool     IsCoining      => Q.IsCoining;
   public bool     IsZBendCoining => Q.IsZBendCoining;
   public bool     IsHem          => Q.IsHem;
   public bool     IsHemPrebend   => Q.IsHemPrebend;
   public bool     IsMountain     => Q.IsMountain;
   public bool     UsingSwivelHem => Q.UsingSwivelHem;
   public bool     UsingSwivelTool => Q.UsingSwivelTool;
   public string[] ShadowedMeasurements => Q.ShadowedMeasurements;

   /// <summary>
   /// Engine records, shared with the op rather than copied.
   /// </summary>
   public Flux.ACBSettings ACB    => Q.ACB;
   /// <summary>
   /// Builds a new array of BGData values on each read, one per engine record and in the engine's
   /// order.
   /// </summary>
   public BGData[]       BGData   => Q.BGData.Select (a => new BGData (a)).ToArray();
   public Flux.BAPos[]   BAPos    => Q.BAPos;
   public Flux.BTool     UsedDie  => Q.UsedDie;
   public Flux.BTool     UsedPunch => Q.UsedPunch;

   /// <summary>
   /// Picture of the bend, as the engine draws it; angle is not handed on.
   /// </summary>
   public Flux.Figure GetImage (int width, int height, double angle = 0) => Q.GetImage (width, height);
}
