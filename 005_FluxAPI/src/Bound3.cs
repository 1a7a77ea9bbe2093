/*
 * Public 3D box over an engine Bound3; Min, Max, Size and Center build new wrappers over the
 * engine values on each read.
 */
namespace Flux.API
{
    public struct Bound3
    {
        internal readonly Flux.Bound3 Q;
        internal Bound3(Flux.Bound3 q) => Q = q;
        public Bound3(Point3 min, Point3 max) => Q = new Flux.Bound3(min.Q, max.Q);
        public override string ToString() => Q.ToString();
        public Point3 Min => new Point3(Q.Min);
        public Point3 Max => new Point3(Q.Max);
        public Size3 Size => new Size3(Q.Size);
        public Point3 Center => new Point3(Q.Center);
    }
}
