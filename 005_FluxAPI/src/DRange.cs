/*
 * Min–max range over the engine DRange. Overlaps counts touching ends: [0, 5] and [5, 8] overlap
 * because 0 <= 8 and 5 <= 5.
 */
namespace Flux.API
{
    public struct DRange
    {
        internal readonly Flux.DRange Q;
        internal DRange(Flux.DRange q) => Q = q;
        public DRange(double min, double max) => Q = new Flux.DRange(min, max);
        public override string ToString() => Q.ToString();
        public double Min => Q.Min;
        public double Max => Q.Max;
        public bool Overlaps(DRange r) => Q.Min <= r.Max && r.Min <= Q.Max;
    }
}
