// Stand-in for the CAM engine (Flux): parts, their flat drawings and 3D models, and the 2D/3D
// entities and curves they hold. A part is kept in one plain JSON "FX" file of this stand-in's own
// (see PartFile); the engine's real FX format is not known here.
using System.IO;
using Flux.API;

namespace Flux;

public class Part
{
	[Flags]
	public enum EFlags { None = 0, Keep2D = 1, Keep3D = 2, IgnoreShape = 4, GAPAdjusted = 8, NO_MATERIAL = 16 }

	[Flags]
	public enum EFXLoadFlags { None = 0, All = -1 }

	public enum ECategory { SheetMetal, Profile, Rubber }

	public Part() { Info = new PartInfo(this); }

	public PartInfo Info { get; }
	public Drawing2 Dwg { get; set; }
	public Model3 Model { get; set; }
	public BendTech BendTech { get; set; }
	public FoldTech FoldTech { get; set; }
	/// <summary>The cutting of the part's flat.</summary>
	public FlatTech CutTech { get; set; }
	public EFlags Flags { get; set; }
	public ECategory Category { get; set; }
	public PartSettings Settings { get; } = new();
	public Flux.API.Mesh3[] BoostMeshes { get; set; }
	public string MatlName { get => Info.MatlName; set => Info.MatlName = value; }
	/// <summary>A part with geometry can be turned into sheet metal.</summary>
	public bool CanExplode => Dwg != null || Model != null;

	public static Part Load(string file) => PartFile.Load(file);
	public static Part LoadFX(Stream stm) => PartFile.Read(stm, null);
	public void SaveFX(string file, ESaveFX flags)
	{
		using (var stm = File.Create(file))
			SaveFX(stm, flags);
		Info.FileName = file;
	}
	public void SaveFX(Stream stm, ESaveFX flags) => PartFile.Write(this, stm);

	/// <summary>
	/// Gives a part with a model but no flat the model's footprint as flat; a part with neither
	/// stays as it is. The thickness, when unset, is the model's height.
	/// </summary>
	public void SheetMetalize(bool fThinProfile)
	{
		if (Model == null || Model.IsExtrudedF && Dwg != null) return;
		var size = Model.Bound.Size;
		if (Info.Thickness <= 0) Info.Thickness = size.Z;
		Dwg ??= Drawing2.Rectangle(Model.Bound.Min.X, Model.Bound.Min.Y, size.X, size.Y, this);
		Category = ECategory.SheetMetal;
	}

	/// <summary>The model is the flat raised by the thickness (see Model3.Fold).</summary>
	public void FoldTo3D()
	{
		if (Dwg == null) return;
		Model = Model3.Fold(Dwg, Info.Thickness);
	}

	/// <summary>
	/// The flat is the one the model was folded from, else the model's footprint; keepModel keeps
	/// the model beside it. A model extruded from the part's flat is that flat already: the part
	/// stays as it is.
	/// </summary>
	public void UnfoldTo2D(bool keepModel)
	{
		if (Model == null || Model.IsExtrudedF && Dwg != null) return;
		var b = Model.Bound;
		Dwg = Model.Unfold(this) ?? Drawing2.Rectangle(b.Min.X, b.Min.Y, b.Size.X, b.Size.Y, this);
		if (!keepModel) Model = null;
	}

	/// <summary>Gives the part its cut tech: one cut per closed outline of the flat.</summary>
	public Flux.API.EResult DoCutTooling(Flux.API.EDoFlags flags)
	{
		if (Dwg == null) return Flux.API.EResult.NotFound;
		CutTech = FlatTech.Tool(Dwg, CutTech?.Config ?? CutConfig.Current);
		return Flux.API.EResult.NoError;
	}

