// Stand-in for the CAM engine (Flux): the bend cell (robot, grippers, pallets, regrip stations)
// and its simulation stages and steps. The cell keeps what it is given; robot motion is not
// computed here, so a stage's steps are the ones handed to it.
using System.Collections.Immutable;
using System.IO;
using System.Text.Json;
using Flux.API;

namespace Flux;

/// <summary>Something placed in the cell: a pallet, a regrip station, a gripper.</summary>
public class BCItem
{
	public string Name { get; set; }
	public override string ToString() => Name;
}

/// <summary>A regrip station with its Y pins.</summary>
public class BRegripStn : BCItem
{
	public double[] YPins { get; set; } = [];
}

/// <summary>An item placed in the cell at a position.</summary>
public class BCComponent
{
	public BCItem Item { get; set; }
	public Point2 Center { get; set; }
	public Point2 Corner { get; set; }
	public bool IsTurned90 { get; set; }
	public bool HasSeparatorSheet { get; set; }
	public override string ToString() => $"{Item} at {Center}";
}

public class BGripper : BCItem
{
	public float Weight { get; set; }
}

public class BGripConfig
{
	public string Name { get; set; }
}

public class BCupGripConfig : BGripConfig
{
	public string[] CupType { get; set; } = [];
	public int[] CupState { get; set; } = [];
}

/// <summary>A gripper of suction cups. Saved as JSON (the stand-in's own .fxbgrip form).</summary>
public class BCupGrip : BGripper
{
	public Point2[] CupPos { get; set; } = [];
	public string[] CupType { get; set; } = [];
	public float DZCup { get; set; }
	public float ZCup { get; set; }
	public float Radius { get; set; }
	public int NCups => CupPos.Length;

	public record CupStatus(bool IsAt, Point2 Pos);

	/// <summary>
	/// Each cup with its position in the cell under the holding transform; a cup is used when it
	/// is not leaking (or when all cups are asked for).
	/// </summary>
	public List<CupStatus> GetCupStatus(BCellTech cell, GripSource source, Matrix3 holdXfm, bool useAllCups)
		=> CupPos.Select((p, i) =>
		{
			var w = p * holdXfm;
			return new CupStatus(useAllCups || !source.LeakyCups.ElementAtOrDefault(i), new Point2(w.X, w.Y));
		}).ToList();

	public void Save(Stream stm) => JsonSerializer.Serialize(stm, new Dto(Name, CupPos.Select(a => new[] { a.X, a.Y }).ToArray(), CupType, DZCup, ZCup, Radius));
	public void SaveAs(string file) { using var s = File.Create(file); Save(s); }

	record Dto(string Name, double[][] Cups, string[] CupType, float DZCup, float ZCup, float Radius);

	public static BCupGrip LoadFXBGrip(Stream stm)
	{
		var d = JsonSerializer.Deserialize<Dto>(stm);
		return d == null ? null : new BCupGrip { Name = d.Name, CupPos = d.Cups.Select(a => new Point2(a[0], a[1])).ToArray(), CupType = d.CupType ?? [], DZCup = d.DZCup, ZCup = d.ZCup, Radius = d.Radius };
	}
	public static BCupGrip LoadFXBGrip(string file) { using var s = File.OpenRead(file); return LoadFXBGrip(s); }

	/// <summary>The cup grippers installed in the data folder (Gripper/*.fxbgrip).</summary>
	public static IEnumerable<BCupGrip> All => Directory.Exists($"{FX.DataDir}/Gripper")
		? Directory.GetFiles($"{FX.DataDir}/Gripper", "*.fxbgrip").Select(LoadFXBGrip)
		: [];
	public static BCupGrip Get(string name) => All.FirstOrDefault(a => a.Name == name);
}

/// <summary>How the gripper holds the part in one phase of the cell's cycle.</summary>
public class GripSource
{
	public Matrix3 GripperHoldXfm { get; set; }
	public bool[] LeakyCups { get; set; } = [];
}

public class DepositPlan
{
	public int CTotalParts { get; set; }
}

public class BendCellSettings
{
}

/// <summary>The bend cell of a bend tech.</summary>
public partial class BCellTech
{
	/// <summary>The .ein writer the API installs.</summary>
	public static Func<Part, string> EINWriter { get; set; }

	public BendTech Tech { get; set; }
	public List<BCComponent> Components { get; } = new();
	public BCComponent GripperBC { get; set; }
	public BGripper Gripper => GripperBC?.Item as BGripper;
	public BCPickup Pickup { get; set; }
	public List<BCDeposit> Deposits { get; } = new();
	public DepositPlan DPlan { get; } = new();
	public BendCellSettings Settings { get; } = new();
	public Mechanism SimMech { get; set; }
	public Point3 CameraPos { get; set; }
	public float PartWeight { get; set; }
	public float Payload { get; set; }
	public bool UsingJawGripper => Gripper != null && Gripper is not BCupGrip;
	public bool HasSeparatorSheet => Components.Any(a => a.HasSeparatorSheet);
	/// <summary>Robot axis values last applied.</summary>
	public IReadOnlyList<double> Axes { get; private set; } = [];

