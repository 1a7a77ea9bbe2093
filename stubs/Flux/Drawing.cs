// Stand-in for the CAM engine (Flux): drawing tools (builder, DXF writer, geometry helpers, QR
// codes, figures, unfolding checks). Plain geometry done from the input.
using System.Globalization;
using System.IO;
using System.IO.Compression;
using Flux.API;

namespace Flux;

public enum ETextAlign { BaseLeft, BaseCenter, BaseRight, MidLeft, MidCenter, MidRight, TopLeft, TopCenter, TopRight }

/// <summary>A text placed in a drawing.</summary>
public class E2Text : Entity2
{
	public Point2 Pt { get; set; }
	public string Text { get; set; }
	public double Size { get; set; }
	public ETextAlign Align { get; set; }
	public double Angle { get; set; }
	public override Bound2 Bound => new Bound2([Pt]);
}

/// <summary>Builds a drawing entity by entity; each Add returns the builder.</summary>
public class DwgBuilder
{
	public Drawing2 Dwg { get; } = new();
	public DwgBuilder Add(Pline pline) { if (pline != null) Dwg.Entities.Add(new E2Pline(pline)); return this; }
	public DwgBuilder Add(Point2 pt) { Dwg.Entities.Add(new E2Pline(new Pline([new Segment(pt, pt)], false))); return this; }
	public DwgBuilder AddText(Point2 pt, string text, double size, Color32 color, ETextAlign align, double angle)
	{
		Dwg.Entities.Add(new E2Text { Pt = pt, Text = text, Size = size, Color = color, Align = align, Angle = angle });
		return this;
	}
	/// <summary>Writes the drawing as DXF; there is no editor to open it in.</summary>
	public void Save(string file, bool openForEditing) => DXFWriter.Save(Dwg, file, EUnit.MM, null);
}

/// <summary>Writes a drawing as a plain DXF entities section (lines, arcs as bulged polylines, texts, bend lines as lines).</summary>
public static class DXFWriter
{
	public static void Save(Drawing2 dwg, string file, EUnit unit, Dictionary<string, object> keys)
	{
		var f = unit == EUnit.Inch ? 1 / 25.4 : 1;
		string N(double d) => (d * f).ToString(CultureInfo.InvariantCulture);
		using var w = new StreamWriter(file);
		void G(int code, object value) { w.WriteLine(code); w.WriteLine(value); }
		G(999, "Flux");
		foreach (var (k, v) in keys ?? new()) G(999, $"{k}={v}");
		G(0, "SECTION"); G(2, "HEADER"); G(9, "$INSUNITS"); G(70, unit == EUnit.Inch ? 1 : 4); G(0, "ENDSEC");
		G(0, "SECTION"); G(2, "ENTITIES");
		foreach (var e in dwg.Entities)
		{
			if (e is E2Pline ep)
			{
				var p = ep.Pline;
				G(0, "LWPOLYLINE"); G(8, e.Layer ?? "0"); G(90, p.Segs.Count + (p.IsClosed ? 0 : 1)); G(70, p.IsClosed ? 1 : 0);
				foreach (var s in p.Segs) { G(10, N(s.A.X)); G(20, N(s.A.Y)); if (s.IsCurved) G(42, s.Bulge.ToString(CultureInfo.InvariantCulture)); }
				if (!p.IsClosed && p.Segs.Count > 0) { G(10, N(p.Segs[^1].B.X)); G(20, N(p.Segs[^1].B.Y)); }
			}
			else if (e is E2Text t)
			{
				G(0, "TEXT"); G(8, e.Layer ?? "0"); G(10, N(t.Pt.X)); G(20, N(t.Pt.Y)); G(40, N(t.Size)); G(1, t.Text); G(50, t.Angle.ToString(CultureInfo.InvariantCulture));
			}
			else if (e is E2Bendline bl && bl.Pts.Length > 1)
			{
				G(0, "LINE"); G(8, e.Layer ?? "0"); G(10, N(bl.Pts[0].X)); G(20, N(bl.Pts[0].Y)); G(11, N(bl.Pts[^1].X)); G(21, N(bl.Pts[^1].Y));
			}
		}
		G(0, "ENDSEC"); G(0, "EOF");
	}
}

