// Stand-in for the CAM engine (Flux): laser cutting CAM. Cut steps, step collections (a part's
// cut tech, layouts, groups), cut configurations, the cutting machine and its laser database
// (kept as JSON under <data>/Machine/<id>/laserdb.json). Steps keep what they are given.
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Xml.Linq;
using Flux.API;

namespace Flux;

public enum EBeltSortDir { Auto, XFirst, YFirst, Staggered }

public enum EMicrojointType { Hard, Soft, Nano }

public enum EVaporization { None, Vaporize, Pierce }

public class CutStep : ISettingsOwner
{
	public Dictionary<string, object> SettingsStore { get; } = new();
	public CutConfig Config { get; set; }
	public Entity2 Entity { get; set; }
	public Point2 Start { get; set; }
	public Point2 End { get; set; }
	public virtual Bound2 Bound => new([Start, End]);
	/// <summary>Room the cutting head needs around the step.</summary>
	public Bound2 HeadBound => new(Bound.Left - 1, Bound.Bottom - 1, Bound.Right + 1, Bound.Top + 1);
	public bool IsFullCut { get; set; } = true;
	public bool IsMarking { get; set; }
	public bool IsSelected { get; set; }
	public bool IsWirejointed { get; set; }

	public virtual CutStep Clone(Entity2 ent, CutConfig config)
	{
		var c = (CutStep)MemberwiseClone();
		c.Entity = ent; c.Config = config;
		return c;
	}
	public bool Crossing(Bound2 b, Matrix2 xfm) => GetBound(xfm).Overlaps(b);
	public double DistTo(Point2 pt) => Math.Min(pt.DistTo(Start), pt.DistTo(End));
	/// <summary>Reverses the step's direction; false when it is marked (a marking keeps its direction).</summary>
	public bool Flip(bool really)
	{
		if (IsMarking) return false;
		if (really) (Start, End) = (End, Start);
		return true;
	}
	public Bound2 GetBound(Matrix2 xfm) => Bound * xfm;
}

public class LaserStep : CutStep
{
}

public class LaserPathCut : LaserStep
{
	/// <summary>The condition of the config's laser page with the cut's condition id.</summary>
	public LaserCondition CC => Config?.LaserPage?.Conds.FirstOrDefault(a => a.Id == CCId);
	public int CCId { get; set; }
	public E2Pline EntityPline => Entity as E2Pline;
	public double CutLength => EntityPline?.Pline.Length ?? Start.DistTo(End);
	public override Bound2 Bound => EntityPline?.Bound ?? base.Bound;
}

public class StitchCut : LaserPathCut
{
}

public class ScrapCut : LaserPathCut
{
	public LaserCAMSettings Settings => new(this);
}

public class SliceCut : LaserPathCut
{
	public SheetSliceAdapter.SliceLine Owner { get; set; }
	public EPierce Pierce { get; set; }
}

/// <summary>The profile a trace cut follows and the approach before it.</summary>
public class TraceData
{
	public Pline Profile { get; set; }
	public Pline AppProfile { get; set; }
}

/// <summary>A cut along a trace of the part; TD0 holds the main trace.</summary>
public class TraceCut : LaserPathCut
{
	public TraceData TD0 { get; } = new();
	public List<Pline> TracesReal { get; } = new();
	public LaserCAMSettings Settings => new(this);
	public Point2 ApproachBase { get; set; }
	public bool EndJoint { get; set; }
	public float EndLie { get; set; }
	public float StartLie { get; set; }
	public Sheaf.EPierce Pierce { get; set; }
	public short PierceDwell { get; set; }
}

public class PlineCut : TraceCut
{
	/// <summary>A change of cutting condition at a position (lie) along the trace.</summary>
	public struct CCChange
	{
		public CCChange(double lie, int ccId) { Lie = lie; CCId = ccId; }
		public double Lie { get; set; }
		public int CCId { get; set; }
	}

	readonly List<CCChange> mCCChanges = new();
	readonly List<CornerTreatmentOverride> mCorners = new();
	public IEnumerable<CCChange> CCChanges => mCCChanges.OrderBy(a => a.Lie);
	public IEnumerable<CornerData> Corners => mCorners.Select(a => a.Data);

