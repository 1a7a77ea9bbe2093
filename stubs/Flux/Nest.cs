// Stand-in for the CAM engine (Flux): nesting. A job's parts are placed in rows by their flat
// bounds on its sheets, in the sheets' order; layouts, usage and counts follow from that. Jobs
// are saved as plain JSON of this stand-in's own (the engine's nest format is not known here).
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Flux.API;

namespace Flux;

/// <summary>A part placed in a layout: which nest part, and where (a translation of its flat).</summary>
public class NestPlacement
{
	public NestPart Part { get; set; }
	public Matrix2 Xfm { get; set; } = new();
	public Bound2 Bound => (Part.Part.Dwg?.Bound ?? Bound2.Empty) * Xfm;
}

/// <summary>A part placed on a single sheet of a layout, with its cutting time.</summary>
public partial class LayoutPart
{
	public Part Part { get; set; }
	/// <summary>Seconds: the part's cut length at the laser page's standard speed (mm/s), else 1 s per 100 mm.</summary>
	public double ProcessingTime { get; set; }
}

/// <summary>One sheet with parts placed on it, and the cutting of them.</summary>
public partial class Layout : IStepCollection
{
	public Layout() { }
	/// <summary>A layout of the part alone (singleton) with its cuts, on a sheet of its own size.</summary>
	public Layout(Part part, bool singleton)
	{
		Dwg = part.Dwg;
		Config = part.CutTech?.Config;
		Steps.AddRange(part.CutTech?.Steps ?? []);
		Parts.Add(LayoutPart.For(part, Config));
	}
	public NestSheet Sheet { get; set; }
	public List<LayoutPart> Parts { get; } = new();
	public List<NestPlacement> Placements { get; } = new();
	public double MachiningTime => Parts.Sum(a => a.ProcessingTime);
	/// <summary>Overlapping parts and closed outlines of the drawing left without cuts are the checks made here.</summary>
	public ECutStatus GetWarnings()
	{
		if (Dwg != null && Dwg.Entities.OfType<E2Pline>().Any(a => a.Pline.IsClosed && !HasSteps(a)))
			return ECutStatus.UntooledPlines;
		var b = Placements.Select(a => a.Bound).ToList();
		for (int i = 0; i < b.Count; i++)
			for (int j = i + 1; j < b.Count; j++)
				if (b[i].Overlaps(b[j]) && b[i].Width > 0 && b[j].Width > 0 && Math.Min(b[i].Right, b[j].Right) - Math.Max(b[i].Left, b[j].Left) > 1e-6
					&& Math.Min(b[i].Top, b[j].Top) - Math.Max(b[i].Bottom, b[j].Bottom) > 1e-6)
					return ECutStatus.PartOverlap;
		return ECutStatus.OK;
	}
}

/// <summary>A layout used Qty times.</summary>
public class NestPattern
{
	public Layout Layout { get; set; }
	public NestSheet Sheet { get; set; }
	public int Qty { get; set; } = 1;
	public List<NestPlacement> Elements => Layout.Placements;
	public int PartsOnSheet => Elements.Count;
	public void RemoveParts(HashSet<NestPart> parts) => Elements.RemoveAll(a => parts.Contains(a.Part));
}

public class NestQuantity
{
	public int Min { get; set; }
	public int Max { get; set; }
	public int Nested { get; set; }
}

public class NestPart
{
	public enum EStatus { Ready, BadNestData, MaterialMismatch, MatlMismatchIgnored, Modified, OutlineMissing, DrawingMissing, CorruptFile, FileNotFound }
	static int sNextUID;

	public NestJob Owner { get; set; }
	public Part Part { get; set; }
	public int UID { get; } = Interlocked.Increment(ref sNextUID);
	public int Index => Owner?.Parts.IndexOf(this) ?? 0;
	public string Filename { get; set; }
	public string Name { get; set; }
	public string OrderName { get; set; }
	public int Group { get; set; }
	public int Priority { get; set; }
	public EGrain Grain { get; set; }
	public bool Commonline { get; set; }
	public Flux.API.NestPart.ERotationConstraint Rotate { get; set; }
	public NestQuantity Quantity { get; } = new();
	public EStatus State { get; set; }
	public string PartQtyDisplayTxt => Quantity.Max > Quantity.Min ? $"{Quantity.Min}-{Quantity.Max}" : $"{Quantity.Min}";

	/// <summary>Status of the part against the job's material.</summary>
	public EStatus Check()
	{
		if (Part == null) return Filename.IsFile() ? EStatus.CorruptFile : EStatus.FileNotFound;
		if (Part.Dwg == null) return EStatus.DrawingMissing;
		if (Part.Dwg.OuterPline == null) return EStatus.OutlineMissing;
		if (Owner?.Config != null && !Owner.Config.IsPartMaterialOK(Part.Info)) return EStatus.MaterialMismatch;
		return EStatus.Ready;
	}
	public void IgnoreMaterialMismatch() { if (State == EStatus.MaterialMismatch) State = EStatus.MatlMismatchIgnored; }
	/// <summary>Gives the part its cut tech (one cut per closed outline of the flat).</summary>
	public void PrepTooling()
	{
		if (Part?.Dwg == null) return;
		Part.CutTech = FlatTech.Tool(Part.Dwg, Owner?.Config);
	}
	/// <summary>Reads the part file again (from another path when given).</summary>
	public EStatus ReloadPart(string newFilePath)
	{
		if (newFilePath != null) Filename = newFilePath;
		Part = FX.TryLoadPart(Filename);
		return State = Check();
	}
	public override string ToString() => Name;
}

