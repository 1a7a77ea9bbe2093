// Stand-in for the CAM engine (Flux): the bending model. Machines are read from the data folder
// (<data>/Machine/<id>/options.ini); a part's bend tech keeps its ops, setups and mounts as plain
// records, made from the flat's bend lines. Tools are picked from the machine's tools.ini (see
// BendTooler); sequencing is not done here.
using System.IO;
using Flux.API;

namespace Flux;

public class Machine
{
	public const string Missing = "(missing)";
	/// <summary>The files of a machine that GetConfig/SetConfig copy.</summary>
	public static readonly string[] LocalFiles = ["options.ini", "tools.ini", "template.dld"];
	static readonly Dictionary<string, Machine> sCache = new(StringComparer.OrdinalIgnoreCase);

	public string Id { get; set; }
	public string Name { get; set; }
	public string Brand { get; set; }
	public string ControlType { get; set; }
	public string EquipmentNumber { get; set; }
	public string NCExtension { get; set; } = ".nc";
	public string InstanceSuffix { get; set; } = "";
	/// <summary>The number in the machine id.</summary>
	public int IdN => int.TryParse(new string(Id.Where(char.IsDigit).ToArray()), out var n) ? n : 0;
	public string Folder => $"{FX.DataDir}/Machine/{Id}";
	public override string ToString() => Name ?? Id;

	/// <summary>
	/// The installed machine of that id, read once from its options.ini ([Data] Type = Bend, Cut or
	/// Fold); null when the machine is not installed.
	/// </summary>
	public static Machine Get(string id)
	{
		if (id.IsBlank()) return null;
		lock (sCache)
		{
			if (sCache.TryGetValue(id, out var mc)) return mc;
			var dir = $"{FX.DataDir}/Machine/{id}";
			if (!Directory.Exists(dir)) return null;
			return sCache[id] = Read(id, dir);
		}
	}

	static Machine Read(string id, string dir)
	{
		using var ini = new IniFile($"{dir}/options.ini", "");
		var data = ini["Data"];
		Machine mc = data.Get("Type", "Bend") switch { "Cut" => new CutMachine(), "Fold" => new FoldMachine(), _ => new BendMachine() };
		mc.Id = id;
		mc.Load(ini);
		return mc;
	}

	protected virtual void Load(IniFile ini)
	{
		var d = ini["Data"];
		Name = d.Get("Name", Id); Brand = d.Get("Brand", ""); ControlType = d.Get("Control", "");
		EquipmentNumber = d.Get("Equipment", ""); NCExtension = d.Get("NCExtension", NCExtension);
	}

	public static IEnumerable<MCIndex> Installed => Directory.Exists($"{FX.DataDir}/Machine")
		? Directory.GetDirectories($"{FX.DataDir}/Machine").Select(a => Get(Path.GetFileName(a))).Where(a => a != null).Select(MCIndex.For)
		: [];
	/// <summary>Machines whose definitions ship in the models folder.</summary>
	public static IEnumerable<MCIndex> Available => Directory.Exists($"{FX.WadDir}/machine")
		? Directory.GetDirectories($"{FX.WadDir}/machine").Select(a => MCIndex.For(Read(Path.GetFileName(a), a)))
		: [];

	/// <summary>Copies the machine's definition from the models folder into the data folder.</summary>
	public static bool Install(string idMC, bool setAsDefault)
	{
		var src = $"{FX.WadDir}/machine/{idMC}";
		if (!Directory.Exists(src)) return false;
		var dst = $"{FX.DataDir}/Machine/{idMC}";
		Directory.CreateDirectory(dst);
		foreach (var f in Directory.GetFiles(src)) File.Copy(f, Path.Combine(dst, Path.GetFileName(f)), true);
		if (setAsDefault) FX.DefaultMachine = idMC;
		Reload(idMC);
		return true;
	}

	public static bool Uninstall(string idMC)
	{
		var dir = $"{FX.DataDir}/Machine/{idMC}";
		if (!Directory.Exists(dir)) return false;
		Directory.Delete(dir, true);
		Reload(idMC);
		return true;
	}

	/// <summary>Drops the cached machine, so the next Get reads its files again.</summary>
	public static void Reload(string idMC) { lock (sCache) sCache.Remove(idMC); }
}