	public void AddCCChange(CCChange c) { RemoveCCChange((float)c.Lie); mCCChanges.Add(c); }
	public void RemoveCCChange(float lie) => mCCChanges.RemoveAll(a => Math.Abs(a.Lie - lie) < 1e-6);
	/// <summary>The condition in force at the lie: the last change at or before it, else the cut's own.</summary>
	public int GetCCAt(double lie) => CCChanges.LastOrDefault(a => a.Lie <= lie + 1e-6) is { CCId: var id } c && mCCChanges.Contains(c) ? id : CCId;

	public void AddCornerData(CornerTreatmentOverride o) { RemoveCornerOverride(o.Data.Node); mCorners.Add(o); }
	public bool IsCornerTreatmentOverriden(int node) => mCorners.Any(a => a.Data.Node == node);
	public bool RemoveCornerOverride(int node) => mCorners.RemoveAll(a => a.Data.Node == node) > 0;
}

public class MacroCut : TraceCut
{
}

public class PointCut : LaserStep
{
}

public partial class LaserText : LaserStep
{
}

/// <summary>The treatment of one corner (node) of a trace.</summary>
public struct CornerData
{
	public short Node { get; set; }
	public short TraceNode { get; set; }
	public float Param { get; set; }
	public ECornerTreatment Treatment { get; set; }
}

/// <summary>A corner treatment set by the user, with the settings in force when it was set.</summary>
public class CornerTreatmentOverride
{
	public CornerTreatmentOverride(CornerData data, LaserCAMSettings settings) { Data = data; Settings = settings; }
	public CornerData Data { get; }
	public LaserCAMSettings Settings { get; }
}

/// <summary>Cuts that slice the sheet skeleton along lines.</summary>
public class SheetSliceAdapter
{
	public class SliceLine
	{
		public Point2 Start { get; set; }
		public Point2 End { get; set; }
		public Point2 Pt { get; set; }
		public double Angle => Math.Atan2(End.Y - Start.Y, End.X - Start.X) * 180 / Math.PI;
		public bool IsFinalCut { get; set; }
		public bool Supressed { get; set; }
		public List<Pline> Segments { get; } = new();
		public List<SliceCut> SegmentTooling { get; } = new();
		public void FlipDirection() => (Start, End) = (End, Start);
	}
}

/// <summary>A rule that finishes cut contours (by contour flags).</summary>
public class FinishRule
{
}

/// <summary>Text marked on parts: the expression, its size and placement.</summary>
public class TextMarkRule
{
	public bool Disabled { get; set; }
	public EHorizontalAlignment HAlignment { get; set; }
	public EVerticalAlignment VAlignment { get; set; }
	public float Height { get; set; }
	public bool IsGroupedVertical { get; set; }
	public ETextMarkOrientation Orientation { get; set; }
	public string TextExp { get; set; }
	public EMarkOutputType Type { get; set; }
}

/// <summary>A collection of cut steps over a drawing (a part's flat, a layout, a group).</summary>
public class IStepCollection
{
	public List<CutStep> Steps { get; } = new();
	public IEnumerable<CutStep> AllSteps => Steps;
	public CutConfig Config { get; set; }
	public virtual Drawing2 Dwg { get; set; }
	public virtual Bound2 Bound => Steps.Aggregate(Dwg?.Bound ?? Bound2.Empty, (b, s) => b + s.Bound);
	public double CutLength => Steps.OfType<LaserPathCut>().Sum(a => a.CutLength);
	/// <summary>Each full cut is one hit (pierce).</summary>
	public int HitCount => Steps.Count(a => a.IsFullCut);
	public List<TextMarkRule> Markings { get; } = new();
	readonly HashSet<E2Pline> mScrapped = new();