public static class Geo
{
	/// <summary>Arc sine that clamps its input, so it never gives NaN.</summary>
	public static double Asin(double f) => Math.Asin(Math.Clamp(f, -1, 1));

	/// <summary>Bend deduction: twice the outside setback less the bend allowance (angle in degrees).</summary>
	public static double GetBendDeduction(double rInner, double turnAngle, double thickness, double kFactor)
	{
		var a = turnAngle * Math.PI / 180;
		return 2 * (rInner + thickness) * Math.Tan(a / 2) - a * (rInner + kFactor * thickness);
	}

	/// <summary>The K-factor that gives the deduction: GetBendDeduction solved for k.</summary>
	public static double GetKFactor(double rInner, double turnAngle, double thickness, double deduction, bool isCustom)
	{
		var a = turnAngle * Math.PI / 180;
		if (a == 0 || thickness == 0) return 0;
		return ((2 * (rInner + thickness) * Math.Tan(a / 2) - deduction) / a - rInner) / thickness;
	}

	/// <summary>V-base from V-sharp: the shoulder radius takes its setback off each side.</summary>
	public static double ConvertVSharpToVBase(double dieVSharp, double dieA, double dieR)
		=> dieVSharp - 2 * dieR * Math.Tan((180 - dieA) / 4 * Math.PI / 180);

	/// <summary>V-base from V-tangent: the tangent points lie inside the base by the arc's rise.</summary>
	public static double ConvertVTangentToVBase(double dieVTangent, double dieA, double dieR)
		=> dieVTangent + 2 * dieR * Math.Sin((180 - dieA) / 2 * Math.PI / 180);

