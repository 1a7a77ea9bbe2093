/*
 * Public 2D point over an engine point; both constructors set Q once, and X and Y read from it.
 */
namespace Flux.API
{
    public struct Point2
    {
        internal readonly Flux.Point2 Q;
        internal Point2(Flux.Point2 q) => Q = q;
        public Point2(double x, double y) => Q = new Flux.Point2(x, y);
        public override string ToString() => Q.ToString();
        public double X => Q.X;
        public double Y => Q.Y;
    }
}