	public IEnumerable<CutStep> GetAllStepsOf(Entity2 ent) => Steps.Where(a => a.Entity == ent);
	public bool HasSteps(Entity2 ent) => Steps.Any(a => a.Entity == ent);
	public int GetPierceCount() => Steps.OfType<LaserPathCut>().Count();
	public bool HasWirejoints(E2Pline ep) => Steps.Any(a => a.Entity == ep && a.IsWirejointed);
	public void RemoveWirejoints(E2Pline ep) { foreach (var s in GetAllStepsOf(ep)) s.IsWirejointed = false; }
	/// <summary>Marks the outline's cuts as wire-jointed (or removes the marks); null when it has no cuts.</summary>
	public List<PlineCut> IncreaseWirejoints(E2Pline ep, bool reduceInstead)
	{
		var cuts = GetAllStepsOf(ep).OfType<PlineCut>().ToList();
		if (cuts.Count == 0) return null;
		foreach (var c in cuts) c.IsWirejointed = !reduceInstead;
		return cuts;
	}
	public void MoveApproach(TraceCut cut, double lie) { if (cut != null) cut.StartLie = (float)lie; }
	/// <summary>One marking step per rule in force, in place of the marking steps there were.</summary>
	public void RefreshMarkings()
	{
		Steps.RemoveAll(a => a is LaserText);
		Steps.AddRange(Markings.Where(a => a != null && !a.Disabled).Select(a => LaserText.For(a, Dwg?.Bound ?? Bound2.Empty, Config)));
	}
	public void AddMarkings(TextMarkRule[] rules, bool userModified) { Markings.AddRange(rules); RefreshMarkings(); }
	/// <summary>Cuts the outline as scrap.</summary>
	public ScrapCut Scrap(E2Pline ep, bool really)
	{
		if (ep == null) return null;
		var sc = new ScrapCut { Entity = ep, Config = Config };
		if (really) { mScrapped.Add(ep); Steps.Add(sc); }
		return sc;
	}
	public bool IsScrapped(E2Pline ep) => mScrapped.Contains(ep);
	public void Unscrap(E2Pline ep) { mScrapped.Remove(ep); Steps.RemoveAll(a => a is ScrapCut && a.Entity == ep); }
}

/// <summary>The cutting of one part's flat.</summary>
public partial class FlatTech : IStepCollection
{
	Drawing2 mDwg;
	public FlatTech(Drawing2 dwg, CutConfig config) { mDwg = dwg; Config = config; }
	public override Drawing2 Dwg { get => mDwg; set => mDwg = value; }
	public void Add(CutStep step) => Steps.Add(step);
	public void DropAllTooling() => Steps.Clear();
	public void DelinkDwg() => mDwg = null;
	public void RelinkDwg(Drawing2 dwg) => mDwg = dwg;
	public IStepCollection Clone(CutConfig config)
	{
		var t = new FlatTech(mDwg, config);
		t.Steps.AddRange(Steps.Select(a => a.Clone(a.Entity, config)));
		return t;
	}
}

/// <summary>Parts placed together for common cutting.</summary>
public class CLGroup : IStepCollection
{
	public List<NestPlacement> PartPlacements { get; } = new();
}

public class FlatArranger : IStepCollection
{
}

/// <summary>A laser condition: how one kind of contour is cut or marked.</summary>
public class LaserCondition : ISettingsOwner
{
	/// <summary>The kinds of condition, as the API numbers them.</summary>
	public static class EKind
	{
		public const Flux.API.LaserCondition.EKind Path = Flux.API.LaserCondition.EKind.Path;
		public const Flux.API.LaserCondition.EKind Point = Flux.API.LaserCondition.EKind.Point;
		public const Flux.API.LaserCondition.EKind EdgeCtrl = Flux.API.LaserCondition.EKind.EdgeCtrl;
	}
	public Dictionary<string, object> SettingsStore { get; } = new();
	[JsonIgnore] public LaserDBPage Owner { get; set; }
	public int Id { get; set; }
	public string Name { get; set; }
	public Flux.API.LaserCondition.EKind Kind { get; set; }
	public ECut Cut { get; set; }
	public EPierce Pierce { get; set; }
	public short LaserOp { get; set; }
	public bool IsMarking { get; set; }
	public float Speed { get; set; }
	public float KerfWidth { get; set; }
	public override string ToString() => Name;
}

