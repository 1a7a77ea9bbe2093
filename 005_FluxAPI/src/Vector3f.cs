/*
 * Single-precision 3D vector over an engine float vector; constructors set Q once and X, Y, Z read
 * from it.
 */
namespace Flux.API
{
    public struct Vector3f
    {
        internal readonly Flux.Vector3f Q;
        internal Vector3f(Flux.Vector3f q) => Q = q;
        public Vector3f(float x, float y, float z) => Q = new Flux.Vector3f(x, y, z);
        public override string ToString() => Q.ToString();
        public float X => Q.X;
        public float Y => Q.Y;
        public float Z => Q.Z;
    }
}