	/// <summary>Convex hull (monotone chain), clockwise.</summary>
	public static IEnumerable<Point2> GetConvexHull(List<Point2> pts)
	{
		var p = pts.Distinct().OrderBy(a => a.X).ThenBy(a => a.Y).ToList();
		if (p.Count < 3) return p;
		double Cross(Point2 o, Point2 a, Point2 b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
		var h = new List<Point2>();
		foreach (var pass in new[] { p, Enumerable.Reverse(p).ToList() })
		{
			int start = h.Count;
			foreach (var q in pass)
			{
				while (h.Count >= start + 2 && Cross(h[^2], h[^1], q) >= 0) h.RemoveAt(h.Count - 1);
				h.Add(q);
			}
			h.RemoveAt(h.Count - 1);
		}
		return h;
	}
}

/// <summary>Boolean operations on closed outlines.</summary>
public static class PlineBoolean
{
	public enum EOp { Or, And, Minus }
	/// <summary>
	/// Or: the outlines not lying inside another (their union where they are nested). And/Minus
	/// are not done here and give the outlines unchanged.
	/// </summary>
	public static List<Pline> DoOperation(EOp op, IEnumerable<Pline> plines)
	{
		var list = plines.Where(a => a != null).ToList();
		if (op != EOp.Or) return list;
		static bool Inside(Bound2 a, Bound2 b) => a.Left >= b.Left && a.Right <= b.Right && a.Bottom >= b.Bottom && a.Top <= b.Top;
		return list.Where(a => !list.Any(b => b != a && b.Area > a.Area && Inside(a.Bound, b.Bound))).ToList();
	}
}

public class PlineIntersecter
{
	/// <summary>
	/// Indexes of the groups whose outlines overlap an outline of another group (their edges cross,
	/// or one lies inside the other). Groups up to containmentUpto may lie wholly inside another
	/// without counting.
	/// </summary>
	public static IEnumerable<int> GetCollisions(List<List<Pline>> groups, int containmentUpto)
	{
		var pts = groups.Select(g => g.Select(Points).ToList()).ToList();
		for (int i = 0; i < groups.Count; i++)
			for (int j = 0; j < groups.Count; j++)
				if (i != j && pts[i].Any(a => pts[j].Any(b => Crosses(a, b) || Inside(a, b) || Inside(b, a)))
					&& !(i < containmentUpto && pts[i].All(a => pts[j].Any(b => !Crosses(a, b) && Inside(a, b)))))
				{
					yield return i;
					break;
				}
	}
	/// <summary>The outline's corners in order (an arc as eight chords); a closed one ends where it starts.</summary>
	static List<Point2> Points(Pline p)
		=> [.. p.Segs.SelectMany(a => a.IsCurved ? Enumerable.Range(0, 8).Select(i => a.GetPointAt(i / 8.0)) : [a.A]), .. p.Segs.Select(a => a.B).TakeLast(1)];
	/// <summary>True when an edge of a crosses an edge of b.</summary>
	static bool Crosses(List<Point2> a, List<Point2> b)
	{
		static int Side(Point2 o, Point2 p, Point2 q) => Math.Sign((p.X - o.X) * (q.Y - o.Y) - (p.Y - o.Y) * (q.X - o.X));
		for (int i = 1; i < a.Count; i++)
			for (int j = 1; j < b.Count; j++)
				if (Side(a[i - 1], a[i], b[j - 1]) * Side(a[i - 1], a[i], b[j]) < 0 && Side(b[j - 1], b[j], a[i - 1]) * Side(b[j - 1], b[j], a[i]) < 0)
					return true;
		return false;
	}
	/// <summary>True when the first point of a lies inside b, a closed outline (even-odd rule).</summary>
	static bool Inside(List<Point2> a, List<Point2> b)
		=> a.Count > 0 && b.Count > 2 && b[0] == b[^1] && b.Zip(b.Skip(1)).Count(e => (e.First.Y > a[0].Y) != (e.Second.Y > a[0].Y)
			&& a[0].X < e.First.X + (a[0].Y - e.First.Y) * (e.Second.X - e.First.X) / (e.Second.Y - e.First.Y)) % 2 == 1;
}

public class PlineUnlooper
{
	/// <summary>The polyline without its zero-length segments.</summary>
	public static Pline Unloop(Pline p) => p == null ? null : new Pline(p.Segs.Where(a => a.A.DistTo(a.B) > 1e-9), p.IsClosed);
}

public class AltUnfolder
{
	readonly Model3 mModel;
	public AltUnfolder(Model3 model, double tolerance, double discretize, bool recenter)
	{
		mModel = model; Tolerance = tolerance; Discretize = discretize; Recenter = recenter;
	}
	public double Tolerance { get; }
	public double Discretize { get; }
	public bool Recenter { get; }
	/// <summary>The contours of each plane of the model, as unfolded.</summary>
	public List<List<Pline>> Planes { get; } = new();
	public List<Overlap> Overlaps { get; } = new();

	/// <summary>Collects the planes' contours and the pairs of planes whose flats overlap.</summary>
	public Flux.API.EResult Process()
	{
		if (mModel == null) return Flux.API.EResult.NullArgument;
		var planes = mModel.Entities.OfType<E3Plane>().ToList();
		Planes.Clear(); Overlaps.Clear();
		Planes.AddRange(planes.Select(a => a.Contours.ToList()));
		var bounds = Planes.Select(a => a.Aggregate(Bound2.Empty, (b, p) => b + p.Bound)).ToList();
		for (int i = 0; i < bounds.Count; i++)
			for (int j = i + 1; j < bounds.Count; j++)
				if (bounds[i].Overlaps(bounds[j]))
					Overlaps.Add(new Overlap { Plane1 = i, Plane2 = j });
		return Flux.API.EResult.NoError;
	}