	public void Apply(IReadOnlyList<double> axes) => Axes = axes.ToArray();
	public void Dump(TextWriter tw)
	{
		foreach (var c in Components) tw.WriteLine(c);
		tw.WriteLine($"Axes: {string.Join(", ", Axes)}");
	}

	/// <summary>No renderer: blank pictures of the asked size.</summary>
	public Figure GetPickupFig(Viewpoint vp, int width, int height, Color32 bgrd) => new(new FigBitmap(width, height));
	public Figure GetDepositFig(Viewpoint vp, int width, int height, Color32 bgrd) => new(new FigBitmap(width, height));
	public Figure GetSeparatorFig(Viewpoint vp, int width, int height, Color32 bgrd) => new(new FigBitmap(width, height));
}

public enum EBPhase { eBLoadOp, eBBendOp, eBUnLoadOp }

[Flags]
public enum EBStatus : ulong
{
	None = 0,
	PunchCrash = 1 << 0,
	DieCrash = 1 << 1,
	BGCrash = 1 << 2,
	InvalidMeasurement = 1 << 3,
	ThicknessOutOfRange = 1 << 4,
	PunchOutOfRange = 1 << 5,
	WObjectAlternative = 1 << 6,
	MessageLevelMask = InvalidMeasurement | ThicknessOutOfRange | PunchOutOfRange | WObjectAlternative,
	ErrorLevelMask = PunchCrash | DieCrash | BGCrash,
}

[Flags]
public enum EBStatus2 : ulong
{
	None = 0,
	RotorCrash = 1 << 0,
	HornCrash = 1 << 1,
	ManualExtract = 1 << 2,
	MessageMask = ManualExtract,
	ErrorMask = RotorCrash | HornCrash,
}

[Flags]
public enum EBCStatus : ulong
{
	None = 0,
	GripperCrash = 1 << 0,
	RobotCell = 1 << 1,
	PartWeightProblem = 1 << 2,
	CollisionAvoidance = 1 << 3,
	ErrorMask = GripperCrash | RobotCell,
	MessageMask = PartWeightProblem | CollisionAvoidance,
}

/// <summary>Text ids of the simulation states (the engine's text tables are not part of this stand-in).</summary>
public static class BSimCell
{
	public static Dictionary<EBStatus, int> ErrId { get; } = new();
	public static Dictionary<EBStatus2, int> ErrId2 { get; } = new();
	public static Dictionary<EBCStatus, int> CErrId { get; } = new();
}

public interface ISimStage
{
	string Name { get; }
}

public interface IBSimStage : ISimStage
{
	EBStatus State { get; }
	EBStatus2 State2 { get; }
	EBCStatus CState { get; }
}

/// <summary>A stage of the cell's cycle (pickup, a bend, a regrip, the deposit).</summary>
public class BSimStage : IBSimStage
{
	public BendTech Tech { get; set; }
	public string Name { get; set; }
	public EBStatus State { get; set; }
	public EBStatus2 State2 { get; set; }
	public EBCStatus CState { get; set; }
	public Dictionary<EBPhase, GripSource> GripSources { get; } = new();
	public List<IBSimStep> Steps { get; } = new();
	/// <summary>The grip of the phase; a fresh (identity) grip when none was set.</summary>
	public GripSource GetGripSource(EBPhase phase) => GripSources.TryGetValue(phase, out var g) ? g : GripSources[phase] = new GripSource { GripperHoldXfm = Matrix3.Identity };
	public override string ToString() => Name;
}

public class BCPickup : BSimStage
{
	public BCellTech Cell => Tech?.Cell;
	public BCComponent Shelf { get; set; }
	public BGripConfig GripConfig { get; set; } = new();
	public Matrix3 GripperHoldXfm { get; set; }
	public Matrix3 PartRestXfm { get; set; } = Matrix3.Identity;
}

public class BCDeposit : BSimStage
{
	public BCComponent Shelf { get; set; }
}

public class BCRegrip : BSimStage
{
	public BendOp Op { get; set; }
}

public class BCPoint
{
	public int Speed { get; set; }
	public float[] AuxAxes { get; set; } = [];
}

/// <summary>One step of a stage: what moves where, as functions of the step's progress (lie 0..1).</summary>
public interface IBSimStep
{
	EBPhase Phase { get; }
	float Duration { get; }
	BendOp Op { get; }
	BCPoint BCPoint { get; }
	BRobotPose RobotPose(double lie);
	double RamPos(double lie);
	double BendLie(double lie);
	Matrix3 PartXfm(double lie);
	IEnumerable<Point3> GaugePos(double lie);
	ImmutableArray<float> RegripStnPos(BSimStage stage, double lie);
	double[] ACBLaserPos(double lie);
}