public class BendMachine : Machine
{
	public string NCName { get; set; }
	public string Post { get; set; }
	public double Tonnage { get; set; }
	public double TableLength { get; set; }
	public double OpenHeight { get; set; }
	public double NCXCenter { get; set; }
	public string BGSystem { get; set; }
	public bool BGY1NearY2 { get; set; }
	public bool IsValdano { get; set; }
	public bool IsNCAllowed { get; set; } = true;
	public static new BendMachine Get(string id) => Machine.Get(id) as BendMachine;
	public bool HasLCBV2 { get; set; }
	public bool HasSSTable { get; set; }
	public bool HasSwivelHemUnit { get; set; }
	public bool HasSwivelToolUnit { get; set; }
	public Dictionary<string, string> Extra { get; } = new();
	public Dictionary<string, string> MaterialMap { get; } = new();
	public Dictionary<string, string> ToolMap { get; } = new();
	/// <summary>The bend aid slots: left and right of this machine and of a tandem partner; none fitted.</summary>
	public BendAidDef[] BendAids { get; set; } = [new(), new(), new(), new()];
	public BendMCSettings Settings { get; } = new();
	public SSConfig SSConfig { get; } = new();

	protected override void Load(IniFile ini)
	{
		base.Load(ini);
		var d = ini["Data"];
		NCName = d.Get("NCName", Name); Post = d.Get("Post", ""); BGSystem = d.Get("BGSystem", "");
		Tonnage = d.Get("Tonnage", 0.0); TableLength = d.Get("TableLength", 0.0); OpenHeight = d.Get("OpenHeight", 0.0);
		NCXCenter = d.Get("NCXCenter", TableLength / 2);
		foreach (var (k, v) in ini["Extra"].Values) Extra[k] = v;
		foreach (var (k, v) in ini["MaterialMap"].Values) MaterialMap[k] = v;
		foreach (var (k, v) in ini["ToolMap"].Values) ToolMap[k] = v;
	}

	/// <summary>Text of one of the machine's data files.</summary>
	public string GetMCDataText(string file) => File.ReadAllText($"{Folder}/{file}");
}

public class FoldMachine : Machine
{
	public string Post { get; set; }
	public bool IsNCAllowed { get; set; } = true;
	public static new FoldMachine Get(string id) => Machine.Get(id) as FoldMachine;

	protected override void Load(IniFile ini)
	{
		base.Load(ini);
		Post = ini["Data"].Get("Post", "");
	}
}

public class BendMCSettings
{
	public BendOpSettings OpDefault { get; } = new();
}

public class SSConfig
{
	public int LiftNCCount { get; set; }
}

public class BendAidDef
{
	public enum EKind { None, TB8000_3000NT }
	public EKind Kind { get; set; }
	public double MaxAngle { get; set; }
}

public enum EBGTransition { TDC, Decompression, MutePoint, TDCStop, DownButton }

/// <summary>How bend aids follow the part.</summary>
public enum EBAMethod { Follow, StaticAngle }

public enum EBValency { Single, Double }

public enum EBGSystem { Standard, T9Axis }

/// <summary>Output settings of a bend tech.</summary>
public class BendTechSettings
{
	public class OutputSettings
	{
		public string BendCodeDestination { get; set; }
		public string BendRepDestination { get; set; }
		public bool BendNCLocked { get; set; }
	}
	public OutputSettings Outputs { get; } = new();
}

/// <summary>
/// The bending of a part on one machine: one op per bend line of the flat, in the lines' sequence
/// order, all in one setup.
/// </summary>
public partial class BendTech
{
	public Part Owner { get; set; }
	public BendMachine Machine { get; set; }
	public BendMachine BMachine => Machine;
	public List<BendSetup> Setups { get; } = new();
	public BendSetup Setup => Setups.FirstOrDefault();
	public List<BendOp> Ops { get; } = new();
	public string Material { get; set; }
	public bool NCPictures { get; set; }
	public double BendToolShorterBy { get; set; }
	public BCellTech Cell { get; set; }
	public Model3 Model => Owner?.Model;
	public bool IsHalfTandem { get; set; }
	public bool OverbendBNC { get; set; }
	public BendTechSettings Settings { get; } = new();
	public List<ProgOutput> Outputs { get; } = new();
	public List<IBSimStage> Stages { get; } = new();
	public List<FBoost.E> BoostErrors { get; } = new();
	public int ErrorCount => BoostErrors.Count;
	/// <summary>Tool-setup optimisation needs every op tooled.</summary>
	public bool ReadyForTSO => Ops.Count > 0 && Ops.All(a => a.Mounts.Count > 0);