	/// <summary>
	/// Gives the part a fold tech on the machine: one fold op per bend line of the flat, and the
	/// flat centred, one stack picking its outer outline up at the middle of its bound. The machine's
	/// head shapes are not known here: the head and its upper vacuum pad are that outline about
	/// the pickup point.
	/// </summary>
	public Flux.EResult DoSwitchToFolding(EDoFlags flags, FoldMachine mc)
	{
		if (Dwg?.OuterPline is not Pline outline) return Flux.EResult.NeedDrawing;
		if (mc == null) return Flux.EResult.NoMachines;
		var ft = new FoldTech { Owner = this, FMachine = mc };
		foreach (var (bl, i) in Dwg.Bendlines.OrderBy(a => a.SeqNo).Numbered()) ft.Ops.Add(new FoldOp { SeqNo = i });
		var c = Dwg.Bound.Center;
		ft.Centering.KB40Stacks.Add(new KB40Memo { Flags = KB40Pallet.Data.EFlags.Upper, PartOutline = outline, HeadPos = c });
		var m = Matrix2.Translation(-c.X, -c.Y);
		ft.QPallet.Config.HeadOutline = ft.QPallet.Config.UpperVacuumOutline = new Pline(outline.Segs.Select(a => new Segment(a.A * m, a.B * m, a.Bulge)), true);
		FoldTech = ft;
		return Flux.EResult.Ok;
	}

	public Flux.EResult DoSwitchTo3D()
	{
		if (Model == null) FoldTo3D();
		return Model == null ? Flux.EResult.NeedDrawing : Flux.EResult.OK;
	}

	public override string ToString() => Info.Name ?? "";
}

/// <summary>Settings kept with a part.</summary>
public class PartSettings
{
	public class BendSettings
	{
		public Sheaf.EBendCalc BendCalc { get; set; }
	}
	public BendSettings Bend { get; } = new();
}

public class PartInfo
{
	readonly Part mPart;
	public PartInfo(Part part) { mPart = part; }

	public string Name { get; set; }
	public string MatlName { get; set; }
	public double Thickness { get; set; }
	public string FileName { get; set; }
	public Guid Guid { get; set; } = Guid.NewGuid();
	public Dictionary<string, string> Dict { get; set; } = new();
	public int ProgNo { get; set; }
	public EUnit Unit { get; set; }
	public ELanguage BoostLanguage { get; set; }
	public EUnit BoostUnit { get; set; }
	Material mMaterial;
	/// <summary>The part's own copy of its material from the database (a plain one when the database has none).</summary>
	public Material Material => mMaterial != null && mMaterial.Name == MatlName ? mMaterial
		: mMaterial = Flux.Material.Find(MatlName, false) is Material m ? (Material)m.Copy() : new Material { Name = MatlName };
	public Attachment[] Attachments { get; set; } = [];
	public string Author { get; set; }
	public string Comments { get; set; }
	public string Customer { get; set; }
	public string JobNumber { get; set; }
	public string PartID { get; set; }
	public string NCMaterial { get; set; }
	public string SrcFilename { get; set; }
	public double Tensile { get; set; }
	public double EModulus { get; set; }
	public double Density { get; set; }
	public DateTime CodeTimestamp { get; set; } = DateTime.Now;
	/// <summary>Flat area times thickness times density (kg/dm³ with mm lengths).</summary>
	public double Weight => (mPart.Dwg?.Area ?? 0) * Thickness * Density * 1e-6;
	public Vector2 FlatSize => mPart.Dwg?.Size ?? default;
	public Vector3 ModelSize => mPart.Model?.Bound.Size ?? default;
	/// <summary>Name of the part's NC files without folder and extension.</summary>
	public string CodeFileNameRoot => Path.GetFileNameWithoutExtension(FileName ?? Name ?? "part");
	/// <summary>
	/// The NC file of the part: in the bend (else fold) tech's code folder (else beside the part
	/// file), with the machine's NC extension.
	/// </summary>
	public string CodeFileName
	{
		get
		{
			var dir = mPart.BendTech?.Settings.Outputs.BendCodeDestination ?? mPart.FoldTech?.Settings.Outputs.FoldCodeDestination;
			if (dir.IsBlank()) dir = Path.GetDirectoryName(FileName ?? "") ?? "";
			var ext = mPart.BendTech?.Machine?.NCExtension ?? mPart.FoldTech?.FMachine?.NCExtension;
			return Path.Combine(dir, CodeFileNameRoot + (ext.IsBlank() ? ".nc" : ext));
		}
	}
}

