/*
 * Single-precision counterpart of Point3 holding an engine float point; it has no operators, only
 * X, Y and Z getters.
 */
namespace Flux.API
{
    public struct Point3f
    {
        internal readonly Flux.Point3f Q;
        internal Point3f(Flux.Point3f q) => Q = q;
        public Point3f(float x, float y, float z) => Q = new Flux.Point3f(x, y, z);
        public override string ToString() => Q.ToString();
        public float X => Q.X;
        public float Y => Q.Y;
        public float Z => Q.Z;
    }
}