	/// <summary>Gives the part a bend tech on the machine; NoBendlines when its flat has none.</summary>
	public static Flux.EResult Make(Part part, BendMachine mc)
	{
		if (part?.Dwg == null) return Flux.EResult.NeedDrawing;
		if (mc == null) return Flux.EResult.NoMachines;
		var lines = part.Dwg.Bendlines.OrderBy(a => a.SeqNo).ToList();
		if (lines.Count == 0) return Flux.EResult.NoBendlines;
		var bt = new BendTech { Owner = part, Machine = mc, Material = part.Info.MatlName };
		var setup = new BendSetup { Index = 0 };
		bt.Setups.Add(setup);
		foreach (var (bl, i) in lines.Numbered())
		{
			var len = bl.Pts.Length > 1 ? bl.Pts[0].DistTo(bl.Pts[^1]) : 0;
			var mid = bl.Pts.Length > 0 ? new Point2(bl.Pts.Average(a => a.X), bl.Pts.Average(a => a.Y)) : default;
			bt.Ops.Add(new BendOp
			{
				Tech = bt, Setup = setup, Index = i, SeqNo = i, IntAngle = bl.InteriorAngle, Radius = bl.Radius,
				BendLength = len, XPosition = mid.X, IsMountain = bl.Angle < 0,
				Kind = EBendKind.AirBend, Method = "AirBend", Deduction = Geo.GetBendDeduction(bl.Radius, 180 - bl.InteriorAngle, part.Info.Thickness, bl.KFactor),
			});
		}
		part.BendTech = bt;
		return Flux.EResult.OK;
	}

	/// <summary>
	/// Runs the machine's post-processor on the part, writes what it gives back (text or bytes; a
	/// post that wrote its file itself gives 0) to the part's code file; with a bend cell, writes
	/// the cell's program beside it (.ein, through BCellTech.EINWriter); then writes the bend report.
	/// </summary>
	public void GenAllOutputs(bool save)
	{
		var file = Owner.Info.CodeFileName;
		var r = WriteNC(Owner, Machine?.Post, file);
		if (r != null) Outputs.Add(new ProgOutput { Kind = ProgOutput.EKind.LD, OutputFile = file });
		if (r != null) foreach (var hook in Brick.All<IFXHook>()) hook.OnCodeGenerated(Owner, Machine?.Post, file);
		if (Cell != null && BCellTech.EINWriter?.Invoke(Owner) is string ein)
		{
			var einFile = Path.ChangeExtension(file, ".ein");
			File.WriteAllText(einFile, ein);
			Outputs.Add(new ProgOutput { Kind = ProgOutput.EKind.LD, OutputFile = einFile });
		}
		Outputs.Add(new ProgOutput { Kind = ProgOutput.EKind.HTML, OutputFile = WriteReport() });
	}

	/// <summary>Runs the post-processor on the part, writes what it gives back (text or bytes) to the file and gives it.</summary>
	internal static object WriteNC(Part owner, string post, string file)
	{
		var r = Hub.GenerateNC?.Invoke(owner, post ?? "");
		if (r is string text) File.WriteAllText(file, text);
		else if (r is byte[] data) File.WriteAllBytes(file, data);
		return r;
	}

	public DLDWriter GetDLDWriter() => new(this);
	public override string ToString() => $"{Owner} on {Machine}";
}