public class Attachment
{
	public string File { get; set; }
	public bool ExportNC { get; set; }
	public byte[] Data { get; set; }
}

public class Drawing2
{
	public List<Entity2> Entities { get; } = new();
	/// <summary>The part this drawing is the flat of, if any.</summary>
	public Part Owner { get; set; }
	public IEnumerable<Pline> Plines => Entities.OfType<E2Pline>().Select(a => a.Pline);
	public IEnumerable<E2Bendline> Bendlines => Entities.OfType<E2Bendline>();
	/// <summary>Forming tools placed on the drawing; none unless given.</summary>
	public List<Forming> FormInfos { get; set; }
	public Bound2 Bound => Entities.Aggregate(Bound2.Empty, (b, e) => b + e.Bound);
	public Vector2 Size => Bound.Size;
	/// <summary>Closed outlines that lie inside no other closed outline.</summary>
	public List<Pline> OuterPlines => PlineBoolean.DoOperation(PlineBoolean.EOp.Or, Plines.Where(a => a.IsClosed));
	/// <summary>The largest outer outline.</summary>
	public Pline OuterPline => OuterPlines.MaxBy(a => a.Area);
	/// <summary>Area of the outer outlines less the closed outlines inside them.</summary>
	public double Area
	{
		get
		{
			var outer = OuterPlines;
			return outer.Sum(a => a.Area) - Plines.Where(a => a.IsClosed && !outer.Contains(a)).Sum(a => a.Area);
		}
	}
	/// <summary>A drawing of one closed rectangle.</summary>
	public static Drawing2 Rectangle(double x, double y, double w, double h, Part owner)
	{
		var d = new Drawing2 { Owner = owner };
		d.Entities.Add(new E2Pline(Pline.Polygon(new Point2(x, y), new Point2(x + w, y), new Point2(x + w, y + h), new Point2(x, y + h))));
		return d;
	}
}

public class Entity2
{
	public Color32 Color { get; set; }
	public string Layer { get; set; }
	public virtual Bound2 Bound => Bound2.Empty;
}

public class E2Pline : Entity2
{
	public E2Pline(Pline pline) { Pline = pline; }
	public Pline Pline { get; }
	public override Bound2 Bound => Pline.Bound;
}

public class E2Bendline : Entity2
{
	public Point2[] Pts { get; set; } = [];
	public double Angle { get; set; }
	public double InteriorAngle { get; set; }
	public bool IsFlatBend { get; set; }
	public double KFactor { get; set; }
	public double PrebendAngle { get; set; }
	public double Radius { get; set; }
	public short SeqNo { get; set; }
	public short BumpCount { get; set; }
	public override Bound2 Bound => new(Pts);
}

public class E2Dimension : Entity2
{
	public Point2[] Pts { get; set; } = [];
	public override Bound2 Bound => new(Pts);
}

public class E2Solid : Entity2
{
	public Point2[] Pts { get; set; } = [];
	public override Bound2 Bound => new(Pts);
}

public class E2Spline : Entity2
{
	public Point2[] Pts { get; set; } = [];
	public override Bound2 Bound => new(Pts);
}

/// <summary>
/// One segment of a polyline from A to B: a line, or an arc when Bulge (tan of a quarter of the
/// swept angle, positive counter-clockwise) is not zero.
/// </summary>
public class Segment
{
	public Segment(Point2 a, Point2 b, double bulge = 0) { A = a; B = b; Bulge = bulge; }
	public Point2 A { get; }
	public Point2 B { get; }
	public double Bulge { get; }
	public bool IsCurved => Bulge != 0;
	public bool IsCCW => Bulge > 0;
	/// <summary>Swept angle in degrees.</summary>
	public double AngularSpan => Math.Abs(4 * Math.Atan(Bulge)) * 180 / Math.PI;
	public double Radius => IsCurved ? A.DistTo(B) / 2 / Math.Sin(Math.Abs(2 * Math.Atan(Bulge))) : 0;
	public double Length => IsCurved ? Radius * AngularSpan * Math.PI / 180 : A.DistTo(B);
	public Point2 Center
	{
		get
		{
			var m = new Point2((A.X + B.X) / 2, (A.Y + B.Y) / 2);
			var d = B - A; var l = d.Length;
			var h = (1 - Bulge * Bulge) / (4 * Bulge) * l;
			return new Point2(m.X - d.Y / l * h, m.Y + d.X / l * h);
		}
	}
	/// <summary>The point at fraction t of the way from A to B.</summary>
	public Point2 GetPointAt(double t)
	{
		if (!IsCurved) return new Point2(A.X + (B.X - A.X) * t, A.Y + (B.Y - A.Y) * t);
		var c = Center; var a0 = Math.Atan2(A.Y - c.Y, A.X - c.X); var sweep = 4 * Math.Atan(Bulge);
		var a = a0 + sweep * t;
		return new Point2(c.X + Radius * Math.Cos(a), c.Y + Radius * Math.Sin(a));
	}
}

