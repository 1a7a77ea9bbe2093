// Stand-in for the CAM engine (Flux): 3D entities, curves and meshes of a part's model. Geometry
// is kept as given (points, contours, transforms); bounds and lengths are computed from it.
using System.IO;

namespace Flux;

public class Entity3
{
	static int sNextUID;
	public int UID { get; } = Interlocked.Increment(ref sNextUID);
	public Color32 Color { get; set; }
	public bool IsFlipped { get; set; }
	/// <summary>Transform applied to the entity; null is the identity.</summary>
	public Matrix3 Xfm { get; set; }
	public virtual Bound3 Bound => Bound3.Empty;
	public void Xform(Matrix3 xfm) { if (xfm != null) Xfm = Xfm == null ? xfm : Xfm * xfm; }
	protected Bound3 Transformed(IEnumerable<Point3> pts) => new(pts.Select(p => p * Xfm));
}

public class E3Thick : Entity3
{
	public double Thickness { get; set; }
	/// <summary>The neighbour this entity was unfolded from, and those unfolded from it.</summary>
	public E3Thick Leeward { get; set; }
	public List<E3Thick> Windward { get; } = new();
}

public class E3Plane : E3Thick
{
	public List<Pline> Contours { get; } = new();
	public List<Mesh3> Bumps { get; } = new();
	public Vector3 ThickVector => Vector3.ZAxis * Thickness * (Xfm ?? Matrix3.Identity);
	public CoordSystem HandleCS => (Xfm ?? Matrix3.Identity).ToCS();
	public override Bound3 Bound => Transformed(Contours.SelectMany(a => a.Pts).SelectMany(p => new[] { new Point3(p.X, p.Y, 0), new Point3(p.X, p.Y, Thickness) }));
}

public class E3Flex : E3Thick
{
	public string Moniker { get; set; }
	public bool IsMountain { get; set; }
	public bool IsPostBent { get; set; }
	public bool IsPreBent { get; set; }
	public double KFactor { get; set; }
	public double Radius { get; set; }
	public CoordSystem Socket { get; set; } = CoordSystem.World;
	public FlexSpine Spine { get; set; }
	public E2Bendline PairedBendline { get; set; }
	public IEnumerable<Pline> Trims { get; set; } = [];
	/// <summary>Bend axis: the ends of the paired bend line raised to the socket.</summary>
	public void GetAxis(out Point3 start, out Point3 end)
	{
		var pts = PairedBendline?.Pts ?? [];
		start = pts.Length > 0 ? new Point2(pts[0].X, pts[0].Y) * Matrix3.From(Socket) : Socket.Org;
		end = pts.Length > 1 ? new Point2(pts[^1].X, pts[^1].Y) * Matrix3.From(Socket) : Socket.Org;
	}
	/// <summary>The flat point placed in the socket, with the socket's normal.</summary>
	public (Point3, Vector3) Project(Point2 pt) => (pt * Matrix3.From(Socket), Socket.VecZ);
	public override Bound3 Bound => Transformed(Trims.SelectMany(a => a.Pts).Select(p => p * Matrix3.From(Socket)));
}

public class E3Mesh : Entity3
{
	public E3Mesh(Mesh3 mesh) { Mesh = mesh; }
	public Mesh3 Mesh { get; }
	public override Bound3 Bound => Mesh == null ? Bound3.Empty : Transformed(Mesh.Pts);
}

public class E3Curve : Entity3
{
	public E3Curve(Curve3 curve) { Curve = curve; }
	public Curve3 Curve { get; }
	public override Bound3 Bound => Transformed(Curve.Discretize(1));
}

public class FlexSpine
{
	/// <summary>Bend angle in degrees.</summary>
	public double Angle { get; set; }
}

public class AirBendSpine : FlexSpine
{
}