public class BendOp : BSimStage
{
	public BendTech Tech { get; set; }
	public BendSetup Setup { get; set; }
	public BendOpSettings Settings { get; set; } = new();
	public List<BendMount> Mounts { get; } = new();
	public int[] PunchMounts { get; set; } = [];
	public int Index { get; set; }
	public int SeqNo { get; set; }
	public EBendKind Kind { get; set; }
	public string Method { get; set; }
	public string Comments { get; set; }
	public double IntAngle { get; set; }
	public double Radius { get; set; }
	public double BendLength { get; set; }
	public double FlatWidth { get; set; }
	public double XPosition { get; set; }
	public double Deduction { get; set; }
	public float BendSpeed { get; set; } = 1;
	public double BendingForce { get; set; }
	public float LinearForce { get; set; }
	public double MCLoadFactor { get; set; }
	public double OpenStroke { get; set; }
	public double OpenStrokeTr { get; set; }
	public double DieHeight { get; set; }
	public double PunchHeight { get; set; }
	public double BoxHeight { get; set; }
	public double DelemBendDepth { get; set; }
	public double IAxisPosition { get; set; }
	public double SpringHemDZ { get; set; }
	public Point3 SSTablePos { get; set; }
	public int BumpSteps { get; set; }
	public int BumpIndex { get; set; }
	public int ActualBumpSteps => Math.Max(BumpSteps, 1);
	public bool IsBumping => BumpSteps > 1;
	public bool IsCoining => Kind == EBendKind.Coining;
	public bool IsZBendCoining => Kind == EBendKind.ZBendCoining;
	public bool IsHem => Kind is EBendKind.ClosedHem or EBendKind.OpenHem;
	public bool IsHemPrebend => Kind is EBendKind.OpenHemPrebend or EBendKind.ClosedHemPrebend;
	public bool IsMountain { get; set; }
	public bool UsingSwivelHem { get; set; }
	public bool UsingSwivelTool { get; set; }
	public string[] ShadowedMeasurements { get; set; } = [];
	public ACBSettings ACB { get; set; }
	public BGData[] BGData { get; set; } = [new(), new(), new()];
	public BAPos[] BAPos { get; set; } = [];
	public BTool UsedDie => Mounts.Select(a => a.Tool).OfType<BDie>().FirstOrDefault();
	public BTool UsedPunch => Mounts.Select(a => a.Tool).OfType<BPunch>().FirstOrDefault();
	/// <summary>No renderer here: a blank picture of the asked size.</summary>
	public Figure GetImage(int width, int height) => new(new FigBitmap(width, height));
}

public class BendOpSettings
{
	public EBendSafety BendSafetyMethod { get; set; }
	public EBAMethod BAMethod { get; set; }
	public double BAStaticAngle { get; set; }
	public double BAStaticSpeed { get; set; }
	public EFootSwitch FootSwitch { get; set; }
	public double BATiltAngle { get; set; }
	public double BATiltSpeed { get; set; }
	public double BADecompression { get; set; }
	public double SafetyStopAngle { get; set; }
	public EBGTransition BGTransition { get; set; }
	public bool BGParallelRetract { get; set; }
	public double BGTransitionDelay { get; set; }
	public float BGXSpeed { get; set; } = 1;
	public float BGY1Speed { get; set; } = 1;
	public float BGY2Speed { get; set; } = 1;
	public float BGY3Speed { get; set; } = 1;
	public float BGZ1Speed { get; set; } = 1;
	public float BGZ2Speed { get; set; } = 1;
	public float BGZ3Speed { get; set; } = 1;
	public double BADownSpeed { get; set; } = 1;
	public double RamBendDelay { get; set; }
	public double RamPinchCorrect { get; set; }
	public float RamVDecompress { get; set; }
	public float RamVOpen { get; set; }
	public float RamVPinch { get; set; }
	public double RamZDecompress { get; set; }
	public double RamZSafety { get; set; }
}

public class BendSetup
{
	public int Index { get; set; }
	public List<BendMount> Mounts { get; } = new();
	public BStation[] Stations { get; set; } = [];
	/// <summary>Index of the station that holds the mount; -1 when none does.</summary>
	public int GetStationNumber(int mount) => Array.FindIndex(Stations, a => a.Mounts.Contains(mount));
}

public class BStation
{
	public bool IsUpper { get; set; }
	public int[] Mounts { get; set; } = [];
}

public class BendMount
{
	public BTool Tool { get; set; }
	public string CodeToolName => Tool?.Name;
	public bool IsFlipped { get; set; }
	public bool IsUpper => Tool is BPunch;
	public double Length { get; set; }
	public double XPosition { get; set; }
	public DRange XSpan => new(XPosition - Length / 2, XPosition + Length / 2);
	public Point3 MountPt { get; set; }
	public List<BToolPiece> Pieces { get; } = new();

	/// <summary>
	/// The tool map's name for a stack of mounts (their tool names joined with '+'), with the
	/// mounts it takes in: all but punches and dies. Blank and none when the map has no such name.
	/// </summary>
	public static (string, List<BendMount>) CombinedToolName(List<BendMount> mounts, Dictionary<string, string> toolMap, bool useMap)
	{
		var key = string.Join("+", mounts.Select(a => a.Tool?.Name));
		if (!useMap || toolMap == null || !toolMap.TryGetValue(key, out var name)) return ("", []);
		return (name, mounts.Where(a => a.Tool is not (BPunch or BDie)).ToList());
	}
}

