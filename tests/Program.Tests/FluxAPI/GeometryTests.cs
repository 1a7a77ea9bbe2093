/*
 * Checks 3D geometry. It covers matrix transforms and coordinate systems, the lengths and bounds
 * of arcs, lines, polylines and extruded meshes, and folding and unfolding the part that
 * PartTests.WriteFX writes. Points are multiplied by matrices on the right (p * M), so in a
 * product the left matrix is applied first. Near compares points with a tolerance, because
 * rotations leave small rounding errors.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

public class GeometryTests
{
	/// <summary>
	/// Passes when the summed absolute differences of the three coordinates are under 1e-9. The
	/// message shows both points.
	/// </summary>
	static void Near(Point3 expected, Point3 actual)
		=> Assert.True(Math.Abs(expected.X - actual.X) + Math.Abs(expected.Y - actual.Y) + Math.Abs(expected.Z - actual.Z) < 1e-9, $"{expected} != {actual}");

	[Fact]
	public void TransformsMapPointsBetweenCoordSystems()
	{
		var turn = Matrix3.Rotation(Flux.EAxis.Z, Geo.HalfPI);
		Near(new Point3(0, 1, 0), new Point3(1, 0, 0) * turn);
		Assert.Equal((true, false), (turn.IsPureRotation, turn.HasMirror));
		// The translation is applied first: (0,0,0) → (1,2,3), then scaling by 2 gives (2,4,6).
		Near(new Point3(2, 4, 6), new Point3(0, 0, 0) * (Matrix3.Translation(1, 2, 3) * Matrix3.Scaling(2)));

		// The origin is at (5,0,0), the local X axis runs along world Y, and the local Y axis
		// along world −X.
		var cs = new CoordSystem(new Point3(5, 0, 0), Vector3.YAxis, -Vector3.XAxis);
		// Multiplying two Vector3 values gives their cross product: X × Y = Z.
		Near(new Point3(0, 0, 1), new Point3(0, 0, 0) + Vector3.XAxis * Vector3.YAxis);
		var to = Matrix3.Between(CoordSystem.World, cs);
		var moved = new Point3(1, 2, 3) * to;
		// The matrix maps local coordinates into world ones: x = 5 + 2 × (−1) = 3, y = 1 × 1 = 1,
		// z = 3.
		Near(new Point3(3, 1, 3), moved);
		Near(new Point3(1, 2, 3), moved * to.GetInverse());
		Assert.True((to * to.GetInverse()).IsIdentity);

		var vecs = new List<Vector3f> { new(1, 0, 0) };
		// Transform changes the list in place. The float results are rounded before comparing.
		turn.Transform(vecs);
		Assert.Equal((0, 1, 0), (Math.Round(vecs[0].X, 6), Math.Round(vecs[0].Y, 6), Math.Round(vecs[0].Z, 6)));
	}

	[Fact]
	public void CurvesAndMeshesGiveTheirLengthsAndBounds()
	{
		// A point on a circle of radius 10 at z = 5.
		static Point3 At(double deg) => new(10 * Math.Cos(deg * Math.PI / 180), 10 * Math.Sin(deg * Math.PI / 180), 5);
		var arc = new Arc3(At(0), At(30), At(60), At(90));
		Near(new Point3(0, 0, 5), arc.Center);
		Assert.Equal(10, arc.Radius, 9);
		Near(At(90), arc.End);
		// A quarter circle of radius 10 is 5π ≈ 15.708 long.
		Assert.InRange(arc.Length, 15.6, 5 * Math.PI);
		var bound = new E3Curve(arc).Bound;
		Near(new Point3(0, 0, 5), bound.Min);
		// The arc runs from (10,0) to (0,10), so its bound spans 0–10 in both x and y.
		Near(new Point3(10, 10, 5), bound.Max);

		var line = new Line3(new Point3(0, 0, 0), new Point3(3, 4, 0));
		Assert.Equal(5, line.Length, 9);
		Near(new Point3(1.5, 2, 0), line.Evaluate(0.5));
		// 5 + 7 = 12.
		Assert.Equal(12, new Polyline3([new(0, 0, 0), new(3, 4, 0), new(3, 4, 7)]).Length, 9);

		var part = Part.Load(PartTests.WriteFX());
		var plines = part.Dwg.Entities.OfType<E2Pline>().Select(a => a.Pline).ToArray();
		var mesh = Mesh3.MakeExtrusion(plines, 4, true, true, Matrix3.Translation(0, 0, 10));
		Near(new Point3(0, 0, 10), mesh.Bound.Min);
		// Extruded 4 thick and shifted up by 10, so z runs from 10 to 14.
		Near(new Point3(120, 80, 14), mesh.Bound.Max);
		var solid = new E3Mesh(mesh);
		solid.Xform(Matrix3.Translation(0, 0, 1));
		Near(new Point3(120, 80, 15), solid.Bound.Max);
	}

	[Fact]
	public void PolylineLengthRunsThroughItsCorners()
	{
		var polyline = new Polyline3([new(0, 0, 0), new(0, 0, 5), new(12, 0, 5)]);
		Assert.Equal(17, polyline.Length, 9);
		var pts = new List<Point3>();
		// The polyline has only straight segments, so discretizing yields just its three vertices.
		polyline.Discretize(pts, 1, true);
		Assert.Equal(3, pts.Count);
	}

	[Fact]
	public void FoldedModelHasPlaneAndFlexAndUnfoldsToItsFlat()
	{
		var part = Part.Load(PartTests.WriteFX());
		part.FoldTo3D();
		var plane = Assert.Single(part.Model.Entities.OfType<E3Plane>());
		Assert.Equal(2, plane.Contours.Length);
		// The thickness vector is (0,0,2), the part's thickness.
		Near(new Point3(0, 0, 2), new Point3(0, 0, 0) + plane.ThickVector);
		var flex = Assert.IsType<E3Flex>(Assert.Single(plane.Windward));
		Assert.Equal(plane, flex.Leeward);
		Assert.Equal(90, Assert.IsType<AirBendSpine>(flex.Spine).Angle);
		Assert.Equal((2.0, 0.4, 2.0), (flex.Radius, flex.KFactor, flex.Thickness));
		// The bend axis crosses the whole 120 mm width at y = 30.
		Near(new Point3(0, 30, 0), flex.Axis.Item1);
		Near(new Point3(120, 30, 0), flex.Axis.Item2);

		var unfolder = new AltUnfolder(part.Model);
		Assert.Equal(EResult.NoError, unfolder.Process());
		// Unfolding gives one flat plane with the drawing's areas: the 9600 outline and the 25π
		// hole.
		Assert.Equal([9600, Math.Round(25 * Math.PI, 9)], Assert.Single(unfolder.Planes).Select(a => Math.Round(a.Area, 9)));
		Assert.Empty(unfolder.Overlaps);

		part.UnfoldTo2D(false);
		// After unfolding, the bendline is back at y = 30 and the flat is 120 x 80.
		Assert.Equal(30, Assert.Single(part.Dwg.Entities.OfType<E2Bendline>()).Pts[0].Y);
		Assert.Equal((120.0, 80.0), (part.Dwg.Size.X, part.Dwg.Size.Y));
	}
}