/// <summary>A curve evaluated over its domain; Evaluate is the one member a curve must give.</summary>
public abstract class Curve3
{
	public TDomain Domain { get; set; } = new(0, 1);
	public Point3 Start => Evaluate(Domain.Min);
	public Point3 End => Evaluate(Domain.Max);
	public abstract Point3 Evaluate(double t);
	public Vector3 EvalTangent(double t)
	{
		var h = (Domain.Max - Domain.Min) * 1e-6;
		return (Evaluate(Math.Min(t + h, Domain.Max)) - Evaluate(Math.Max(t - h, Domain.Min))).Normalized();
	}
	public Curve3 Flipped() => new Polyline3(Discretize(0.01).AsEnumerable().Reverse());
	/// <summary>Points along the curve no further apart than the chord error allows; a polyline's own points.</summary>
	public List<Point3> Discretize(double error)
	{
		var pts = new List<Point3>();
		Discretize(pts, error, true);
		return pts;
	}
	public void Discretize(List<Point3> pts, double tolerance, bool addLast)
	{
		if (this is Polyline3 pl) { pts.AddRange(pl.Pts.SkipLast(addLast ? 0 : 1)); return; }
		int n = Math.Clamp(ApproxLength / Math.Max(tolerance, 1e-6), 1, 1000) is var f ? (int)Math.Ceiling(f) : 1;
		if (this is Line3) n = 1;
		for (int i = 0; i < n + (addLast ? 1 : 0); i++)
			pts.Add(Evaluate(Domain.Lerp((double)i / n)));
	}
	double ApproxLength => Enumerable.Range(0, 16).Sum(i => Evaluate(Domain.Lerp(i / 16.0)).DistTo(Evaluate(Domain.Lerp((i + 1) / 16.0))));
}

public class Line3 : Curve3
{
	readonly Point3 mA, mB;
	public Line3(Point3 start, Point3 end) { mA = start; mB = end; }
	public override Point3 Evaluate(double t) { var f = (t - Domain.Min) / (Domain.Max - Domain.Min); return mA + (mB - mA) * f; }
}

public class Polyline3 : Curve3
{
	public Polyline3(IEnumerable<Point3> pts) { Pts = pts.ToList(); Domain = new(0, Math.Max(Pts.Count - 1, 1)); }
	public List<Point3> Pts { get; }
	public override Point3 Evaluate(double t)
	{
		if (Pts.Count == 0) return default;
		int i = Math.Clamp((int)Math.Floor(t), 0, Math.Max(Pts.Count - 2, 0));
		if (Pts.Count == 1) return Pts[0];
		return Pts[i] + (Pts[i + 1] - Pts[i]) * (t - i);
	}
}

/// <summary>A circular arc through four points; its plane and centre come from start, mid and end.</summary>
public class Arc3 : Curve3
{
	readonly double mSweep;
	public Arc3(Point3 start, Point3 mid, Point3 threeQ, Point3 end)
	{
		var a = mid - start; var b = end - start; var n = a * b;
		var c = start + ((n * a) * b.Dot(b) + (b * n) * a.Dot(a)) / (2 * n.Dot(n));
		Center = c; Radius = c.DistTo(start);
		var x = (start - c).Normalized(); var y = (n * x).Normalized();
		Xfm = Matrix3.From(new CoordSystem(c, x, y));
		var e = end - c; mSweep = Math.Atan2(e.Dot(y), e.Dot(x));
		if (mSweep <= 0) mSweep += 2 * Math.PI;
	}
	public Point3 Center { get; }
	public double Radius { get; }
	/// <summary>Takes the arc's own plane (start on its X axis) to the world.</summary>
	public Matrix3 Xfm { get; }
	public override Point3 Evaluate(double t)
	{
		var f = (t - Domain.Min) / (Domain.Max - Domain.Min) * mSweep;
		return new Point3(Radius * Math.Cos(f), Radius * Math.Sin(f), 0) * Xfm;
	}
}

/// <summary>A mesh kept as its vertices.</summary>
public class Mesh3
{
	public List<Point3> Pts { get; } = new();
	public Bound3 Bound => new(Pts);

	/// <summary>The outlines raised by height; caps add nothing to the vertices.</summary>
	public static Mesh3 MakeExtrusion(Pline[] plines, double height, bool bottomCap, bool topCap, Matrix3 xform, double tessError)
	{
		var m = new Mesh3();
		foreach (var p in plines.Where(a => a != null).SelectMany(a => a.Pts))
		{
			m.Pts.Add(new Point3(p.X, p.Y, 0) * xform);
			m.Pts.Add(new Point3(p.X, p.Y, height) * xform);
		}
		return m;
	}

	/// <summary>
	/// Reads the named meshes of a meshes file. In this stand-in the file is JSON: each name maps
	/// to a list of [x, y, z] vertices, with z given per unit thickness.
	/// </summary>
	public static Dictionary<string, Mesh3> LoadNamed(string file, double thickness)
	{
		var data = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, double[][]>>(File.ReadAllText(file)) ?? new();
		return data.ToDictionary(a => a.Key, a =>
		{
			var m = new Mesh3();
			m.Pts.AddRange(a.Value.Select(v => new Point3(v[0], v[1], v[2] * thickness)));
			return m;
		});
	}
}
