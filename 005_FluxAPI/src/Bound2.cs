namespace Flux.API
{
    /// <summary>
    /// Axis-aligned 2D bound; the default value is a zero box at the origin.
    /// </summary>
    public struct Bound2
    {
        internal readonly Flux.Bound2 Q;
        internal Bound2(Flux.Bound2 q) => Q = q;
        public Bound2(double left, double bottom, double right, double top) => Q = new Flux.Bound2(left, bottom, right, top);
        public override string ToString() => Q.ToString();
        public double Left => Q.Left;
        public double Bottom => Q.Bottom;
        public double Right => Q.Right;
        public double Top => Q.Top;
        public double Width => Q.Width;
        public double Height => Q.Height;
        public Size2 Size => new Size2(Q.Size);
        public Point2 Center => new Point2(Q.Center);
    }
}
