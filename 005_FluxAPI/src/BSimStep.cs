/*
 * Pairs an API stage with an engine simulation step and exposes the step's motion data. Most
 * values are sampled at a caller-given lie, and the fixed properties read the pose and ram at lie
 * 1. Engine results are converted into API wrapper types on every access, so nothing is cached.
 */
using System.Collections.Immutable;
using System.Linq;

namespace Flux.API
{
	public class BSimStep
	{
		internal readonly IBSimStep	Q;
		public readonly BSimStage	Stage;

		public BSimStep(BSimStage stage, IBSimStep step) {
			Stage	= stage;
			Q		= step;
		}

		public EBPhase			Phase		=> Q.Phase;
		public float			Duration	=> Q.Duration;
		/// <summary>
		/// When no robot pose exists at lie 1, Kinematic defaults to Inverse, and the CS getters
		/// fall back to the world coordinate system.
		/// </summary>
		public EKinematic		Kinematic	=> Q.RobotPose(1)?.Kinematic ?? EKinematic.Inverse;
		public CoordSystem		GetTipCS(double lie)	=> new(Q.RobotPose(lie)?.TipCS ?? Flux.CoordSystem.World);
		public CoordSystem		GetWristCS(double lie)	=> new(Q.RobotPose(lie)?.WristCS ?? Flux.CoordSystem.World);

		public int				Speed		=> Q.BCPoint.Speed;
		/// <summary>
		/// RobotAxes, WristToTip and Holding all read the robot pose at lie 1.
		/// </summary>
		public double[]			RobotAxes	=> Q.RobotPose(1).Axes;
		public float[]			AuxAxes		=> Q.BCPoint.AuxAxes;
		public Matrix3			WristToTip	=> Matrix3.Wrap(Q.RobotPose(1).WristToTip);
		public bool				Holding		=> Q.RobotPose(1).Holding;
        public double 			RamPos		=> Q.RamPos(1);
		public BendOp			Op			=> new(Q.Op);

		public double			 GetBendLie(double lie)		=> Q.BendLie(lie);
		public Point3[]			 GetGaugesPos(double lie)	=> Q.GaugePos(lie).Select(x => new Point3(x)).ToArray();
		public double			 GetRamPos(double lie)		=> Q.RamPos(lie);
		public Matrix3			 GetPartXfm(double lie)		=> Matrix3.Wrap(Q.PartXfm(lie));
		public BRobotPose		 GetRobotPose(double lie)	=> BRobotPose.Wrap(Q.RobotPose(lie));
		/// <summary>
		/// The engine object of the stage passed in is used here, not this step's own Stage.
		/// </summary>
		public ImmutableArray<float> GetRegripStnPos(BSimStage stage, double lie)	=> Q.RegripStnPos(stage.Q0, lie);
		public double[]			 GetACBLaserPos(double lie)	=> Q.ACBLaserPos(lie);
	}
}
