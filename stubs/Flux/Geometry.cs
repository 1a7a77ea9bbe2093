// Stand-in for the CAM engine (Flux): plain 2D/3D value types and transforms. Only the members the
// API calls; the maths is the ordinary one (affine transforms as 4x3 matrices).
using System.Globalization;

namespace Flux;

public struct Point2
{
	public double X, Y;
	public Point2(double x, double y) { X = x; Y = y; }
	public double DistTo(Point2 b) => Math.Sqrt((X - b.X) * (X - b.X) + (Y - b.Y) * (Y - b.Y));
	/// <summary>Direction from this point to b, in radians.</summary>
	public double AngleTo(Point2 b) => Math.Atan2(b.Y - Y, b.X - X);
	public static bool operator ==(Point2 a, Point2 b) => a.X == b.X && a.Y == b.Y;
	public static bool operator !=(Point2 a, Point2 b) => !(a == b);
	public override bool Equals(object o) => o is Point2 p && p == this;
	public override int GetHashCode() => HashCode.Combine(X, Y);
	public static Point2 operator +(Point2 a, Vector2 v) => new(a.X + v.X, a.Y + v.Y);
	public static Vector2 operator -(Point2 a, Point2 b) => new(a.X - b.X, a.Y - b.Y);
	public static Point3 operator *(Point2 p, Matrix3 m) => new Point3(p.X, p.Y, 0) * m;
	public static Point2 operator *(Point2 p, Matrix2 m) => m == null ? p : new(m.A * p.X + m.C * p.Y + m.E, m.B * p.X + m.D * p.Y + m.F);
	public override string ToString() => FormattableString.Invariant($"{X},{Y}");
}