public class Pline
{
	public Pline() { }
	public Pline(IEnumerable<Segment> segs, bool closed) { Segs.AddRange(segs); IsClosed = closed; }
	public List<Segment> Segs { get; } = new();
	public bool IsClosed { get; set; }
	public IEnumerable<Point2> Pts => Segs.Select(a => a.A).Concat(Segs.Count > 0 && !IsClosed ? [Segs[^1].B] : []);
	public Bound2 Bound => new(Segs.SelectMany(a => a.IsCurved ? Enumerable.Range(0, 9).Select(i => a.GetPointAt(i / 8.0)) : [a.A, a.B]));
	public double Length => Segs.Sum(a => a.Length);
	/// <summary>
	/// Enclosed area (the shoelace formula over the segment ends, with the circular segment of each
	/// arc added on its bulge's side); 0 when open.
	/// </summary>
	public double Area
	{
		get
		{
			if (!IsClosed) return 0;
			double s = 0;
			foreach (var g in Segs)
			{
				var sweep = 4 * Math.Atan(Math.Abs(g.Bulge));
				s += (g.A.X * g.B.Y - g.B.X * g.A.Y) / 2 + Math.Sign(g.Bulge) * g.Radius * g.Radius / 2 * (sweep - Math.Sin(sweep));
			}
			return Math.Abs(s);
		}
	}
	public int Count => Segs.Count;
	public Pline Clone() => new(Segs, IsClosed);
	/// <summary>Turns the polyline about the origin by the angle (radians), in place.</summary>
	public Pline Rotate(double angle)
	{
		double c = Math.Cos(angle), s = Math.Sin(angle);
		Point2 R(Point2 p) => new(p.X * c - p.Y * s, p.X * s + p.Y * c);
		var segs = Segs.Select(a => new Segment(R(a.A), R(a.B), a.Bulge)).ToList();
		Segs.Clear(); Segs.AddRange(segs);
		return this;
	}
	/// <summary>A closed polyline of lines through the points.</summary>
	public static Pline Polygon(params Point2[] pts) => new(pts.Select((p, i) => new Segment(p, pts[(i + 1) % pts.Length])), true);
}

public partial class Model3
{
	public List<Entity3> Entities { get; } = new();
	Bound3? mBound;
	/// <summary>The bound given, else that of the entities.</summary>
	public Bound3 Bound { get => mBound ?? Entities.Aggregate(Bound3.Empty, (b, e) => b + e.Bound); set => mBound = value; }
	/// <summary>True for a model that is its flat extruded by the thickness.</summary>
	public bool IsExtrudedF => mBound != null;
	/// <summary>The plane the part lies on when bent: the first plane of the model.</summary>
	public E3Plane Baseplane => Entities.OfType<E3Plane>().FirstOrDefault();
	/// <summary>Writes the model's summary for the bend check (.out): its bound and entities.</summary>
	public void GenOutFileForBoost(string file)
	{
		var b = Bound;
		File.WriteAllLines(file, new[] { FormattableString.Invariant($"BOUND {b.Min.X} {b.Min.Y} {b.Min.Z} {b.Max.X} {b.Max.Y} {b.Max.Z}") }
			.Concat(Entities.Select(e => $"{e.GetType().Name} {e.UID}")));
	}
}