public class BRobotPose
{
	public double[] Axes { get; set; } = [];
	public bool Holding { get; set; }
	public bool IsForwardK { get; set; }
	public EKinematic Kinematic => IsForwardK ? EKinematic.Forward : EKinematic.Inverse;
	public Matrix3 PartXfm { get; set; }
	public Matrix3 WristXfm { get; set; }
	public Matrix3 WristToTip { get; set; }
	public CoordSystem WristCS => (WristXfm ?? Matrix3.Identity).ToCS();
	public CoordSystem TipCS => ((WristToTip ?? Matrix3.Identity) * (WristXfm ?? Matrix3.Identity)).ToCS();
}

/// <summary>Poses of a model's entities in one tech (the transform of each to machine coordinates).</summary>
public class PoseSheet
{
	public enum ETech { Assembly, Bending }
	public class Pose
	{
		public Matrix3 XfmToMC { get; set; } = Matrix3.Identity;
	}
	readonly Dictionary<E3Thick, Pose> mPoses = new();
	public PoseSheet(Model3 model, ETech tech, bool all) { }
	public Pose this[E3Thick ent] => mPoses.TryGetValue(ent, out var p) ? p : mPoses[ent] = new Pose { XfmToMC = ent.Xfm ?? Matrix3.Identity };
}

/// <summary>Reads the cell's configuration ini ([Cell] FloorZ, AxisAPosZ, RailY, Track, Limit1..n = min,max).</summary>
public class CellCfgReader : IDisposable
{
	public static Version IniMaxVersion { get; } = new(2, 0);
	public CellCfgReader(string file, BCellTech tech)
	{
		using var ini = new IniFile(file, "");
		var c = ini["Cell"];
		IniVersion = Version.TryParse(c.Get("Version", "1.0"), out var v) ? v : new(1, 0);
		FloorZ = c.Get("FloorZ", 0.0); AxisAPosZ = c.Get("AxisAPosZ", 0.0); RailY = c.Get("RailY", 0.0);
		Track = Range(c.Get("Track", "0,0"));
		Limit = c.Values.Where(a => a.Key.StartsWith("Limit")).OrderBy(a => a.Key).Select(a => Range(a.Value)).ToArray();
	}
	static DRange Range(string s) { var p = s.Split(','); return new(p[0].ToDouble(), p.ElementAtOrDefault(1)?.ToDouble() ?? 0); }
	public Version IniVersion { get; }
	public double FloorZ { get; }
	public double AxisAPosZ { get; }
	public double RailY { get; }
	public DRange Track { get; }
	public DRange[] Limit { get; }
	public void Dispose() { }
}

/// <summary>A joint of the cell's kinematic tree. Loaded from JSON ({Name, JMin, JMax, Children}).</summary>
public class Mechanism
{
	public string Name { get; set; }
	public double JMin { get; set; }
	public double JMax { get; set; }
	double mJValue;
	/// <summary>Joint value, kept inside JMin..JMax.</summary>
	public double JValue { get => mJValue; set => mJValue = JMax > JMin ? Math.Clamp(value, JMin, JMax) : value; }
	public Matrix3 RootXfm { get; set; }
	public bool Visible { get; set; } = true;
	public List<Mechanism> Children { get; set; } = new();
	public IEnumerable<Mechanism> EnumTree => Children.SelectMany(a => a.EnumTree).Prepend(this);
	public void AddChild(Mechanism m) { if (m != null) Children.Add(m); }
	/// <summary>Moves the root by the vector; false when the mechanism has no root transform to move.</summary>
	public bool ShiftModel(Vector3 v)
	{
		if (RootXfm == null) return false;
		RootXfm.T = RootXfm.T + v;
		return true;
	}
	public void UpdateVisibility(string childMech, bool visible)
	{
		foreach (var m in EnumTree.Where(a => a.Name == childMech)) m.Visible = visible;
	}
	public static Mechanism LoadFrom(Stream stm, string rootDir) => JsonSerializer.Deserialize<Mechanism>(stm);
	public static Mechanism LoadFrom(string file) { using var s = File.OpenRead(file); return LoadFrom(s, Path.GetDirectoryName(file)); }
	public override string ToString() => Name;
}

/// <summary>Report rows of the gripper's cups.</summary>
public class BCupGripDatum
{
	public BCupGripDatum(BCComponent gripper, int index) { Gripper = gripper; Index = index; }
	public BCComponent Gripper { get; }
	public int Index { get; }
}

/// <summary>Report rows of the regrip stations' arms (one per Y pin).</summary>
public class BRegripStnArm
{
	public BRegripStnArm(BCComponent stn, int index) { Station = stn; Index = index; }
	public BCComponent Station { get; }
	public int Index { get; }
}
