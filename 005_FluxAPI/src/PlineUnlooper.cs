/*
 * Wraps Flux.PlineUnlooper and exposes its static Unloop on API Pline objects.
 */
using System;

namespace Flux.API
{
    public class PlineUnlooper
    {
        internal readonly Flux.PlineUnlooper Q;

        protected internal PlineUnlooper(Flux.PlineUnlooper q) { Q = q; }

        internal static PlineUnlooper Wrap(Flux.PlineUnlooper q)
        {
            if (q == null)
                return null;
            return new PlineUnlooper(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        /// <summary>
        /// Equality forwards to the wrapped objects.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PlineUnlooper wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public static Pline Unloop(Pline p)
        {
            // A null Pline is passed on as null, and the Flux result is rewrapped through
            // Pline.Wrap.
            return Pline.Wrap(Flux.PlineUnlooper.Unloop(p?.Q));
        }
    }
}