public class BTool
{
	public enum ESplFlavor { None, HemBlock }
	public enum EPiece { Body, LeftEar, RightEar }
	public string Name { get; set; }
	public float MaxLoad { get; set; }
	public bool CanFlip { get; set; }
	public bool IsBlade { get; set; }
	public ESplFlavor SplFlavor { get; set; }
	public override string ToString() => Name;
}

public class BDie : BTool
{
}

/// <summary>An adapter that holds other tools.</summary>
public class BAdapter : BTool
{
}

public class BPunch : BTool
{
}

public class BToolPiece
{
	public BTool.EPiece Kind { get; set; }
	public double Length { get; set; }
	public int OrderNo { get; set; }
}

public class BGData
{
	public Point3 Position { get; set; }
	public Point3 Retraction { get; set; }
	public int Surface { get; set; }
}

public class BAPos
{
	public bool Enabled { get; set; }
	public double Z { get; set; }
}

public class ACBSettings
{
	public string System { get; set; }
	public int Measurements { get; set; }
	public int PrepStrategy { get; set; }
	public int RefBend { get; set; }
	public int RmvStrategy { get; set; }
	public double SpringbackD { get; set; }
	public bool ACBSpeed { get; set; }
	/// <summary>Sensor positions along X per measurement point (index) and laser (true = first).</summary>
	public Dictionary<(int, bool), double> Positions { get; } = new();
	public double GetPosition(int index, bool first) => Positions.SafeGet((index, first));
}

public class FoldTechSettings
{
	public class OutputSettings
	{
		public string FoldCodeDestination { get; set; }
		public string FoldRepDestination { get; set; }
	}
	public OutputSettings Outputs { get; } = new();
}

public partial class FoldTech
{
	public Part Owner { get; set; }
	public FoldMachine FMachine { get; set; }
	public FoldCentering Centering { get; } = new();
	public KB40Pallet QPallet { get; } = new();
	public List<FoldOp> Ops { get; } = new();
	public FoldTechSettings Settings { get; } = new();
	public List<ProgOutput> Outputs { get; } = new();
	public List<FBoost.E> BoostErrors { get; } = new();
	public int ErrorCount => BoostErrors.Count;

	/// <summary>
	/// Writes the outputs the caller accepts as BendTech.GenAllOutputs does: the machine's
	/// post-processor's program to the part's code file, then the fold report.
	/// </summary>
	public void GenAllOutputs(Func<ProgOutput, bool> accept)
	{
		var nc = new ProgOutput { Kind = ProgOutput.EKind.LD, OutputFile = Owner.Info.CodeFileName };
		if (accept(nc) && BendTech.WriteNC(Owner, FMachine?.Post, nc.OutputFile) != null) Outputs.Add(nc);
		var report = new ProgOutput { Kind = ProgOutput.EKind.HTML };
		if (accept(report)) { report.OutputFile = WriteReport(); Outputs.Add(report); }
	}
}

/// <summary>One fold of a fold tech, with the check state of its simulation.</summary>
public class FoldOp
{
	public int SeqNo { get; set; }
	public bool IsSkipped { get; set; }
	public EFStatus State { get; set; }
}

[Flags]
public enum EFStatus : ulong
{
	OK = 0,
	PartPartCrash = 1 << 0,
	BladeCrash = 1 << 1,
	RotorCrash = 1 << 2,
	ManualExtract = 1 << 3,
	WarnOffCenter = 1 << 4,
	ErrorMask = PartPartCrash | BladeCrash | RotorCrash,
	WarningMask = ManualExtract | WarnOffCenter,
}

[Flags]
public enum EDoFlags : ulong
{
	None = 0,
	Keep2d = 1,
	Keep3d = 2,
	IgnoreShape = 4,
	UseOriginalToolRotation = 8,
}