	public class Overlap
	{
		public double Angle { get; set; }
		public int Plane1 { get; set; }
		public int Plane2 { get; set; }
		public int Contour1 { get; set; }
		public int Contour2 { get; set; }
		public int Edge1 { get; set; }
		public int Edge2 { get; set; }
		public E3Flex Flex { get; set; }
	}
}

public class QRCode
{
	public enum ECC { L, M, Q, H }

	/// <summary>
	/// The dark modules of the QR code of the text as unit squares (row 0 at the top), with
	/// padding modules of quiet zone around. The encoding is QRCoder's; the mask is its choice.
	/// </summary>
	public static Figure GetFigure(string text, ECC ecc, int version, int mask, int padding)
	{
		using var gen = new QRCoder.QRCodeGenerator();
		var data = gen.CreateQrCode(text, (QRCoder.QRCodeGenerator.ECCLevel)ecc, requestedVersion: version);
		var rows = data.ModuleMatrix;
		const int quiet = 4;
		var dwg = new Drawing2();
		int n = rows.Count - 2 * quiet;
		for (int r = 0; r < n; r++)
			for (int c = 0; c < n; c++)
				if (rows[r + quiet][c + quiet])
				{
					double x = c + padding, y = n - 1 - r + padding;
					dwg.Entities.Add(new E2Pline(Pline.Polygon(new(x, y), new(x + 1, y), new(x + 1, y + 1), new(x, y + 1))));
				}
		return new Figure(dwg, new Bound2(0, 0, n + 2 * padding, n + 2 * padding));
	}
}

/// <summary>A drawing made for display, with the bitmap the renderer made of it.</summary>
public class Figure
{
	public Figure(Drawing2 dwg, Bound2 bound) { Dwg = dwg; Bound = bound; }
	public Figure(FigBitmap bitmap) { Bitmap = bitmap; Dwg = new(); Bound = new(0, 0, bitmap.Width, bitmap.Height); }
	public Drawing2 Dwg { get; }
	public Bound2 Bound { get; }
	/// <summary>No renderer here: a blank bitmap of the figure's size.</summary>
	public FigBitmap Bitmap { get => mBitmap ??= new FigBitmap(Math.Max(1, (int)Bound.Width), Math.Max(1, (int)Bound.Height)); init => mBitmap = value; }
	FigBitmap mBitmap;
	public void Save(string file) => File.WriteAllBytes(file, Bitmap.ToPNG());
}

/// <summary>An RGBA bitmap; the stand-in's renderer leaves it blank (transparent).</summary>
public class FigBitmap
{
	public FigBitmap(int width, int height) { Width = width; Height = height; Pixels = new byte[width * height * 4]; }
	public int Width { get; }
	public int Height { get; }
	public byte[] Pixels { get; }

	public byte[] ToPNG()
	{
		var ms = new MemoryStream();
		ms.Write([137, 80, 78, 71, 13, 10, 26, 10]);
		void Chunk(string type, byte[] data)
		{
			var t = System.Text.Encoding.ASCII.GetBytes(type);
			ms.Write(BE(data.Length)); ms.Write(t); ms.Write(data);
			ms.Write(BE((int)Crc(t.Concat(data))));
		}
		Chunk("IHDR", [.. BE(Width), .. BE(Height), 8, 6, 0, 0, 0]);
		var raw = new MemoryStream();
		using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			for (int y = 0; y < Height; y++) { z.WriteByte(0); z.Write(Pixels, y * Width * 4, Width * 4); }
		Chunk("IDAT", raw.ToArray());
		Chunk("IEND", []);
		return ms.ToArray();
	}
	static byte[] BE(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
	static uint Crc(IEnumerable<byte> data)
	{
		uint c = 0xFFFFFFFF;
		foreach (var b in data) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
		return c ^ 0xFFFFFFFF;
	}
}
