// Stand-in for the CAM engine (Flux): the bend cell's cycle. Robot motion is not solved here: the
// cycle is the plainest one the part's bend data gives (pick the part up, one stage per bend with a
// regrip before a bend that turns the part over, then deposit it), each stage one step over which
// the ram closes, the flange turns about the bend line and the robot keeps its grip on the part.
using System.Collections.Immutable;
using Flux.API;

namespace Flux;

public partial class BCellTech
{
	/// <summary>
	/// Builds the tech's cycle stages, checks the part and gripper against the robot's payload and
	/// finds the cups that leak (those off the flat); a cup gripper's pickup config gives each cup's
	/// type (the last type for cups beyond the types given) and state (1 used, 0 leaking).
	/// </summary>
	public void Simulate()
	{
		var stages = Tech.Stages;
		stages.Clear();
		Pickup ??= new BCPickup();
		Pickup.Tech = Tech;
		Pickup.Name ??= "Pickup";
		PartWeight = (float)Tech.Owner.Info.Weight;
		Pickup.CState = Payload > 0 && PartWeight + (Gripper?.Weight ?? 0) > Payload ? EBCStatus.PartWeightProblem : EBCStatus.None;
		// The gripper holds the part at its place in the cell; a cup off the flat leaks.
		var grip = GripperBC?.Center ?? default;
		var hold = Matrix3.Translation(grip.X, grip.Y, 0);
		var flat = Tech.Owner.Dwg?.Bound ?? Bound2.Empty;
		var leaky = (Gripper as BCupGrip)?.CupPos.Select(a => a * hold)
			.Select(a => a.X < flat.Left || a.X > flat.Right || a.Y < flat.Bottom || a.Y > flat.Top).ToArray() ?? [];
		if (Gripper is BCupGrip cups)
			Pickup.GripConfig = new BCupGripConfig { CupType = cups.CupPos.Select((_, i) => cups.CupType.ElementAtOrDefault(Math.Min(i, cups.CupType.Length - 1))).ToArray(), CupState = leaky.Select(a => a ? 0 : 1).ToArray() };
		Add(Pickup, EBPhase.eBLoadOp, null);
		BendOp last = null;
		foreach (var op in Tech.Ops)
		{
			if (last != null && last.IsMountain != op.IsMountain)
				Add(new BCRegrip { Tech = Tech, Op = op, Name = $"Regrip {op.Index + 1}" }, EBPhase.eBLoadOp, op);
			Add(op, EBPhase.eBBendOp, op);
			last = op;
		}
		foreach (var d in Deposits)
		{
			d.Tech = Tech;
			d.Name ??= "Deposit";
			Add(d, EBPhase.eBUnLoadOp, null);
		}

		void Add(BSimStage stage, EBPhase phase, BendOp op)
		{
			stage.GripSources[EBPhase.eBUnLoadOp] = new GripSource { GripperHoldXfm = hold, LeakyCups = leaky };
			stage.Steps.Clear();
			stage.Steps.Add(new BCStep(this, stage, phase, op));
			stages.Add(stage);
		}
	}
}

/// <summary>The one step of a stage in the stand-in's cycle; lie runs from 0 to 1 over the step.</summary>
public class BCStep(BCellTech cell, BSimStage stage, EBPhase phase, BendOp op) : IBSimStep
{
	public EBPhase Phase => phase;
	/// <summary>A second per 90° a bend turns the flange; a second for any other step.</summary>
	public float Duration => Bending ? (float)((180 - op.IntAngle) / 90) : 1;
	public BendOp Op => op;
	public BCPoint BCPoint { get; } = new() { Speed = 100 };
	bool Bending => phase == EBPhase.eBBendOp && op != null;
	public double BendLie(double lie) => Bending ? lie : 0;
	/// <summary>The ram closes from the op's open stroke to the bend.</summary>
	public double RamPos(double lie) => (op?.OpenStroke ?? 0) * (1 - BendLie(lie));
	/// <summary>The flange turns about the X axis by the bend's share of its angle.</summary>
	public Matrix3 PartXfm(double lie) => Matrix3.Rotation(EAxis.X, (180 - (op?.IntAngle ?? 180)) * Math.PI / 180 * BendLie(lie));
	public IEnumerable<Point3> GaugePos(double lie) => op?.BGData.Select(a => a.Position) ?? [];
	/// <summary>The wrist sits over the gripper's place on the part as the part moves; the last axis is the flange's turn in degrees.</summary>
	public BRobotPose RobotPose(double lie)
	{
		var grip = cell.GripperBC?.Center ?? default;
		var xfm = PartXfm(lie);
		var p = new Point3(grip.X, grip.Y, 0) * xfm;
		return new BRobotPose
		{
			Axes = [p.X, p.Y, p.Z, (180 - (op?.IntAngle ?? 180)) * BendLie(lie)],
			Holding = stage is not BCDeposit, PartXfm = xfm, WristXfm = Matrix3.Translation(p.X, p.Y, p.Z),
		};
	}
	/// <summary>In a regrip stage the stations' Y pins, else none.</summary>
	public ImmutableArray<float> RegripStnPos(BSimStage s, double lie) => s is BCRegrip
		? cell.Components.Select(a => a.Item).OfType<BRegripStn>().SelectMany(a => a.YPins).Select(a => (float)a).ToImmutableArray()
		: [];
	public double[] ACBLaserPos(double lie) => op?.ACB == null ? [] : [op.ACB.GetPosition(0, true), op.ACB.GetPosition(0, false)];
}