/// <summary>
/// Picks tools for a bend tech's ops and checks them. An op with no punch or no die gets one from
/// the machine's tools.ini ([Tools] name = Punch or Die, tool angle, thinnest and thickest sheet):
/// of the tools made for the part's thickness whose angle is not over the bend's, the one with
/// the largest angle, mounted once in the setup along the longest bend at the table's NC centre.
/// The check finds the ops still with no punch or no die and the bends longer than the table.
/// </summary>
public static class BendTooler
{
	public static void Process(BendTech tech, EDoFlags flags)
	{
		using var ini = new IniFile($"{tech.Machine.Folder}/tools.ini", "");
		var tools = ini["Tools"].Values.Select(a => (Name: a.Key, Data: a.Value.Split(','))).ToList();
		var thickness = tech.Owner.Info.Thickness;
		tech.BoostErrors.Clear();
		foreach (var op in tech.Ops)
		{
			if (op.UsedPunch == null) Mount(op, "Punch");
			if (op.UsedDie == null) Mount(op, "Die");
			if (op.UsedPunch == null) tech.BoostErrors.Add(FBoost.E.PunchMissing);
			if (op.UsedDie == null) tech.BoostErrors.Add(FBoost.E.DieMissing);
			if (tech.Machine.TableLength > 0 && op.BendLength > tech.Machine.TableLength) tech.BoostErrors.Add(FBoost.E.BendTooLong);
		}

		void Mount(BendOp op, string kind)
		{
			var tool = tools.Where(a => a.Data[0] == kind && a.Data[1].ToDouble() <= op.IntAngle && a.Data[2].ToDouble() <= thickness && thickness <= a.Data[3].ToDouble())
				.OrderByDescending(a => a.Data[1].ToDouble()).FirstOrDefault();
			if (tool.Name == null) return;
			var mount = op.Setup.Mounts.FirstOrDefault(a => a.Tool.Name == tool.Name);
			if (mount == null)
			{
				mount = new BendMount { Tool = kind == "Punch" ? new BPunch { Name = tool.Name } : new BDie { Name = tool.Name }, Length = tech.Ops.Max(a => a.BendLength), XPosition = tech.Machine.NCXCenter };
				mount.Pieces.Add(new BToolPiece { Kind = BTool.EPiece.Body, Length = mount.Length, OrderNo = 1 });
				op.Setup.Mounts.Add(mount);
			}
			op.Mounts.Add(mount);
		}
	}
}

public class FoldCentering
{
	public List<KB40Memo> KB40Stacks { get; } = new();
}

public class KB40Memo
{
	public bool Error { get; set; }
	public int OutputXML { get; set; } = -1;
	public KB40Pallet.Data.EFlags Flags { get; set; }
	/// <summary>Part rotation in degrees, and the head's pickup rotation in radians.</summary>
	public double BoostTheta { get; set; }
	public double PickupTheta { get; set; }
	public Pline PartOutline { get; set; }
	public Point2 HeadPos { get; set; }
}

public class KB40Pallet
{
	public class Data
	{
		[Flags]
		public enum EFlags { None = 0, Upper = 1, Central = 2, Lower = 4 }
	}
	public KB40Config Config { get; } = new();
}

public class KB40Config
{
	public Pline LowerVacuumOutline { get; set; }
	public Pline UpperVacuumOutline { get; set; }
	public Pline HeadOutline { get; set; }
	public bool IsKB40V2 { get; set; }
	public Point2 HeadRotCenter { get; set; }
	public static Pline AdditionalVacuumOutline { get; set; }
}

public class ProgOutput
{
	public enum EKind { LD, HD, Zip, KB24, KB40, HTML, SavedFX, SavedOut }
	public EKind Kind { get; set; }
	public string OutputFile { get; set; }
}

public struct BendStaples
{
	public float Force, Deduction, BendStroke, SpringbackD, ActualRadius;
	public bool Custom, DINFormula;
}

public interface IBendCalc
{
	double GetBendRadiusFactor(double thickness, double interiorAngle);
	BendStaples GetBendStaples(Workpiece workpiece, ToolSet toolSet, EBendKind kind);
	void GetDieVRange(double thickness, out int min, out int max);
	double SuggestDieWidth(double thickness, double radius, double interiorAngle);
	double SuggestPunchRadius(double thickness);
}

public record Workpiece(Material Material, string MatlName, Guid PartGuid, double Thickness);

public record ToolSet(double BendLen, double BendAngle, double PunchR, double PunchA, double DieV, double DieR,
	double DieA, double TransA, double TractrixR, EVWidthType VWidthType, bool IsThirdParty);

/// <summary>An element of a settings form; the globs fill a list of them.</summary>
public class GElement
{
	public string Name { get; set; }
	public object Value { get; set; }
}

