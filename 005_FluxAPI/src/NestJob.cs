/*
 * Exposes an internal Flux.NestJob through a public API class. Each property and method reads or
 * writes the wrapped object Q or its Config, so the wrapper holds no state beyond that reference.
 * A job is built from a name and cut settings, from a part, or loaded from a file; parts and
 * sheets are then added and DoNesting fills the pattern list. Counts, run time, usage and sheet
 * usage are all derived from those patterns. The removal methods keep patterns consistent with the
 * parts and sheets they reference, and a static constructor relays internal triggers to the public
 * NestJobSaved event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Flux;

namespace Flux.API {
public class NestJob {
	internal readonly Flux.NestJob Q;
	internal NestJob(Flux.NestJob job) { Q = job; }

	/// <summary>
	/// Runs once, before the type is first used, so triggers are relayed only from then on. Both
	/// the saved and part-created triggers are raised through NestJobSaved, and subscribers tell
	/// them apart by the sender: a NestJob, or a (NestJob, Part) tuple.
	/// </summary>
	static NestJob() {
		Hub.TriggerExternal += delegate(object sender, ETrigger eventArgs) {
			if(eventArgs == ETrigger.NestJobSaved) NestJobSaved?.Invoke(NestJob.Wrap((Flux.NestJob)sender), new EventArgs());
			else if(eventArgs == ETrigger.PartCreated) {
				// Any other sender shape for PartCreated is ignored without raising the event.
				if(sender is ITuple t && t.Length == 2 && t[0] is Flux.NestJob job && t[1] is Flux.Part part) {
					NestJobSaved?.Invoke((NestJob.Wrap(job), Part.Wrap(part)), new EventArgs());
				}
			}
		};
	}

	/// <summary>
	/// Null stays null; every other call makes a new wrapper, so compare wrappers with Equals
	/// rather than ==.
	/// </summary>
	public static NestJob Wrap(Flux.NestJob job) => job == null ? null : new NestJob(job);

	public NestJob(string name, string materialName, double thickness, CutMachine machine, EFilm surfaceFilm,
		ETreatment surfaceTreatment) {
		Q = new Flux.NestJob(name, new CutConfig(materialName, thickness, 
			machine, surfaceFilm, surfaceTreatment).Q);
	}

	public NestJob(string name, CutConfig config) => Q = new Flux.NestJob(name, config.Q);

	public override string ToString() => Q.ToString();
	/// <summary>
	/// Equality and hashing delegate to the wrapped job, so two wrappers around the same job are
	/// equal and hash alike.
	/// </summary>
	public override bool Equals(object obj) => obj is NestJob a && a.Q.Equals(Q);
	public override int GetHashCode() => Q.GetHashCode();

	internal NestJob(Part part) { Q = new Flux.NestJob(part.Q); }

	public static event EventHandler NestJobSaved;
	
	/// <summary>
	/// Taken from the current user name, not from anything stored in the job.
	/// </summary>
	[Rep(6283)]
	public string Author => FX.UserName;

	public CutConfig Config => CutConfig.Wrap(Q.Config);

	[Rep(6264)]
	public string FileName => Q.Filename;

	[Rep((EGTag) 159)]
	public EFilm Film { get => Q.Config.Film; set => Q.Config.Film = value; }

	[Rep(6211)]
	LaserDBPage LaserPage { get => LaserDBPage.Wrap(Q.Config.LaserPage); set => Q.Config.LaserPage = value.Q; }

	/// <summary>
	/// Builds new Layout objects on every read, numbered 1-based in pattern order, so three
	/// patterns give SerialNo 1, 2 and 3.
	/// </summary>
	[Rep(6284)]
	public Layout[] Layouts => Q.Patterns
			.Select((t, i) => new Layout(t.Layout) {SerialNo = i + 1 }).ToArray();

	public CutMachine Machine {
		get => CutMachine.Wrap(Q.Config.Machine);
		set => Q.Config.Machine = value.Q2;
	}

	[Rep(6194)]
	public string MachineName => Q.Config.Machine.Name;

	public Material Material => API.Material.Wrap(Q.Config.Material);

	[Rep(651)]
	public string MatlName {
		get => Q.Config.MaterialName;
		set => Q.Config.MaterialName = value;
	}
	
	public string LSTRawMaterialName {
		get => Q.Config.LSTRawMaterialId;
		set => Q.Config.LSTRawMaterialId = value;
	}

	[Rep(6263)]
	public string Name {
		get => Q.Name;
		set => Q.Name = value;
	}
	
	public Dictionary<string, string> AnalyticsData {
		get => Q.AnalyticsData;
		set => Q.AnalyticsData = value;
	}
	
	[Rep(6199)]
	public NestPart[] Parts => Q.Parts.Select(a => NestPart.Wrap(a)).ToArray();

	/// <summary>
	/// Parts per sheet times sheet quantity, summed: a pattern with 4 parts run 3 times plus one
	/// with 2 parts run once gives 14.
	/// </summary>
	[Rep(6278)]
	public int PartCount => Q.Patterns.Sum(a => a.PartsOnSheet * a.Qty);
	
	/// <summary>
	/// MachiningTime is treated as seconds and weighted by quantity: 120 s run twice plus 30 s once
	/// gives 270 s.
	/// </summary>
	[Rep(6245)]
	public TimeSpan RunTime => TimeSpan.FromSeconds(Q.Patterns.Sum(a => a.Layout.MachiningTime * a.Qty));

	/// <summary>
	/// Each of these three getters builds a fresh settings wrapper over the current Config.
	/// </summary>
	public CutCAMSettings SettingsCAM => new CutCAMSettings(Config.Q.Settings);
	public LayoutSettings SettingsLayout => new LayoutSettings(new Flux.LayoutSettings(Config.Q));
	public NestSettings SettingsNesting => new NestSettings(Config.Q.SettingsNest);

	public NestSheet[] Sheets => Q.Sheets.Select(a => NestSheet.Wrap(a)).ToArray();

	/// <summary>
	/// Counts sheets consumed by patterns, not the quantities declared on the Sheets list.
	/// </summary>
	[Rep(6279)]
	public int SheetCount => Q.Patterns.Sum(a => a.Qty);

	[Rep((EGTag) 156)]
	public ETreatment SurfaceTreatment { get => Q.Config.SurfaceTreatment;
		set => Q.Config.SurfaceTreatment = value;
	}

	[Rep((EGTag) 605)]
	public double Thickness { get => Q.Config.Thickness;
		set => Q.Config.Thickness = value;
	}

	/// <summary>
	/// Complement of Wastage: a wastage ratio of 0.25 gives 75.
	/// </summary>
	[Rep(6281)]
	public double Usage => (1 - Q.GetWastageRatio()) * 100;

	/// <summary>
	/// Pairs a sheet with how many times patterns use it; UsedCount is filled in only by
	/// UsedSheets.
	/// </summary>
	public class SheetUsage {
		internal readonly Flux.NestSheet Sheet;
		internal SheetUsage(Flux.NestSheet sheet) => Sheet = sheet;		
		
		[Rep((EGTag) 28, AutoInclude = true, Width = 150)]
		public Size2 Size => new Size2(Sheet.Size);

		[Rep(6278, AutoInclude = true, Width = 60)]
		public int UsedCount { get; internal set; }
		
	}
	[Rep(6282)]
	public SheetUsage[] UsedSheets {
		// Patterns are matched to sheets by reference, and a pattern whose sheet is not in Sheets
		// adds nothing. With patterns on sheet A at quantities 2 and 3 and sheet B unused, the
		// result is A with 5 and B is dropped.
		get {
			var usages = Q.Sheets.Select(a => new SheetUsage(a)).ToList();
			foreach(var pattern in Q.Patterns) {
				var matchingSheet = usages.FirstOrDefault(a => a.Sheet == pattern.Sheet);
				if(matchingSheet != null) matchingSheet.UsedCount += pattern.Qty;
			}
			return usages.Where(a => a.UsedCount > 0).ToArray();
		}
	}

	[Rep(6280)]
	public double Wastage => Q.GetWastageRatio() * 100;

	[Rep(6335)]
	public string NCFilePath => Q.NCFilePath;

	/// <summary>
	/// A null path yields an empty file name instead of passing null to Path.GetFileName.
	/// </summary>
	[Rep(6336)]
	public string NCFileName => Path.GetFileName(Q.NCFilePath ?? "");

	[Rep(6352)]
	internal Flux.EVaporization Vaporize => Q.Config.SettingsLaserCAM.Vaporize;
	
	/// <summary>
	/// Any unit other than Metric is shown as inches.
	/// </summary>
	[Rep(927)]
	internal string UnitName => FX.DefaultUnit != EUnit.Metric ? "in." : "mm";
	
	[Rep(1135)]
	internal string WeightUnitName => FX.DefaultUnit != EUnit.Metric ? "lbs" : "kg";
	
	[Flags]
	public enum EAddNestPart {
		CheckForDuplicates = 0x0001,
		IgnoreMaterialMismatch = 0x0002,
		CommonLineAllowed = 0x0004,
	}
	
	/// <summary>
	/// If CheckAndAddPart reports a duplicate, the quantities are not applied, but a wrapper for
	/// the returned part is still given back.
	/// </summary>
	public (NestPart part, bool dupe) AddPart(string filePath, int minQty, int maxQty, bool checkForDuplicate) {
		var (part, dupe) = Q.CheckAndAddPart(filePath, checkForDuplicate);
		if(!dupe) {
			part.Quantity.Min = minQty;
			part.Quantity.Max = maxQty;
		}
		
		return (new NestPart(part), dupe);
	}

	public (NestPart part, bool dupe) AddPart(Part part, int minQty, int maxQty, bool checkForDuplicate) {
		var (p, dupe) = Q.CheckAndAddPart(part.Q, checkForDuplicate);
		if(!dupe) {
			p.Quantity.Min = minQty;
			p.Quantity.Max = maxQty;
		}
		
		return (new NestPart(p), dupe);
	}
	
	/// <summary>
	/// On a new part it also sets priority and rotation. A material mismatch with the ignore flag
	/// is marked ignored; every other case goes to PrepTooling instead.
	/// </summary>
	[Obsolete("Use the overload that takes EAddNestPart flags")]
	public (NestPart, bool) AddPart(string filePath, int minQty, int maxQty, int priority, NestPart.ERotationConstraint rotationConstraints,
		bool checkForDuplicate, bool ignoreMaterialMismatch) {
		var(part, dupe) = Q.CheckAndAddPart(filePath, checkForDuplicate);
		if(!dupe) {
			part.Quantity.Min = minQty;
			part.Quantity.Max = maxQty;
			part.Priority = priority;
			part.Rotate = rotationConstraints; 
			if(part.State == Flux.NestPart.EStatus.MaterialMismatch && ignoreMaterialMismatch) part.IgnoreMaterialMismatch();
			else part.PrepTooling();
		}

		return (new NestPart(part), dupe);
	}
	
	/// <summary>
	/// Same steps as the obsolete overload, with the booleans read from flags; CommonLineAllowed
	/// also sets the part's Commonline.
	/// </summary>
	public (NestPart, bool) AddPart(string filePath, int minQty, int maxQty, int priority, NestPart.ERotationConstraint rotationConstraints,
		EAddNestPart nestingFlags) {
		var(part, dupe) = Q.CheckAndAddPart(filePath, nestingFlags.HasFlag(EAddNestPart.CheckForDuplicates));
		if(!dupe) {
			part.Quantity.Min = minQty;
			part.Quantity.Max = maxQty;
			part.Priority = priority;
			part.Rotate = rotationConstraints;
			part.Commonline = nestingFlags.HasFlag(EAddNestPart.CommonLineAllowed);
			if(part.State == Flux.NestPart.EStatus.MaterialMismatch && nestingFlags.HasFlag(EAddNestPart.IgnoreMaterialMismatch)) part.IgnoreMaterialMismatch();
			else part.PrepTooling();
		}

		return (new NestPart(part), dupe);
	}

	/// <summary>
	/// Returns null and leaves Sheets unchanged when the drawing's contours cannot be imported.
	/// </summary>
	public NestSheet AddSheet(Drawing2 dwg, Margin2 margin, int quantity) {
		var sheet = new Flux.NestSheet { Margin = margin.Q, Qty = quantity };
		if(!sheet.ImportSheetContours(dwg.Q)) return null;
		Q.Sheets.Add(sheet);
		return new NestSheet(sheet);
	}

	/// <summary>
	/// Uses the sheet margin from the job's nesting settings.
	/// </summary>
	public NestSheet AddSheetSize(Size2 size, int quantity) => AddSheetSize(size, 
		new Margin2(Q.Config.Settings.QNest.SheetMargin), quantity);

	public NestSheet AddSheetSize(Size2 size, Margin2 margin, int quantity) {
		var sheet = new Flux.NestSheet { Size = size.Q, Margin = margin.Q, Qty = quantity };
		Q.Sheets.Add(sheet);
		return new NestSheet(sheet);
	}

	/// <summary>
	/// Adapts the callback by returning false after every progress report.
	/// </summary>
	public void DoNesting(Action<double> progressCallback) => 
		DoNesting(p => { progressCallback?.Invoke(p); return false; });
	
	/// <summary>
	/// The progress stage is dropped and only the numeric value is forwarded; a null callback is
	/// passed on as null.
	/// </summary>
	public void DoNesting(Func<double, bool> progressCallback) {
		Func<Flux.NestJob.EProgress, double, bool> cb = progressCallback == null ? null :
			delegate(Flux.NestJob.EProgress a, double b) { return progressCallback(b); };
		Q.DoNesting(true, cb, false);
	}

	public void GenAllOutputs() => Q.GenAllOutputs((Func<bool>) null);

	public void GenAllOutputs(Func<bool> cancelCallback) => Q.GenAllOutputs(cancelCallback);

	public static NestJob LoadFX(string file) => Wrap(Flux.NestJob.LoadFX(file, false));

	/// <summary>
	/// Clears every pattern but leaves parts and sheets in place.
	/// </summary>
	public void RemoveAllLayouts() => Q.Patterns.Clear();

	/// <summary>
	/// Removes only the first pattern whose layout is lay's by reference, and does nothing if none
	/// matches.
	/// </summary>
	public void RemoveLayout(Layout lay) {
		for(var i = 0; i < Q.Patterns.Count; ++i) {
			if(Q.Patterns[i].Layout != lay.Q) continue;
			Q.Patterns.RemoveAt(i);
			return;
		}
	}
	
	public void RemoveLayoutAt(int index) {
		// The Between check guards RemoveAt, so an index it rejects changes nothing.
		if(index.Between(0, Q.Patterns.Count - 1)) Q.Patterns.RemoveAt(index);
	}

	/// <summary>
	/// Walks patterns backwards so RemoveAt does not skip the next one. Each pattern holding the
	/// part is either deleted or has the part taken out; the part itself is then removed from
	/// Parts.
	/// </summary>
	public void RemovePart(NestPart part, bool deleteLayouts) {
		var add = part.Q;
		for(var i = Q.Patterns.Count - 1; i >= 0; --i) {
			var p = Q.Patterns[i];
			if(!p.Elements.Any(a => a.Part == add)) continue;
			if(deleteLayouts) Q.Patterns.RemoveAt(i);
			else p.RemoveParts(new HashSet<Flux.NestPart> { add });
		}
		for(var i = 0; i < Q.Parts.Count; ++i) {
			if(Q.Parts[i] != add) continue;
			Q.RemovePart(i);
			return;
		}
	}

	/// <summary>
	/// An unknown sheet changes nothing; otherwise patterns on it are removed before the sheet
	/// itself.
	/// </summary>
	public void RemoveSheet(NestSheet sheet) {
		for(var i = 0; i < Q.Sheets.Count; ++i) {
			if(Q.Sheets[i] != sheet.Q) continue;
			Q.Patterns.RemoveIf(a => a.Sheet == sheet.Q);
			Q.Sheets.RemoveAt(i);
			return;
		}
	}

	public void RefreshParts(IEnumerable<NestPart> parts) => Q.RefreshParts(parts.Select(p => p.Q));
	/// <summary>
	/// Filename is set before saving, so FileName reports the new path afterwards.
	/// </summary>
	public void SaveFX(string file, ESaveFX flags) { Q.Filename = file; Q.SaveFX(flags, null); }
}

}
