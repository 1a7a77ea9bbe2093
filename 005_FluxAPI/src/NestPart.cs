/*
 * Exposes an internal Flux.NestPart as it sits in a nest job. Most properties pass straight
 * through to Q, its Quantity, or its Part's drawing and info. Status narrows the internal states
 * to a smaller public enum, and LayoutNumbers scans the owning job's patterns for this part.
 */
using System;
using System.Linq;
using System.Text;

namespace Flux.API {

public class NestPart {
	internal readonly Flux.NestPart Q;
	internal NestPart(Flux.NestPart q) { Q = q; }
	internal static NestPart Wrap(Flux.NestPart q) { return q == null ? null : new NestPart(q); }

	[Rep((EGTag) 931)]
	public double Area => Q.Part.Dwg.Area;

	[Rep(6269)]
	public string FileName { get => Q.Filename; set => Q.Filename = value; }

	public EGrain Grain { get => Q.Grain; set => Q.Grain = value; }

	[Rep(6270)]
	public int Group { get => Q.Group; set => Q.Group = value; }

	[Rep(6271, AutoInclude = true, Width = 20)]
	public int SerialNo =>Q.Index + 1;

	public int MaxQty { get => Q.Quantity.Max; set => Q.Quantity.Max = value; }
	public int MinQty { get => Q.Quantity.Min; set => Q.Quantity.Min = value; }

	[Rep(650, AutoInclude = true, Width = 150)]
	public string Name { get => Q.Name; set => Q.Name = value; }

	[Rep(6274, AutoInclude = true, Width = 60)]
	public int Nested => Q.Quantity.Nested;

	public string OrderName { get => Q.OrderName; set => Q.OrderName = value; }
	public Part Part => API.Part.Wrap(Q.Part);

	[Rep(6272)]
	public int Priority { get => Q.Priority; set => Q.Priority = value; }

	[Rep(6273, AutoInclude = true, Width = 90)]
	public string RequiredQty => Q.PartQtyDisplayTxt;

	[Rep(6275)]
	public ERotationConstraint Rotate { get => Q.Rotate; set => Q.Rotate = value; }

	[Rep((EGTag) 28)]
	public Size2 Size => new Size2(Q.Part.Dwg.Size);

	[Rep(6276)]
	public EStatus Status => ToAPIStatus(Q.State);

	public int UID => Q.UID;

	[Rep((EGTag) 608, AutoInclude = true, Width = 90)]
	public double Weight => Q.Part.Info.Weight;

	[Rep(1135)]
	internal string WeightUnitName => UI.Unit != EUnit.Metric ? "lbs" : "kg";
	
	[Rep(6284, Width=90)]
	public string LayoutNumbers {
		get {
			var sb = new StringBuilder();
			for(int i = 0; i < Q.Owner.Patterns.Count; ++i) {
				var pattern = Q.Owner.Patterns[i];
				if(pattern.Elements.Any(a => a.Part == Q)) {
					if(sb.Length > 0) sb.Append(", ");
					sb.Append(i + 1);
				}
			}
			return sb.ToString();
		}
	}
	
	public bool Commonline { 
		get => Q.Commonline; 
		set => Q.Commonline = value; 
	}

	/// <summary>
	/// The picture is created on first access and reused afterwards.
	/// </summary>
	[Rep(666)]
	PartDwgPicture Picture => mPicture ?? (mPicture = new PartDwgPicture(Q.Part) { RenderAuxiliary = false });
	PartDwgPicture mPicture;
	
	public enum ERotationConstraint {
		Free = 0, D90 = 90, D180 = 180, D180Offset = 181,
		D360 = 360, D360Offset = 361,
	}

	public enum EStatus {
		OK = 0,
		BadNestData = 1,
		MaterialMismatch = 2,
		OutlineMissing = 3,
		DrawingMissing = 4,
		CorruptFile = 5,
		FileNotFound = 6,
	}

	/// <summary>
	/// The internal reload status goes through ToAPIStatus like Status does.
	/// </summary>
	public EStatus ReloadPart(string newFilePath = null) {
		return ToAPIStatus(Q.ReloadPart(newFilePath));
	}
	
	/// <summary>
	/// Several internal states collapse together: an ignored mismatch and Modified both report
	/// MaterialMismatch, and any unlisted state reports BadNestData.
	/// </summary>
	private EStatus ToAPIStatus(Flux.NestPart.EStatus st) => st switch {
		Flux.NestPart.EStatus.Ready => EStatus.OK,
		Flux.NestPart.EStatus.CorruptFile => EStatus.CorruptFile,
		Flux.NestPart.EStatus.DrawingMissing => EStatus.DrawingMissing,
		Flux.NestPart.EStatus.OutlineMissing => EStatus.OutlineMissing,
		Flux.NestPart.EStatus.MaterialMismatch or Flux.NestPart.EStatus.MatlMismatchIgnored or Flux.NestPart.EStatus.Modified => EStatus.MaterialMismatch,
		Flux.NestPart.EStatus.FileNotFound => EStatus.FileNotFound,
		_ => EStatus.BadNestData
	};
}

}