public struct Point3
{
	public double X, Y, Z;
	public Point3(double x, double y, double z) { X = x; Y = y; Z = z; }
	public double DistTo(Point3 b) => (this - b).Length;
	public static Point3 operator +(Point3 a, Vector3 v) => new(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
	public static Point3 operator -(Point3 a, Vector3 v) => new(a.X - v.X, a.Y - v.Y, a.Z - v.Z);
	public static Vector3 operator -(Point3 a, Point3 b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
	public static Point3 operator *(Point3 p, Matrix3 m) => m == null ? p : m.Apply(p, true);
	public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
}

public struct Point3f
{
	public float X, Y, Z;
	public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
	public static Point3f operator *(Point3f p, Matrix3 m) { var r = new Point3(p.X, p.Y, p.Z) * m; return new((float)r.X, (float)r.Y, (float)r.Z); }
	public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
}

public struct Vector2
{
	public double X, Y;
	public Vector2(double x, double y) { X = x; Y = y; }
	public double Length => Math.Sqrt(X * X + Y * Y);
	public static Vector3 operator *(Vector2 v, Matrix3 m) => new Vector3(v.X, v.Y, 0) * m;
	public override string ToString() => FormattableString.Invariant($"{X},{Y}");
}

public struct Vector3
{
	public double X, Y, Z;
	public Vector3(double x, double y, double z) { X = x; Y = y; Z = z; }
	public Vector3(string value) { var p = Parse(value); X = p[0]; Y = p[1]; Z = p[2]; }
	public static Vector3 XAxis => new(1, 0, 0);
	public static Vector3 YAxis => new(0, 1, 0);
	public static Vector3 ZAxis => new(0, 0, 1);
	public static Vector3 Zero => default;
	public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
	public Vector3 Normalized() { var l = Length; return l == 0 ? this : this / l; }
	public double Dot(Vector3 b) => X * b.X + Y * b.Y + Z * b.Z;
	/// <summary>True when the two vectors point to opposite sides.</summary>
	public bool Opposing(Vector3 b) => Dot(b) < 0;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
	public static Vector3 operator -(Vector3 a) => new(-a.X, -a.Y, -a.Z);
	public static Vector3 operator *(Vector3 a, double f) => new(a.X * f, a.Y * f, a.Z * f);
	public static Vector3 operator /(Vector3 a, double f) => new(a.X / f, a.Y / f, a.Z / f);
	/// <summary>Cross product.</summary>
	public static Vector3 operator *(Vector3 a, Vector3 b) => new(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
	public static Vector3 operator *(Vector3 v, Matrix3 m) => m == null ? v : m.Apply(new Point3(v.X, v.Y, v.Z), false) - default(Point3);
	public static Vector3 operator *(Vector3 v, Matrix2 m) => m == null ? v : new(m.A * v.X + m.C * v.Y, m.B * v.X + m.D * v.Y, v.Z);
	public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");

	internal static double[] Parse(string value)
	{
		var r = new double[3];
		var parts = (value ?? "").Split(',', ' ', ';').Where(a => a.Length > 0).ToArray();
		for (int i = 0; i < 3 && i < parts.Length; i++)
			r[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
		return r;
	}
}

public struct Vector3f
{
	public float X, Y, Z;
	public Vector3f(float x, float y, float z) { X = x; Y = y; Z = z; }
	public static Vector3f operator *(Vector3f v, Matrix3 m) { var r = new Vector3(v.X, v.Y, v.Z) * m; return new((float)r.X, (float)r.Y, (float)r.Z); }
	public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
}

public struct Vector3h
{
	public float X, Y, Z;
	public Vector3h(float x, float y, float z) { X = x; Y = y; Z = z; }
}

/// <summary>Axis-aligned 2D box; an empty bound has Left greater than Right.</summary>
public struct Bound2
{
	public double Left, Bottom, Right, Top;
	public Bound2(double left, double bottom, double right, double top) { Left = left; Bottom = bottom; Right = right; Top = top; }
	public Bound2(IEnumerable<Point2> pts)
	{
		this = Empty;
		foreach (var p in pts) this += p;
	}
	public static Bound2 Empty => new(double.MaxValue, double.MaxValue, double.MinValue, double.MinValue);
	public bool IsEmpty => Left > Right || Bottom > Top;
	public double XMin => Left;
	public double YMin => Bottom;
	public DRange XSpan => new(Left, Right);
	public DRange YSpan => new(Bottom, Top);
	public double Width => IsEmpty ? 0 : Right - Left;
	public double Height => IsEmpty ? 0 : Top - Bottom;
	public Vector2 Size => new(Width, Height);
	public Point2 Center => new((Left + Right) / 2, (Bottom + Top) / 2);
	public bool Overlaps(Bound2 b) => !IsEmpty && !b.IsEmpty && b.Left <= Right && b.Right >= Left && b.Bottom <= Top && b.Top >= Bottom;
	public static Bound2 operator +(Bound2 b, Point2 p) => new(Math.Min(b.Left, p.X), Math.Min(b.Bottom, p.Y), Math.Max(b.Right, p.X), Math.Max(b.Top, p.Y));
	public static Bound2 operator +(Bound2 a, Bound2 b) => b.IsEmpty ? a : a + new Point2(b.Left, b.Bottom) + new Point2(b.Right, b.Top);
	public static Bound2 operator *(Bound2 b, Matrix2 m) => b.IsEmpty || m == null ? b : new Bound2(new[] { new Point2(b.Left, b.Bottom) * m, new Point2(b.Right, b.Bottom) * m, new Point2(b.Right, b.Top) * m, new Point2(b.Left, b.Top) * m });
	public override string ToString() => FormattableString.Invariant($"{Left},{Bottom},{Right},{Top}");
}

/// <summary>Axis-aligned 3D box; an empty bound has Min greater than Max.</summary>
public struct Bound3
{
	public Point3 Min, Max;
	public Bound3(Point3 min, Point3 max) { Min = min; Max = max; }
	public Bound3(IEnumerable<Point3> pts)
	{
		this = Empty;
		foreach (var p in pts) this += p;
	}
	public static Bound3 Empty => new(new(double.MaxValue, double.MaxValue, double.MaxValue), new(double.MinValue, double.MinValue, double.MinValue));
	public bool IsEmpty => Min.X > Max.X;
	public Vector3 Size => IsEmpty ? default : Max - Min;
	public Point3 Center => Min + Size / 2;
	public static Bound3 operator +(Bound3 b, Point3 p) => new(new(Math.Min(b.Min.X, p.X), Math.Min(b.Min.Y, p.Y), Math.Min(b.Min.Z, p.Z)), new(Math.Max(b.Max.X, p.X), Math.Max(b.Max.Y, p.Y), Math.Max(b.Max.Z, p.Z)));
	public static Bound3 operator +(Bound3 a, Bound3 b) => b.IsEmpty ? a : a + b.Min + b.Max;
	public override string ToString() => $"{Min} - {Max}";
}

public struct DRange
{
	public double Min, Max;
	public DRange(double min, double max) { Min = min; Max = max; }
	public double Length => Max - Min;
	public override string ToString() => FormattableString.Invariant($"{Min}..{Max}");
}

/// <summary>Parameter domain of a curve.</summary>
public struct TDomain
{
	public double Min, Max;
	public TDomain(double min, double max) { Min = min; Max = max; }
	public double Lerp(double f) => Min + (Max - Min) * f;
	public override string ToString() => FormattableString.Invariant($"{Min}..{Max}");
}

public struct Color32
{
	public byte R, G, B, A;
	public Color32(byte r, byte g, byte b, byte a = 255) { R = r; G = g; B = b; A = a; }
	public uint Value => (uint)(A << 24 | R << 16 | G << 8 | B);
	public static Color32 Nil => default;
	public static Color32 Transparent => new(255, 255, 255, 0);
	public static Color32 White => new(255, 255, 255);
	public static Color32 Yellow => new(255, 255, 0);
	public override string ToString() => $"#{Value:X8}";
}

public struct Margin2
{
	public float Left, Bottom, Right, Top;
	public Margin2(double l, double b, double r, double t) { Left = (float)l; Bottom = (float)b; Right = (float)r; Top = (float)t; }
	public Margin2(float value) : this(value, value, value, value) { }
	/// <summary>"l,b,r,t" or one value for all four sides.</summary>
	public Margin2(string value)
	{
		var p = (value ?? "").Split(',').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
		this = p.Length >= 4 ? new Margin2(p[0], p[1], p[2], p[3]) : p.Length == 1 ? new Margin2(p[0]) : default;
	}
	public static Margin2 Zero => default;
	public bool IsZero => Left == 0 && Bottom == 0 && Right == 0 && Top == 0;
	public static Margin2 operator *(Margin2 m, double f) => new(m.Left * f, m.Bottom * f, m.Right * f, m.Top * f);
	public override string ToString() => FormattableString.Invariant($"{Left},{Bottom},{Right},{Top}");
}

public struct CoordSystem
{
	public Point3 Org;
	public Vector3 VecX, VecY, VecZ;
	public CoordSystem(Point3 org, Vector3 vecX, Vector3 vecY) { Org = org; VecX = vecX.Normalized(); VecY = vecY.Normalized(); VecZ = (VecX * VecY).Normalized(); }
	public static CoordSystem World => new(default, Vector3.XAxis, Vector3.YAxis);
	public static CoordSystem operator *(CoordSystem cs, Matrix3 m) => new(cs.Org * m, cs.VecX * m, cs.VecY * m);
	public override string ToString() => $"{Org} [{VecX}] [{VecY}]";
}

/// <summary>2D affine transform: x' = A x + C y + E, y' = B x + D y + F.</summary>
public class Matrix2
{
	public double A = 1, B, C, D = 1, E, F;
	public Matrix2() { }
	public Matrix2(double a, double b, double c, double d, double e, double f) { A = a; B = b; C = c; D = d; E = e; F = f; }
	public static Matrix2 Translation(double dx, double dy) => new(1, 0, 0, 1, dx, dy);
}

/// <summary>
/// 3D affine transform: a 3x3 part (rows are the images of the X, Y, Z axes) and a translation,
/// applied to row vectors (p * M). Angles are in radians.
/// </summary>
public class Matrix3
{
	public double[] M = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
	public Vector3 T;
	public Matrix3() { }
	public Matrix3(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33, double dx, double dy, double dz)
	{
		M = [m11, m12, m13, m21, m22, m23, m31, m32, m33];
		T = new(dx, dy, dz);
	}
	/// <summary>Twelve numbers: the 3x3 part by rows, then the translation.</summary>
	public Matrix3(string value)
	{
		var p = (value ?? "").Split(',', ' ', ';').Where(a => a.Length > 0).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();
		if (p.Length >= 12) { M = p[..9]; T = new(p[9], p[10], p[11]); }
	}
	public double M11 => M[0]; public double M12 => M[1]; public double M13 => M[2];
	public double M21 => M[3]; public double M22 => M[4]; public double M23 => M[5];
	public double M31 => M[6]; public double M32 => M[7]; public double M33 => M[8];
	public double DX => T.X; public double DY => T.Y; public double DZ => T.Z;
	public Vector3 TranslateComponent => T;

	public static Matrix3 Identity => new();
	public static Matrix3 RotZ180 => ZRotation(Math.PI);
	public static Matrix3 XMirror => Scaling(-1, 1, 1);
	public static Matrix3 Translation(double dx, double dy, double dz) => new() { T = new(dx, dy, dz) };
	public static Matrix3 Translation(Vector3 v) => new() { T = v };
	public static Matrix3 Scaling(double f) => Scaling(f, f, f);
	public static Matrix3 Scaling(double x, double y, double z) => new() { M = [x, 0, 0, 0, y, 0, 0, 0, z] };
	public static Matrix3 ZRotation(double angle) => Rotation(EAxis.Z, angle);
	public static Matrix3 ZRotation(Point3 org, double angle) => Rotation(org, org + Vector3.ZAxis, angle);
	public static Matrix3 Rotation(EAxis axis, double angle) => Rotation(axis switch { EAxis.X => Vector3.XAxis, EAxis.Y => Vector3.YAxis, _ => Vector3.ZAxis }, angle);
	/// <summary>Rotation about an axis through the origin (right hand rule).</summary>
	public static Matrix3 Rotation(Vector3 axis, double angle)
	{
		var u = axis.Normalized(); double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
		// Row i is the image of axis i (row-vector convention), i.e. the transpose of the column form.
		return new Matrix3
		{
			M = [t * u.X * u.X + c, t * u.X * u.Y + s * u.Z, t * u.X * u.Z - s * u.Y,
				t * u.X * u.Y - s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z + s * u.X,
				t * u.X * u.Z + s * u.Y, t * u.Y * u.Z - s * u.X, t * u.Z * u.Z + c],
		};
	}
	/// <summary>Rotation about the line from a to b.</summary>
	public static Matrix3 Rotation(Point3 a, Point3 b, double angle) => Translation(default(Point3) - a) * Rotation(b - a, angle) * Translation(a - default(Point3));
	/// <summary>The transform that takes the world axes onto cs.</summary>
	public static Matrix3 From(CoordSystem cs) => new(cs.VecX.X, cs.VecX.Y, cs.VecX.Z, cs.VecY.X, cs.VecY.Y, cs.VecY.Z, cs.VecZ.X, cs.VecZ.Y, cs.VecZ.Z, cs.Org.X, cs.Org.Y, cs.Org.Z);
	public static Matrix3 To(Point3 org, Vector3 vx, Vector3 vy) => From(new CoordSystem(org, vx, vy));
	/// <summary>The transform that takes csFrom onto csTo.</summary>
	public static Matrix3 Between(CoordSystem csFrom, CoordSystem csTo) => From(csFrom).GetInverse() * From(csTo);
	public CoordSystem ToCS() => CoordSystem.World * this;

	internal Point3 Apply(Point3 p, bool translate)
	{
		var r = new Point3(M[0] * p.X + M[3] * p.Y + M[6] * p.Z, M[1] * p.X + M[4] * p.Y + M[7] * p.Z, M[2] * p.X + M[5] * p.Y + M[8] * p.Z);
		return translate ? r + T : r;
	}
	double Det => M[0] * (M[4] * M[8] - M[5] * M[7]) - M[1] * (M[3] * M[8] - M[5] * M[6]) + M[2] * (M[3] * M[7] - M[4] * M[6]);
	public Matrix3 GetInverse()
	{
		var d = Det;
		var r = new Matrix3
		{
			M = [(M[4] * M[8] - M[5] * M[7]) / d, (M[2] * M[7] - M[1] * M[8]) / d, (M[1] * M[5] - M[2] * M[4]) / d,
				(M[5] * M[6] - M[3] * M[8]) / d, (M[0] * M[8] - M[2] * M[6]) / d, (M[2] * M[3] - M[0] * M[5]) / d,
				(M[3] * M[7] - M[4] * M[6]) / d, (M[1] * M[6] - M[0] * M[7]) / d, (M[0] * M[4] - M[1] * M[3]) / d],
		};
		r.T = -(new Vector3(T.X, T.Y, T.Z) * r);
		return r;
	}
	Vector3 Row(int i) => new(M[3 * i], M[3 * i + 1], M[3 * i + 2]);
	public double ScaleFactor => Math.Cbrt(Math.Abs(Det));
	public bool HasMirror => Det < 0;
	public bool HasScaling => Math.Abs(ScaleFactor - 1) > 1e-9 || Enumerable.Range(0, 3).Any(i => Math.Abs(Row(i).Length - 1) > 1e-9);
	public bool HasRotation => Math.Abs(M[1]) > 1e-9 || Math.Abs(M[2]) > 1e-9 || Math.Abs(M[3]) > 1e-9 || Math.Abs(M[5]) > 1e-9 || Math.Abs(M[6]) > 1e-9 || Math.Abs(M[7]) > 1e-9;
	bool HasTranslation => T.Length > 1e-9;
	public bool IsIdentity => !HasRotation && !HasScaling && !HasMirror && !HasTranslation;
	public bool IsPureRotation => HasRotation && !HasScaling && !HasMirror && !HasTranslation;
	public bool IsPureScaling => !HasRotation && (HasScaling || HasMirror) && !HasTranslation;
	public bool IsPureTranslation => !HasRotation && !HasScaling && !HasMirror && HasTranslation;
	public bool EQ(Matrix3 m) => m != null && M.Zip(m.M).All(a => Math.Abs(a.First - a.Second) < 1e-6) && (T - m.T).Length < 1e-6;
	/// <summary>The 3x3 part with its rows made unit length, no translation.</summary>
	public Matrix3 ExtractRotation() { var x = Row(0).Normalized(); var y = Row(1).Normalized(); var z = Row(2).Normalized(); return new(x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z, 0, 0, 0); }
	public Matrix3 WithoutScaling() { var r = ExtractRotation(); r.T = T; return r; }
	/// <summary>The point transformed, dropping Z.</summary>
	public Point2 Flatten(Point3 p) { var r = p * this; return new(r.X, r.Y); }
	public void Transform(List<Vector3f> vecs) { for (int i = 0; i < vecs.Count; i++) vecs[i] = vecs[i] * this; }

	/// <summary>a then b; a null side is the identity.</summary>
	public static Matrix3 operator *(Matrix3 a, Matrix3 b)
	{
		if (a == null) return b;
		if (b == null) return a;
		var x = Vector3.XAxis * a * b; var y = Vector3.YAxis * a * b; var z = Vector3.ZAxis * a * b;
		return new Matrix3 { M = [x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z], T = (default(Point3) * a * b) - default(Point3) };
	}
	/// <summary>The transform followed by a shift by v.</summary>
	public static Matrix3 operator *(Matrix3 a, Vector3 v) => (a ?? Identity) * Translation(v);
	public override string ToString() => string.Join(",", M.Append(T.X).Append(T.Y).Append(T.Z).Select(a => a.ToString(CultureInfo.InvariantCulture)));
}

public enum EAxis { X, Y, Z }