/// <summary>A page of the laser database: the conditions for one material, thickness and gas.</summary>
public class LaserDBPage : ISettingsOwner
{
	public Dictionary<string, object> SettingsStore { get; private set; } = new();
	[JsonIgnore] public LaserDBBook Book { get; set; }
	public int Id { get; set; }
	public string PageName { get; set; }
	public string Material { get; set; }
	public float Thickness { get; set; }
	public EFilm Film { get; set; }
	public ETreatment SurfaceTreatment { get; set; }
	public EGasTypes GasType { get; set; }
	public ELaserProcessTypes ProcType { get; set; }
	public ELaserProcessOptions ProcOptions { get; set; }
	public float FocalLength { get; set; }
	public string Lense { get; set; }
	public float NozzleDia { get; set; }
	public float AccelerationLimit { get; set; }
	public string Remarks { get; set; }
	public string[] STAMMData { get; set; } = [];
	public float StdKerfWidth { get; set; }
	public bool SupportsVaporization { get; set; }
	public List<LaserCondition> Conds { get; set; } = new();
	public int UseCount { get; set; }
	public LaserCondition StdCC => Conds.FirstOrDefault(a => a.Kind == LaserCondition.EKind.Path);
	public LaserCondition VaporizeCond => SupportsVaporization ? Conds.FirstOrDefault(a => a.Name == "Vaporize") : null;

	public IEnumerable<LaserCondition> GetCCs(ECut type) => Conds.Where(a => a.Kind == LaserCondition.EKind.Path && a.Cut == type);
	public LaserCondition GetPC(EPierce pierce) => Conds.FirstOrDefault(a => a.Kind == LaserCondition.EKind.Point && a.Pierce == pierce);
	/// <summary>The fastest path condition slower than cc; null when there is none.</summary>
	public LaserCondition GetSlowerCC(LaserCondition cc) => Conds.Where(a => a.Kind == LaserCondition.EKind.Path && a.Speed < cc.Speed).MaxBy(a => a.Speed);
	public void Used() => UseCount++;

	/// <summary>A copy of this page with other options, added to the book.</summary>
	public LaserDBPage WithOptions(int id, LaserDBBook owner, string pageName, Material mat, float thickness, ETreatment treatment, EFilm film,
		EGasTypes gasType, ELaserProcessTypes procType, float focalLength, string lense, ELaserProcessOptions procOptions)
	{
		var p = (LaserDBPage)MemberwiseClone();
		p.Id = id; p.Book = owner; p.PageName = pageName; p.Material = mat?.Name; p.Thickness = thickness; p.SurfaceTreatment = treatment;
		p.Film = film; p.GasType = gasType; p.ProcType = procType; p.FocalLength = focalLength; p.Lense = lense; p.ProcOptions = procOptions;
		p.Conds = Conds.ToList();
		p.SettingsStore = new(SettingsStore);
		owner?.Pages.Add(p);
		return p;
	}
	public override string ToString() => PageName;
}

/// <summary>The laser database of a cutting machine.</summary>
public class LaserDBBook
{
	static readonly Dictionary<string, LaserDBBook> sBooks = new(StringComparer.OrdinalIgnoreCase);
	public string MachineId { get; set; }
	public List<LaserDBPage> Pages { get; set; } = new();
	public CutMachine Machine => CutMachine.Get(MachineId);
	/// <summary>Pages the machine's resources allow: all of them here.</summary>
	public IEnumerable<LaserDBPage> AllowedPages => Pages;
	static string FileOf(string id) => $"{FX.DataDir}/Machine/{id}/laserdb.json";