public class NestSheet
{
	public string Name { get; set; }
	public Vector2 Size { get; set; }
	public Margin2 Margin { get; set; }
	public EGrain Grain { get; set; }
	public int Priority { get; set; }
	public int Qty { get; set; } = 1;
	public Drawing2 Contours { get; set; }
	/// <summary>A sheet of the drawing's outer outline; false when the drawing has none.</summary>
	public bool ImportSheetContours(Drawing2 dwg)
	{
		if (dwg?.OuterPline == null) return false;
		Contours = dwg;
		Size = dwg.OuterPline.Bound.Size;
		return true;
	}
	public override string ToString() => Name ?? $"{Size.X} x {Size.Y}";
}

public class NestJob
{
	public enum EProgress { Preparing, Nesting, Done }

	public NestJob(string name, CutConfig config) { Name = name; Config = config; }
	/// <summary>A job of the one part, cut with the part's own config.</summary>
	public NestJob(Part part) : this(part.Info.Name, part.CutTech?.Config) { CheckAndAddPart(part, false); }

	public string Name { get; set; }
	public string Filename { get; set; }
	public string NCFilePath { get; set; }
	public CutConfig Config { get; set; }
	public Dictionary<string, string> AnalyticsData { get; set; } = new();
	public List<NestPart> Parts { get; } = new();
	public List<NestSheet> Sheets { get; } = new();
	public List<NestPattern> Patterns { get; } = new();

	public (NestPart, bool) CheckAndAddPart(string file, bool checkForDuplicate)
	{
		var dupe = checkForDuplicate ? Parts.FirstOrDefault(a => string.Equals(a.Filename, file, StringComparison.OrdinalIgnoreCase)) : null;
		if (dupe != null) return (dupe, true);
		var p = new NestPart { Owner = this, Filename = file, Name = Path.GetFileNameWithoutExtension(file), Part = FX.TryLoadPart(file) };
		p.State = p.Check();
		Parts.Add(p);
		return (p, false);
	}

	public (NestPart, bool) CheckAndAddPart(Part part, bool checkForDuplicate)
	{
		var dupe = checkForDuplicate ? Parts.FirstOrDefault(a => a.Part == part || (a.Part != null && a.Part.Info.Guid == part.Info.Guid)) : null;
		if (dupe != null) return (dupe, true);
		var p = new NestPart { Owner = this, Part = part, Filename = part.Info.FileName, Name = part.Info.Name };
		p.State = p.Check();
		Parts.Add(p);
		return (p, false);
	}

	public void RemovePart(int i) => Parts.RemoveAt(i);
	public void RefreshParts(IEnumerable<NestPart> parts) { foreach (var p in parts) p.ReloadPart(null); }

	/// <summary>
	/// Places each part's quantity (Max, else Min, else 1) in rows by flat bound, the nest settings'
	/// part gap apart, on the sheets in order, one layout per sheet used. Parts not ready are left out.
	/// </summary>
	public void DoNesting(bool clear, Func<EProgress, double, bool> progress, bool async)
	{
		if (clear) Patterns.Clear();
		foreach (var p in Parts) p.Quantity.Nested = 0;
		var todo = Parts.Where(a => a.State is NestPart.EStatus.Ready or NestPart.EStatus.MatlMismatchIgnored && a.Part?.Dwg != null)
			.OrderByDescending(a => a.Priority)
			.SelectMany(a => Enumerable.Repeat(a, Math.Max(1, a.Quantity.Max > 0 ? a.Quantity.Max : a.Quantity.Min))).ToList();
		int total = todo.Count;
		double gap = Config?.SettingsNest.PartGap ?? 0;
		foreach (var sheet in Sheets)
			for (int n = 0; n < sheet.Qty && todo.Count > 0; n++)
			{
				if (progress?.Invoke(EProgress.Nesting, 1 - (double)todo.Count / Math.Max(total, 1)) == true) return;
				var lay = new Layout { Sheet = sheet, Config = Config };
				double x = sheet.Margin.Left, y = sheet.Margin.Bottom, row = 0;
				double w = sheet.Size.X - sheet.Margin.Right, h = sheet.Size.Y - sheet.Margin.Top;
				foreach (var p in todo.ToList())
				{
					var b = p.Part.Dwg.Bound;
					if (x + b.Width > w && row > 0) { x = sheet.Margin.Left; y += row + gap; row = 0; }
					if (x + b.Width > w || y + b.Height > h) continue;
					lay.Place(p, Matrix2.Translation(x - b.Left, y - b.Bottom));
					p.Quantity.Nested++;
					x += b.Width + gap; row = Math.Max(row, b.Height);
					todo.Remove(p);
				}
				if (lay.Placements.Count == 0) break;
				Patterns.Add(new NestPattern { Layout = lay, Sheet = sheet });
			}
		progress?.Invoke(EProgress.Done, 1);
	}