/// <summary>Edits one op's bumping, prebending and setup through the settings form's elements.</summary>
public class BendOpGlob
{
	readonly BendOp mOp;
	public BendOpGlob(BendOp op) { mOp = op; }
	public List<GElement> TempSet { get; set; }
	public void GetUI(List<GElement> set) { set.Add(new GElement { Name = nameof(BumpSteps), Value = BumpSteps }); }
	public double BumpSteps { get => mOp.BumpSteps; set => mOp.BumpSteps = (int)value; }
	public bool IsBumping { get => mOp.IsBumping; set => mOp.BumpSteps = value ? Math.Max(mOp.BumpSteps, 2) : 0; }
	public double PrebendAngle { get; set; }
	public bool PreBending { get; set; }
	public void AssignSetup(int setupNo, int stationNo) { mOp.Setup = mOp.Tech?.Setups.ElementAtOrDefault(setupNo) ?? mOp.Setup; }
	/// <summary>Gives the op its own sequence number back, that of its place among the ops.</summary>
	public void UngroupBend() { mOp.SeqNo = mOp.Index; }
}

/// <summary>Edits several ops together.</summary>
public class BendOpsGlob
{
	readonly BendOp[] mOps;
	public BendOpsGlob(BendOp[] ops) { mOps = ops; }
	public List<GElement> TempSet { get; set; }
	public void GetUI(List<GElement> set) { set.AddRange(mOps.Select(a => new GElement { Name = nameof(BendOp), Value = a.Index })); }
	/// <summary>Gives the ops one sequence number, the first's.</summary>
	public void GroupBends(bool zbend)
	{
		if (mOps.Length == 0) return;
		foreach (var op in mOps) op.SeqNo = mOps[0].SeqNo;
	}
}

public class MCIndex
{
	public string Id { get; set; }
	public string Name { get; set; }
	public string NCExtension { get; set; }
	public string NCName { get; set; }
	public string Type { get; set; }
	public static IEnumerable<MCIndex> Installed => Machine.Installed;
	public bool Matches(string id) => string.Equals(id, Id, StringComparison.OrdinalIgnoreCase);
	public override string ToString() => Id;

	public static MCIndex For(Machine mc)
	{
		MCIndex ix = mc switch
		{
			BendMachine b => new BMCIndex { OpenHeight = b.OpenHeight, TableLength = b.TableLength, Tonnage = b.Tonnage, ControlType = b.ControlType },
			CutMachine c => new CMCIndex { ControlType = c.ControlType, EquipmentNumber = c.EquipmentNumber },
			FoldMachine => new FMCIndex(),
			_ => new MCIndex(),
		};
		ix.Id = mc.Id; ix.Name = mc.Name; ix.NCExtension = mc.NCExtension; ix.NCName = (mc as BendMachine)?.NCName ?? mc.Name;
		ix.Type = mc.GetType().Name;
		return ix;
	}
}

public class BMCIndex : MCIndex
{
	public bool ACBClassic { get; set; }
	public bool ACBLaser { get; set; }
	public bool ACBWireless { get; set; }
	public EBGSystem BGSystem { get; set; }
	public EBendCell Cell { get; set; }
	public double ClosedHeight { get; set; }
	public string ControlType { get; set; }
	public EBValency DieValency { get; set; }
	public double OpenHeight { get; set; }
	public EBValency PunchValency { get; set; }
	public double TableLength { get; set; }
	public double Tonnage { get; set; }
}

public class FMCIndex : MCIndex
{
}

public class CMCIndex : MCIndex
{
	public string ControlType { get; set; }
	public string EquipmentNumber { get; set; }
	public int[] LaserHeads { get; set; } = [];
	public double LaserPower { get; set; }
	public string LaserType { get; set; }
	public string SalesName { get; set; }
	public double WorkingRangeX { get; set; }
	public double WorkingRangeY { get; set; }
}

/// <summary>An installed bend tool library (tools.ini files under <data>/Tools).</summary>
public class BTLIndex
{
	public int Id { get; set; }
	public string Name { get; set; }
	public int Tools { get; set; }
	public EBValency[] Valency { get; set; } = [];
	public int Version { get; set; }
	public static IEnumerable<BTLIndex> Installed => List($"{FX.DataDir}/Tools");
	public static IEnumerable<BTLIndex> Available => List($"{FX.WadDir}/tools");
	static IEnumerable<BTLIndex> List(string dir) => Directory.Exists(dir)
		? Directory.GetDirectories(dir).Select((a, i) => new BTLIndex { Id = i + 1, Name = Path.GetFileName(a), Tools = Directory.GetFiles(a).Length })
		: [];
}

/// <summary>A machine's inventory of tools.</summary>
public class BToolList
{
	public string Name { get; set; }
}

