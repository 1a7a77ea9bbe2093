/*
 * Read-only public view of the per-bend settings of an engine bend op, reached through
 * BendOp.Settings. Every property is an expression body over Q, so each read returns the engine's
 * current value and nothing is stored in the wrapper; Equals and GetHashCode go by the wrapped
 * engine object.
 */
namespace Flux.API;

public class BendOpSettings
{
   internal readonly Flux.BendOpSettings Q;

   protected internal BendOpSettings (Flux.BendOpSettings q) => Q = q;
   internal static BendOpSettings Wrap (Flux.BendOpSettings q) => q != null ? new BendOpSettings (q) : null;
   public override string ToString() => Q.ToString();
   public override int    GetHashCode() => Q.GetHashCode();
   public override bool   Equals (object obj) => obj is BendOpSettings a && a.Q.Equals (Q);

   public EBendSafety BendSafetyMethod => Q.BendSafetyMethod;
   public EFootSwitch FootSwitch => Q.FootSwitch;
   public Flux.EBAMethod BAMethod => Q.BAMethod;
   /// <summary>
   /// The BA values, like every property here, are plain reads with no unit change or range check
   /// in the wrapper.
   /// </summary>
   public double BAStaticAngle   => Q.BAStaticAngle;
   public double BAStaticSpeed   => Q.BAStaticSpeed;
   public double BADownSpeed     => Q.BADownSpeed;
   public double BATiltAngle     => Q.BATiltAngle;
   public double BATiltSpeed     => Q.BATiltSpeed;
   public double BADecompression => Q.BADecompression;
   public double SafetyStopAngle => Q.SafetyStopAngle;
   public Flux.EBGTransition BGTransition => Q.BGTransition;
   public bool   BGParallelRetract => Q.BGParallelRetract;
   public double BGTransitionDelay => Q.BGTransitionDelay;
   public float  BGXSpeed  => Q.BGXSpeed;
   public float  BGY1Speed => Q.BGY1Speed;
   public float  BGY2Speed => Q.BGY2Speed;
   public float  BGY3Speed => Q.BGY3Speed;
   public float  BGZ1Speed => Q.BGZ1Speed;
   public float  BGZ2Speed => Q.BGZ2Speed;
   public float  BGZ3Speed => Q.BGZ3Speed;
   /// <summary>
   /// The Ram values follow the same pass-through rule; a change made to the engine settings shows
   /// on the next read.
   /// </summary>
   public double RamBendDelay   => Q.RamBendDelay;
   public double RamPinchCorrect => Q.RamPinchCorrect;
   public float  RamVDecompress => Q.RamVDecompress;
   public float  RamVOpen       => Q.RamVOpen;
   public float  RamVPinch      => Q.RamVPinch;
   public double RamZDecompress => Q.RamZDecompress;
   public double RamZSafety     => Q.RamZSafety;
}