	public static LaserDBBook Get(string id)
	{
		lock (sBooks)
		{
			if (sBooks.TryGetValue(id, out var b)) return b;
			b = new LaserDBBook { MachineId = id };
			if (File.Exists(FileOf(id)))
				b.Pages = JsonSerializer.Deserialize<List<LaserDBPage>>(File.ReadAllText(FileOf(id))) ?? new();
			foreach (var p in b.Pages) { p.Book = b; foreach (var c in p.Conds) c.Owner = p; }
			return sBooks[id] = b;
		}
	}
	public static void Unload(string id) { lock (sBooks) sBooks.Remove(id); }
	public void Save()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(FileOf(MachineId)));
		File.WriteAllText(FileOf(MachineId), JsonSerializer.Serialize(Pages, new JsonSerializerOptions { WriteIndented = true, IgnoreReadOnlyProperties = true }));
	}

	/// <summary>Pages of the material (name or alternative name), thickness, film and treatment.</summary>
	public IEnumerable<LaserDBPage> GetPagesFor(Material mat, double thickness, EFilm film, ETreatment surface)
		=> Pages.Where(p => mat != null && (p.Material == mat.Name || mat.AltNames.Contains(p.Material)) && Math.Abs(p.Thickness - thickness) < 1e-3
			&& p.Film == film && p.SurfaceTreatment == surface);
	/// <summary>The most used matching page.</summary>
	public LaserDBPage GetBestPage(Material mat, double thickness, EFilm film, ETreatment surface) => GetPagesFor(mat, thickness, film, surface).MaxBy(a => a.UseCount);
	/// <summary>The first matching page.</summary>
	public LaserDBPage GetDefaultPage(Material mat, double thickness, EFilm film, ETreatment surface) => GetPagesFor(mat, thickness, film, surface).FirstOrDefault();
}

/// <summary>A laser database in the machine maker's XML: Page elements of Condition elements.</summary>
public class VulcanLaserDB
{
	readonly XElement mRoot;
	public VulcanLaserDB(XElement root) { mRoot = root; }
	public LaserDBBook ToFluxLaserDB(string machineId)
	{
		var book = new LaserDBBook { MachineId = machineId };
		foreach (var (pe, i) in mRoot.Descendants("Page").Numbered())
		{
			var p = new LaserDBPage
			{
				Book = book, Id = i + 1, PageName = (string)pe.Attribute("Name"), Material = (string)pe.Attribute("Material"),
				Thickness = ((string)pe.Attribute("Thickness")).ToFloat(),
			};
			foreach (var (ce, j) in pe.Elements("Condition").Numbered())
				p.Conds.Add(new LaserCondition { Owner = p, Id = j + 1, Name = (string)ce.Attribute("Name"), Speed = ((string)ce.Attribute("Speed")).ToFloat() });
			book.Pages.Add(p);
		}
		return book;
	}
}

/// <summary>The cutting machine's laser and table.</summary>
public class CutTechInfo
{
	public EPierce[] Pierces { get; set; } = [];
}

public class CutTable
{
	public Vector2 Stroke { get; set; }
}

/// <summary>All settings of a cutting machine.</summary>
public partial class MachineSettings : ISettingsOwner
{
	public Dictionary<string, object> SettingsStore { get; } = new();
	public CutCAMSettings Cut => new(this);
	public IOSettings IO => new(this);
	/// <summary>Writes the values as JSON.</summary>
	public void Save(TextWriter writer, bool all) => writer.Write(JsonSerializer.Serialize(SettingsStore.ToDictionary(a => a.Key, a => Convert.ToString(a.Value, System.Globalization.CultureInfo.InvariantCulture))));
}

public class CutMachine : Machine
{
	public CutTechInfo Cut { get; set; } = new();
	public CutTable Table { get; } = new();
	public MachineSettings FullSettings { get; } = new();
	public bool IsNCAllowed { get; set; } = true;
	public string TechDesc { get; set; }

