/*
 * Public 3D point over an engine point; arithmetic runs on the engine values and rewraps the
 * results.
 */
namespace Flux.API
{
    public struct Point3
    {
        internal readonly Flux.Point3 Q;
        internal Point3(Flux.Point3 q) => Q = q;
        public Point3(double x, double y, double z) => Q = new Flux.Point3(x, y, z);
        public override string ToString() => Q.ToString();
        public double X => Q.X;
        public double Y => Q.Y;
        public double Z => Q.Z;
        public static Point3 operator +(Point3 p, Vector3 v) => new Point3(p.Q + v.Q);
        /// <summary>
        /// Subtracting two points gives a Vector3, not a Point3.
        /// </summary>
        public static Vector3 operator -(Point3 a, Point3 b) => new Vector3(a.Q - b.Q);
    }
}
