/*
 * Exposes a 3D double vector by holding a core Flux.Vector3 in Q; arithmetic and axis constants
 * delegate to it and wrap the results again. PostLoad rebuilds the value from loaded X, Y and Z
 * entries when they are present.
 */
using System.Collections.Generic;


namespace Flux.API
{
    public struct Vector3
    {
        [PostLoad]
        internal void PostLoad(Dictionary<string, object> data)
        {
            // Runs only when data contains "X"; a missing Y or Z, or a boxed value that is not a
            // double, throws, and the catch leaves the vector as it was.
            try
            {
                if (data?.ContainsKey("X") == true)
                    this = new Flux.API.Vector3((double)data["X"], (double)data["Y"], (double)data["Z"]);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Builds the negated vector from the three components rather than through a core operator.
        /// </summary>
        public static Vector3 operator -(Vector3 v)
        {
            return new Vector3(-v.X, -v.Y, -v.Z);
        }

        internal readonly Flux.Vector3 Q;
        internal Vector3(Flux.Vector3 q) => Q = q;
        public override string ToString() => Q.ToString();
        public Vector3(double x, double y, double z) => Q = new Flux.Vector3(x, y, z);
        public Vector3(string value) => Q = new Flux.Vector3(value);
        public double X => Q.X;
        public static Vector3 XAxis => new Vector3(Flux.Vector3.XAxis);
        public double Y => Q.Y;
        public static Vector3 YAxis => new Vector3(Flux.Vector3.YAxis);
        public double Z => Q.Z;
        public static Vector3 ZAxis => new Vector3(Flux.Vector3.ZAxis);
        public static Vector3 Zero => new Vector3(Flux.Vector3.Zero);
        public override int GetHashCode() => Q.GetHashCode();
        public static Vector3 operator+(Vector3 v1, Vector3 v2) => new Vector3(v1.Q + v2.Q);
        public static Vector3 operator *(Vector3 v, double factor) => new Vector3(v.Q * factor);
        public static Vector3 operator /(Vector3 v, double factor) => new Vector3(v.Q / factor);
        public static Vector3 operator *(Vector3 a, Vector3 b) => new Vector3(a.Q * b.Q);
        public static Vector3 operator -(Vector3 v1, Vector3 v2) => new Vector3(v1.Q - v2.Q);
        public static Vector3 operator *(Vector3 v, Flux.API.Matrix2 xfm) => new Vector3(v.Q * xfm?.Q);
    }
}