	protected override void Load(IniFile ini)
	{
		base.Load(ini);
		var d = ini["Data"];
		Table.Stroke = new Vector2(d.Get("StrokeX", 0.0), d.Get("StrokeY", 0.0));
		TechDesc = d.Get("Tech", "");
		Cut.Pierces = d.Get("Pierces", "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(Enum.Parse<EPierce>).ToArray();
		FullSettings.Load($"{Folder}/settings.curl");
	}

	public static new CutMachine Get(string id) => Machine.Get(id) as CutMachine;
	/// <summary>The installed cutting machine whose id carries that number.</summary>
	public static CutMachine Get(int id) => Installed.Select(a => Get(a.Id)).FirstOrDefault(a => a != null && a.IdN == id);
}

/// <summary>
/// What a nest or part is cut from: material, thickness, machine, film and treatment, with the
/// laser page chosen for them and the cutting settings.
/// </summary>
public class CutConfig : ISettingsOwner
{
	public CutConfig(string matlName, double thickness, CutMachine machine, EFilm film, ETreatment treatment)
	{
		MaterialName = matlName; Thickness = thickness; Machine = machine; Film = film; SurfaceTreatment = treatment;
	}
	public Dictionary<string, object> SettingsStore { get; private set; } = new();
	public static CutConfig Current { get; set; }
	public string MaterialName { get; set; }
	public Material Material => Flux.Material.Find(MaterialName, false);
	public double Thickness { get; set; }
	public CutMachine Machine { get; set; }
	public EFilm Film { get; set; }
	public ETreatment SurfaceTreatment { get; set; }
	LaserDBPage mPage;
	/// <summary>The page set, else the machine database's best page for the material.</summary>
	public LaserDBPage LaserPage
	{
		get => mPage ??= Machine == null ? null : LaserDBBook.Get(Machine.Id).GetBestPage(Material, Thickness, Film, SurfaceTreatment);
		set => mPage = value;
	}
	public int MissingLaserPageId => LaserPage == null ? -1 : 0;
	public string FullMatrlDescription => $"{MaterialName} {Thickness.ToS(2)} {Film} {SurfaceTreatment}";
	public string LSTRawMaterialId { get; set; }
	public string SettingsProfileName { get; set; }
	public CutCAMSettings Settings => new(this);
	public LaserCAMSettings SettingsLaserCAM => new(this);
	public NestSettings SettingsNest => new(this);
	public Flux.API.EMicrojointType MicrojointType => (Flux.API.EMicrojointType)Settings.MicrojointType;
	public Flux.API.EVaporization Vaporize => (Flux.API.EVaporization)SettingsLaserCAM.Vaporize;
	public float ReqSpaceAroundAppPath => SettingsLaserCAM.AppLength;
	public float StdAppLength => SettingsLaserCAM.AppLength;

	public CutConfig Clone()
	{
		var c = (CutConfig)MemberwiseClone();
		c.SettingsStore = new(SettingsStore);
		return c;
	}
	public EPierce GetPierceType() => SettingsLaserCAM.Pierce;
	/// <summary>True when the part's material is the config's (by name or alternative name).</summary>
	public bool IsPartMaterialOK(PartInfo info) => info != null && (string.Equals(info.MatlName, MaterialName, StringComparison.OrdinalIgnoreCase)
		|| (Material?.AltNames.Contains(info.MatlName) ?? false));
	/// <summary>A laser page is the one resource a config needs.</summary>
	public bool IsResourceMissing(bool outputMessages)
	{
		if (LaserPage != null) return false;
		if (outputMessages) FX.Out(EOut.Warning, "No laser page for {0}", FullMatrlDescription);
		return true;
	}
	public bool IsSubtreeValid(string path) => !path.IsBlank();

	static string ProfileDir => Path.Combine(FX.DataDir, "Profiles");
	public static IEnumerable<string> GetSettingsProfiles() => Directory.Exists(ProfileDir) ? Directory.GetFiles(ProfileDir, "*.json").Select(Path.GetFileNameWithoutExtension) : [];
	public void LoadSettingsProfile(string name)
	{
		var file = Path.Combine(ProfileDir, name + ".json");
		if (!File.Exists(file)) return;
		foreach (var (k, v) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
			if (SettingsView.Parse(k, v.ToString()) is { } o) SettingsStore[k] = o;
		SettingsProfileName = name;
	}
	public void ResetSettingsProfile() { SettingsStore.Clear(); SettingsProfileName = null; }
	public override string ToString() => FullMatrlDescription;
}

public static class FXStreamExtensions
{
	/// <summary>Writes a cut tech as JSON: its config and each step's kind and ends.</summary>
	public static void SaveFXObject(this Stream stm, FlatTech tech)
	{
		var doc = new
		{
			Config = tech.Config?.FullMatrlDescription,
			Steps = tech.Steps.Select(s => new { Kind = s.GetType().Name, s.Start.X, s.Start.Y, EndX = s.End.X, EndY = s.End.Y }).ToArray(),
		};
		JsonSerializer.Serialize(stm, doc);
	}
}
