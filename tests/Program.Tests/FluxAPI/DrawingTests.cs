/*
 * Tests 2D drawing work on the part that PartTests.WriteFX writes, whose assertions show a 120 x
 * 80 outline and a radius-5 hole. It writes DXF through DwgBuilder and DXFWriter and reads the
 * entity kinds back from the file's group-code pairs. It then measures plines and checks
 * collisions, unlooping, margins, convex hulls, K-factors and QR figure bounds.
 */
using System.Globalization;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

public class DrawingTests
{
	/// <summary>The entity kinds of a DXF file's entities section, in order.</summary>
	static string[] EntityKinds(string file)
	{
		// DXF alternates group-code and value lines. Chunk(2) pairs them, the search skips to the
		// ENTITIES name, and Skip(1) drops that pair itself.
		var pairs = File.ReadAllLines(file).Chunk(2).SkipWhile(a => a[1] != "ENTITIES").Skip(1);
		// A group code of 0 starts each entity, and ENDSEC ends the section.
		return pairs.Where(a => a[0] == "0").Select(a => a[1]).TakeWhile(a => a != "ENDSEC").ToArray();
	}

	[Fact]
	public void DrawingIsBuiltAndSavedAsDXF()
	{
		var part = Part.Load(PartTests.WriteFX());
		var outline = part.Dwg.Entities.OfType<E2Pline>().Select(a => a.Pline).MaxBy(a => a.Area);
		var built = Path.ChangeExtension(part.Info.FileName, ".built.dxf");
		new DwgBuilder().Add(outline).Add(new Point2(60, 40)).AddText(new Point2(60, 10), "Bracket", 5, new Color32(0, 0, 0)).Save(built);
		// The point added with Add is written as an LWPOLYLINE, like the outline.
		Assert.Equal(["LWPOLYLINE", "LWPOLYLINE", "TEXT"], EntityKinds(built));
		Assert.Contains("Bracket", File.ReadAllLines(built));

		var flat = Path.ChangeExtension(part.Info.FileName, ".dxf");
		DXFWriter.Save(part.Dwg, flat, EUnit.Inch, new() { ["Part"] = part.Info.Name });
		Assert.Equal(["LWPOLYLINE", "LWPOLYLINE", "LINE"], EntityKinds(flat));
		var pairs = File.ReadAllLines(flat).Chunk(2).ToList();
		Assert.Contains(pairs, a => a[1] == "Part=Bracket");
		// Group code 10 holds X values. The largest is the 120 mm width written in inches, 120 /
		// 25.4.
		Assert.Equal(120 / 25.4, pairs.Where(a => a[0] == "10").Max(a => double.Parse(a[1], CultureInfo.InvariantCulture)), 9);
	}

	[Fact]
	public void PlinesAreMeasuredMetAndUnlooped()
	{
		var part = Part.Load(PartTests.WriteFX());
		var plines = part.Dwg.Entities.OfType<E2Pline>().Select(a => a.Pline).ToList();
		// 9600 = 120 × 80 for the outline, and 25π is the radius-5 hole.
		Assert.Equal([9600, Math.Round(25 * Math.PI, 9)], plines.Select(a => Math.Round(a.Area, 9)));
		// Perimeter 2 × (120 + 80) = 400, plus the hole's 10π.
		Assert.Equal(400 + 10 * Math.PI, plines.Sum(a => a.Length), 9);
		Assert.Equal([0, 1], PlineIntersecter.GetCollisions([[plines[0]], [plines[1]]]));
		// With containmentUpto 2, only index 0 is reported.
		Assert.Equal([0], PlineIntersecter.GetCollisions([[plines[0]], [plines[1]]], containmentUpto: 2));
		var unlooped = PlineUnlooper.Unloop(plines[0]);
		Assert.Equal((true, 9600.0, 400.0), (unlooped.IsClosed, unlooped.Area, unlooped.Length));

		// The values are read as left, bottom, right, top and then doubled.
		var margin = new Margin2("1,2,3,4") * 2;
		Assert.Equal((2f, 4f, 6f, 8f, false), (margin.Left, margin.Bottom, margin.Right, margin.Top, margin.IsZero));
		// (2, 1) lies inside the other four points, so the hull has four corners.
		var hull = Geo.GetConvexHull([new(0, 0), new(4, 0), new(2, 1), new(4, 3), new(0, 3)]).ToList();
		Assert.Equal(4, hull.Count);
		Assert.DoesNotContain(hull, a => a.X == 2);
		// GetKFactor inverts GetBendDeduction, so the round trip gives back 0.38.
		Assert.Equal(0.38, Geo.GetKFactor(2, 90, 1.5, Geo.GetBendDeduction(2, 90, 1.5, 0.38)), 9);
		// Math.Asin returns NaN above 1, but Geo.Asin gives π/2 here.
		Assert.Equal(Geo.HalfPI, Geo.Asin(1.0001));
	}

	[Fact]
	public void SquareInTheNotchOfAnLPlateDoesNotCollide()
	{
		var plate = new Pline(Flux.Pline.Polygon(new(0, 0), new(100, 0), new(100, 40), new(40, 40), new(40, 100), new(0, 100)));
		var square = new Pline(Flux.Pline.Polygon(new(60, 60), new(90, 60), new(90, 90), new(60, 90)));
		// The square (60–90 in x and y) sits in the notch, right of the upright arm (x < 40) and
		// above the base (y < 40).
		Assert.Empty(PlineIntersecter.GetCollisions([[plate], [square]]));
		// Moved onto the plate's upright arm, it crosses the plate.
		var onArm = new Pline(Flux.Pline.Polygon(new(20, 60), new(50, 60), new(50, 90), new(20, 90)));
		// Spanning x 20–50, this square crosses the arm's edge at x = 40.
		Assert.Equal([0, 1], PlineIntersecter.GetCollisions([[plate], [onArm]]));
	}

	[Fact]
	public void QRCodeFigureSpansItsModulesAndPadding()
	{
		var small = QRCode.GetFigure("Bracket", QRCode.ECC.M);
		Assert.Equal((0.0, 0.0, 29.0, 29.0), (small.Bound.Left, small.Bound.Bottom, small.Bound.Width, small.Bound.Height));
		var large = QRCode.GetFigure("Bracket", QRCode.ECC.H, version: 5, padding: 1);
		// Version 5 is 37 modules across, plus one module of padding on each side: 39.
		Assert.Equal((39.0, 39.0), (large.Bound.Width, large.Bound.Height));
	}
}