/// <summary>Sets up a machine and its tool inventory for the touch-point initialisation.</summary>
public class TouchpointInit
{
	public List<BToolList> Inventory { get; } = new();
	public string MachineFile { get; private set; }
	/// <summary>0 when the machine file exists, else -1.</summary>
	public int InitializeMachine(string xmlFile, string testDir) { MachineFile = xmlFile; return xmlFile.IsFile() ? 0 : -1; }
	/// <summary>Adds the tool list named by the JSON file (or the default one).</summary>
	public TouchpointInit InitializeTools(string jsonFile)
	{
		Inventory.Add(new BToolList { Name = jsonFile.IsBlank() ? "default" : Path.GetFileNameWithoutExtension(jsonFile) });
		return this;
	}
	public void Exec() { }
}

/// <summary>Settings of a batch of parts for tool-setup optimisation.</summary>
public class TSOSettings
{
	public bool CopyPartsToInput { get; set; } = true;
}

/// <summary>
/// A batch of parts whose tool setups are optimised together (one setup for all). Needs the
/// BendTSO permit; without it Optimize refuses.
/// </summary>
public class TSOBatch
{
	public TSOSettings Settings { get; } = new();
	public string Filename { get; set; }
	public List<Part> Parts { get; } = new();
	public void AddPart(Part part) => Parts.Add(part);
	public void Optimize()
	{
		if (!Permit.BendTSO) throw new UnauthorizedAccessException("No licence for tool-setup optimisation");
	}
	/// <summary>Saves each part of the batch beside the batch file; errors go to the call-back.</summary>
	public void SaveResults(Action<Exception> onError)
	{
		foreach (var p in Parts)
			try { p.SaveFX(Path.Combine(Path.GetDirectoryName(Filename) ?? "", p.Info.CodeFileNameRoot + ".fx"), ESaveFX.Default); }
			catch (Exception e) { onError(e); }
	}
}

/// <summary>Helper of the .dld writer: the bend tech's parts of the DLD document.</summary>
public class DLDWriter
{
	readonly BendTech mTech;
	public DLDWriter(BendTech tech) { mTech = tech; }
	Part Part => mTech.Owner;
	public bool Is2DDrawing => Part?.Model == null;
	public bool IsExtruded => Part?.Model?.IsExtrudedF == true;
	public List<System.Xml.Linq.XElement> BumpNodes { get; } = new();
	public bool HasBumpNodes => BumpNodes.Count > 0;
	public IEnumerable<System.Xml.Linq.XElement> GetBumpNodes() => BumpNodes;
	/// <summary>The flat's outlines as an NC graphic of polylines.</summary>
	public System.Xml.Linq.XElement GetNCGraphics()
		=> new("NCGraphics", (Part?.Dwg?.Plines ?? []).Select(p => new System.Xml.Linq.XElement("Polyline",
			p.Pts.Select(a => new System.Xml.Linq.XElement("Point", new System.Xml.Linq.XAttribute("X", a.X), new System.Xml.Linq.XAttribute("Y", a.Y))))));
	/// <summary>The static (leeward) side of a bend: the flange before it in the sequence.</summary>
	public string GetLeewardName(BendOp op) => $"Flange{op.SeqNo}";
	/// <summary>Left end of the bend line on the table.</summary>
	public double GetLeftPosition(BendOp op) => op.XPosition - op.BendLength / 2;
	public void AddDeformation(Hex.XDoc d, BendOp op) => d.Push("Deformation").Set("BendIndex", op.Index).Set("Angle", op.IntAngle).Set("Radius", op.Radius).Pop();
}

/// <summary>
/// Applies the measured corrections of a Jupidu file to a part file. The Jupidu format is not
/// known here: the file's text is kept with the part (Info.Dict["Jupidu"]) and the part is saved as
/// the new file.
/// </summary>
public static class Jupidu
{
	/// <summary>Null on success, else the check code of the failure.</summary>
	public static FBoost.E? Update(string file, string jupiduFile, string newfile, bool console)
	{
		if (!file.IsFile() || !jupiduFile.IsFile()) return FBoost.E.FileMissing;
		var part = FX.TryLoadPart(file);
		if (part == null) return FBoost.E.CantLoadPart;
		part.Info.Dict["Jupidu"] = File.ReadAllText(jupiduFile);
		part.SaveFX(newfile, ESaveFX.Default);
		return null;
	}
}
