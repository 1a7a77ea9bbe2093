/*
 * Exposes a 3D transform matrix by holding a core Flux.Matrix3 in Q and passing every property,
 * factory, test and operator through to it. Factories and operators pass their result through
 * Wrap, so a null core result becomes a null Matrix3 instead of a wrapper around null. Point and
 * vector arguments hand over their own Q fields, and the results are rewrapped in the matching API
 * type. Equality and hashing compare the wrapped matrices, so two separate wrappers around equal
 * matrices are equal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;


namespace Flux.API
{
    public class Matrix3
    {
        internal readonly Flux.Matrix3 Q;

        /// <summary>
        /// Only twelve of the sixteen values reach the core matrix: m14, m24, m34 and m44 are
        /// accepted and dropped, and the fourth column is reported by M14 to M44 below as fixed
        /// values.
        /// </summary>
        public Matrix3(double m11, double m12, double m13, double m14,
                        double m21, double m22, double m23, double m24,
                        double m31, double m32, double m33, double m34,
                        double dx, double dy, double dz, double m44)
        {
            Q = new Flux.Matrix3(m11, m12, m13,
                                m21, m22, m23,
                                m31, m32, m33,
                                dx, dy, dz);
        }

        /// <summary>
        /// The fourth column always reads 0, 0, 0, 1 whatever was passed in, so the matrix always
        /// presents itself as affine.
        /// </summary>
        public double M14 { get => 0; }
        public double M24 { get => 0; }
        public double M34 { get => 0; }
        public double M44 { get => 1; }

        protected internal Matrix3(Flux.Matrix3 q) => Q = q;

        /// <summary>
        /// Factories and operators use this instead of the constructor so that a null core result
        /// maps to null rather than to a wrapper whose Q is null.
        /// </summary>
        internal static Matrix3 Wrap(Flux.Matrix3 q) => q != null ? new Flux.API.Matrix3(q) : null;
        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        /// <summary>
        /// Any object that is not a Matrix3, including null, is unequal; otherwise the decision
        /// rests on the core Equals of the two wrapped matrices.
        /// </summary>
        public override bool Equals(object obj) => obj is Matrix3 o && o.Q.Equals(Q);
        public Matrix3(double m11, double m12, double m13,
                        double m21, double m22, double m23,
                        double m31, double m32, double m33,
                        double dx, double dy, double dz)
        {
            Q = new Flux.Matrix3(m11, m12, m13,
                                m21, m22, m23,
                                m31, m32, m33,
                                dx, dy, dz);
        }
        public Matrix3(string value) => Q = new Flux.Matrix3(value);
        public double DX => Q.DX;
        public double DY => Q.DY;
        public double DZ => Q.DZ;
        public static Matrix3 Identity => Wrap(Flux.Matrix3.Identity);
        public double M11 => Q.M11;
        public double M12 => Q.M12;
        public double M13 => Q.M13;
        public double M21 => Q.M21;
        public double M22 => Q.M22;
        public double M23 => Q.M23;
        public double M31 => Q.M31;
        public double M32 => Q.M32;
        public double M33 => Q.M33;
        public static Matrix3 RotZ180 => Wrap(Flux.Matrix3.RotZ180);
        public static Matrix3 XMirror => Wrap(Flux.Matrix3.XMirror);
        public bool HasMirror => Q.HasMirror;
        public bool HasRotation => Q.HasRotation;
        public bool HasScaling => Q.HasScaling;
        public bool IsIdentity => Q.IsIdentity;
        public bool IsPureRotation => Q.IsPureRotation;
        public bool IsPureScaling => Q.IsPureScaling;
        public bool IsPureTranslation => Q.IsPureTranslation;
        public double ScaleFactor => Q.ScaleFactor;
        public Vector3 TranslateComponent => new Vector3(Q.TranslateComponent);

        public static Matrix3 Between(CoordSystem csFrom, CoordSystem csTo) => Wrap(Flux.Matrix3.Between(csFrom.Q, csTo.Q));
        /// <summary>
        /// A null argument passes null to the core EQ rather than throwing at this point.
        /// </summary>
        public bool EQ(Matrix3 m) => Q.EQ(m?.Q);
        public Matrix3 ExtractRotation() => Wrap(Q.ExtractRotation());
        /// <summary>
        /// Reduces a 3D point to a 2D point through the core Flatten and rewraps the result as a
        /// Point2.
        /// </summary>
        public Point2 Flatten(Point3 p3) => new Point2(Q.Flatten(p3.Q));
        public static Matrix3 From(Flux.API.CoordSystem cs) => Wrap(Flux.Matrix3.From(cs.Q));
        public Matrix3 GetInverse() => Wrap(Q.GetInverse());
        public static Matrix3 Rotation(EAxis a, double angle) => Wrap(Flux.Matrix3.Rotation(a, angle));
        public static Matrix3 Rotation(Vector3 axis, double angle) => Wrap(Flux.Matrix3.Rotation(axis.Q, angle));
        public static Matrix3 Rotation(Point3 a, Point3 b, double angle) => Wrap(Flux.Matrix3.Rotation(a.Q, b.Q, angle));
        public static Matrix3 Scaling(double f) => Wrap(Flux.Matrix3.Scaling(f));
        public static Matrix3 Scaling(double xScale, double yScale, double zScale) => Wrap(Flux.Matrix3.Scaling(xScale, yScale, zScale));
        public static Matrix3 To(Point3 org, Vector3 vx, Vector3 vy) => Wrap(Flux.Matrix3.To(org.Q, vx.Q, vy.Q));
        public CoordSystem ToCS() => new Flux.API.CoordSystem(Q.ToCS());
        /// <summary>
        /// The wrapped values are copied into a new list before transforming, and the results are
        /// written back to vecs.
        /// </summary>
        public void Transform(IList<Vector3f> vecs)
        {
            // The list holds the same number of elements in the same order as vecs, so index i of
            // the result maps back to vecs[i].
            var list = vecs.Select(a => a.Q).ToList();
            Q.Transform(list);
            // vecs must allow replacement by index; each element is rebuilt from the transformed
            // core value rather than modified in place.
            for (int i = 0; i < vecs.Count; i++) vecs[i] = new Vector3f(list[i]);
        }
        public static Matrix3 Translation(double dx, double dy, double dz) => Wrap(Flux.Matrix3.Translation(dx, dy, dz));
        public static Matrix3 Translation(Vector3 vec) => Wrap(Flux.Matrix3.Translation(vec.Q));
        public Matrix3 WithoutScaling() => Wrap(Q.WithoutScaling());
        public static Matrix3 ZRotation(Point3 org, double angle) => Wrap(Flux.Matrix3.ZRotation(org.Q, angle));
        public static Matrix3 ZRotation(double angle) => Wrap(Flux.Matrix3.ZRotation(angle));
        /// <summary>
        /// The null-conditional access lets a null operand reach the core operator as null, and a
        /// null product then becomes a null Matrix3 through Wrap.
        /// </summary>
        public static Matrix3 operator*(Matrix3 left, Matrix3 right) => Wrap(left?.Q * right?.Q);
        public static Matrix3 operator *(Matrix3 left, Vector3 right) => Wrap(left?.Q * right.Q);
        /// <summary>
        /// Point and vector operands come first and the matrix second; a null matrix reaches the
        /// core operator as null, and the result is always a new wrapper.
        /// </summary>
        public static Point3 operator *(Point3 p, Matrix3 m) => new Point3(p.Q * m?.Q);
        public static Point3 operator *(Point2 p, Matrix3 m) => new Point3(p.Q * m?.Q);
        public static Point3f operator *(Point3f p, Matrix3 m) => new Point3f(p.Q * m?.Q);
        public static Vector3 operator *(Vector3 v, Matrix3 m) => new Vector3(v.Q * m?.Q);
        public static Vector3 operator *(Vector2 v, Matrix3 m) => new Vector3(v.Q * m?.Q);
        public static Vector3f operator *(Vector3f v, Matrix3 m) => new Vector3f(v.Q * m?.Q);
    }
}