	/// <summary>Share of the used sheets' area not covered by part flats (0..1); 1 with nothing nested.</summary>
	public double GetWastageRatio()
	{
		var sheets = Patterns.Sum(a => a.Sheet.Size.X * a.Sheet.Size.Y * a.Qty);
		if (sheets <= 0) return 1;
		var parts = Patterns.Sum(a => a.Elements.Sum(e => e.Part.Part.Dwg.Area) * a.Qty);
		return 1 - parts / sheets;
	}

	/// <summary>Writes the layouts as a plain program (one line per placed part) to the NC file.</summary>
	public void GenAllOutputs(Func<bool> cancel)
	{
		NCFilePath = Path.ChangeExtension(Filename ?? Path.Combine(FX.DataDir, Name ?? "nest"), Config?.Machine?.NCExtension ?? ".nc");
		using var w = new StreamWriter(NCFilePath);
		foreach (var (pat, i) in Patterns.Numbered())
		{
			if (cancel?.Invoke() == true) return;
			w.WriteLine($"LAYOUT {i + 1} SHEET {pat.Sheet} QTY {pat.Qty}");
			foreach (var e in pat.Elements)
				w.WriteLine(FormattableString.Invariant($"PART {e.Part.Name} X {e.Xfm.E:0.###} Y {e.Xfm.F:0.###}"));
		}
	}

	public void SaveFX(ESaveFX flags, object extra)
	{
		var doc = new JsonObject
		{
			["name"] = Name,
			["material"] = Config?.MaterialName, ["thickness"] = Config?.Thickness ?? 0, ["machine"] = Config?.Machine?.Id,
			["film"] = (int)(Config?.Film ?? 0), ["treatment"] = (int)(Config?.SurfaceTreatment ?? 0),
			["parts"] = new JsonArray(Parts.Select(p => (JsonNode)new JsonObject { ["file"] = p.Filename, ["min"] = p.Quantity.Min, ["max"] = p.Quantity.Max, ["priority"] = p.Priority }).ToArray()),
			["sheets"] = new JsonArray(Sheets.Select(s => (JsonNode)new JsonObject { ["x"] = s.Size.X, ["y"] = s.Size.Y, ["margin"] = s.Margin.ToString(), ["qty"] = s.Qty }).ToArray()),
		};
		File.WriteAllText(Filename, doc.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		Hub.FireTrigger(this, ETrigger.NestJobSaved);
	}

	public static NestJob LoadFX(string file, bool silent)
	{
		var doc = JsonNode.Parse(File.ReadAllText(file));
		var cfg = new CutConfig((string)doc["material"], (double)doc["thickness"], CutMachine.Get((string)doc["machine"] ?? ""), (EFilm)(int)doc["film"], (ETreatment)(int)doc["treatment"]);
		var job = new NestJob((string)doc["name"], cfg) { Filename = file };
		foreach (var p in doc["parts"].AsArray())
		{
			var (np, _) = job.CheckAndAddPart((string)p["file"], false);
			np.Quantity.Min = (int)p["min"]; np.Quantity.Max = (int)p["max"]; np.Priority = (int)p["priority"];
		}
		foreach (var s in doc["sheets"].AsArray())
			job.Sheets.Add(new NestSheet { Size = new Vector2((double)s["x"], (double)s["y"]), Margin = new Margin2((string)s["margin"]), Qty = (int)s["qty"] });
		return job;
	}

	public override string ToString() => Name;

	/// <summary>
	/// Improves a job's nesting in the background. Here one nesting run is the whole search: Start
	/// runs it on the job's parts and sheets, ApplyResult puts its layouts into the job.
	/// </summary>
	public class AutoRewinder
	{
		readonly NestJob mJob;
		List<NestPattern> mResult = new();
		DateTime? mLateStart;
		volatile bool mStop;
		public AutoRewinder(NestJob job) { mJob = job; }
		public bool IsInLateStageComputing => mLateStart != null;
		public TimeSpan TimeSinceLateStageComputingCommenced => mLateStart == null ? TimeSpan.Zero : DateTime.Now - mLateStart.Value;
		public double SheetUsage { get; private set; }

		public void Start(bool wait)
		{
			mStop = false;
			mLateStart = DateTime.Now;
			var saved = mJob.Patterns.ToList();
			mJob.DoNesting(true, (a, b) => mStop, false);
			mResult = mJob.Patterns.ToList();
			SheetUsage = (1 - mJob.GetWastageRatio()) * 100;
			mJob.Patterns.Clear();
			mJob.Patterns.AddRange(saved);
		}
		public void Stop() => mStop = true;
		public Task StopAsync() { mStop = true; return Task.CompletedTask; }
		public void ApplyResult(object options)
		{
			mJob.Patterns.Clear();
			mJob.Patterns.AddRange(mResult);
		}
	}
}
