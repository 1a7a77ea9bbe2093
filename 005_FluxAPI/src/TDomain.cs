/*
 * Public struct over an engine domain; the public constructor passes min and max straight to it,
 * and Min and Max read them back.
 */
namespace Flux.API
{
    /// <summary>
    /// Parameter range of a curve.
    /// </summary>
    public struct TDomain
    {
        internal readonly Flux.TDomain Q;
        internal TDomain(Flux.TDomain q) => Q = q;
        public TDomain(double min, double max) => Q = new Flux.TDomain(min, max);
        public override string ToString() => Q.ToString();
        public double Min => Q.Min;
        public double Max => Q.Max;
    }
}
