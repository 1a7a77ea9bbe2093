using Flux.API;

namespace Flux.API;

/// <summary>
/// Geometry static API.
/// </summary>
public static class Geo
{
	#region Class data

	/// <summary>
	/// Scenario-dependent coarse zero-close value.
	/// </summary>
	public const double Delta = 0.001;

	/// <summary>
	/// Scenario-dependent smaller zero-close value.
	/// </summary>
	public const double Epsilon = 0.000001;

	/// <summary>
	/// Half-PI (right angle).
	/// </summary>
	public const double HalfPI = Math.PI / 2;

	/// <summary>
	/// PI (half a circle).
	/// </summary>
	public const double PI = Math.PI;

	/// <summary>
	/// Two PI (full circle).
	/// </summary>
	public const double TwoPI = 2 * Math.PI;

	#endregion

	#region Class methods

	/// <summary>
	/// Arc sine function with overloads for large values (e.g. 1.0001, -17).
	/// This function will never return a NaN.
	/// </summary>
	/// <param name="f">Arc sine angle in radians (-1 => 270, 0 => 0, 1 => 90).</param>
	public static double Asin(double f) => Flux.Geo.Asin(f);

	/// <summary>
	/// Calculates conversion of V-sharp (on curve) to V-base for a specific punch.
	/// </summary>
	/// <param name="dieVSharp">V-sharp is measured from the center of the punch's arc to the center of V-die.</param>
	/// <param name="dieA">Angle A is Top angle of die W.</param>
	/// <param name="dieR">R is Bottom radius of die W.</param>
	/// <returns>V-base value.</returns>
	public static double ConvertVSharpToVBase(double dieVSharp, double dieA, double dieR) =>
		Flux.Geo.ConvertVSharpToVBase(dieVSharp, dieA, dieR);

	/// <summary>
	/// Calculates conversion of V-tangent (on straight line) to V-base for a specific punch.
	/// </summary>
	/// <param name="dieVSharp">V-tangent is measured from the tangent point of the arc to line.</param>
	/// <param name="dieA">Angle A is Top angle of die W.</param>
	/// <param name="dieR">R is Bottom radius of die W.</param>
	/// <returns>V-base value.</returns>
	public static double ConvertVTangentToVBase(double dieVSharp, double dieA, double dieR) =>
		Flux.Geo.ConvertVTangentToVBase(dieVSharp, dieA, dieR);

	/// <summary>
	/// Returns bend deduction when using bend allowance formulas.
	/// </summary>
	public static double GetBendDeduction(double rInner, double turnAngle, double thickness, double kFactor) =>
		Flux.Geo.GetBendDeduction(rInner, turnAngle, thickness, kFactor);

	/// <summary>
	/// Calculate the polygon convex hull from any set of points; at least 4 points are needed.
	/// </summary>
	/// <param name="pts">List of any 4+ points in 2D. Clockwise/counter-clock does not matter.</param>
	/// <returns>Enumerration of clock-wise points in convex hull polygon.</returns>
	public static IEnumerable<Point2> GetConvexHull(IList<Point2> pts)
	{
		// Points are converted to core points before the hull is computed, and the result is
		// evaluated lazily.
		var ps = pts.Select(a => a.Q).ToList();
		return Flux.Geo.GetConvexHull(ps).Select(a => new Point2(a));
	}

	/// <summary>
	/// Returns calculated K-factor from inner radius, angle [0..90], thickness, bend deduction.
	/// </summary>
	public static double GetKFactor(double rInner, double turnAngle, double thickness, double deduction, bool isCustom = false) =>
		Flux.Geo.GetKFactor(rInner, turnAngle, thickness, deduction, isCustom);

	#endregion
}
