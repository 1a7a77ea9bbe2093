/*
 * An immutable value wrapper around a Flux.Margin2, with constructors, side accessors and scaling
 * all forwarded to it.
 */
namespace Flux.API
{
    public readonly struct Margin2
    {
        internal readonly Flux.Margin2 Q;

        internal Margin2(Flux.Margin2 q)
        {
            Q = q;
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        /// <summary>
        /// The arguments run left, bottom, right, top.
        /// </summary>
        public Margin2(double l, double b, double r, double t)
        {
            Q = new Flux.Margin2(l, b, r, t);
        }

        public Margin2(string value)
        {
            Q = new Flux.Margin2(value);
        }

        public Margin2(float value)
        {
            Q = new Flux.Margin2(value);
        }

        /// <summary>
        /// Sides are exposed as float even though scaling takes a double.
        /// </summary>
        public float Bottom => Q.Bottom;
        public float Left => Q.Left;
        public float Right => Q.Right;
        public float Top => Q.Top;

        public static Margin2 Zero => new Margin2(Flux.Margin2.Zero);

        public bool IsZero => Q.IsZero;

        /// <summary>
        /// Scales through the Flux.Margin2 operator and rewraps the result in a new Margin2.
        /// </summary>
        public static Margin2 operator *(Margin2 margin, double f)
        {
            return new Margin2(margin.Q * f);
        }
    }
}
