/*
 * Public 2D vector over an engine vector, the same engine type Size2 wraps; X and Y read its
 * components.
 */
namespace Flux.API
{
    public struct Vector2
    {
        internal readonly Flux.Vector2 Q;
        internal Vector2(Flux.Vector2 q) => Q = q;
        public Vector2(double x, double y) => Q = new Flux.Vector2(x, y);
        public override string ToString() => Q.ToString();
        public double X => Q.X;
        public double Y => Q.Y;
    }
}
