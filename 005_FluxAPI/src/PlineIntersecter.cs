/*
 * Wraps Flux.PlineIntersecter and offers a static collision test over groups of Pline wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public class PlineIntersecter
    {
        internal readonly Flux.PlineIntersecter Q;

        protected internal PlineIntersecter(Flux.PlineIntersecter q) { Q = q; }

        internal static PlineIntersecter Wrap(Flux.PlineIntersecter q)
        {
            if (q == null)
                return null;
            return new PlineIntersecter(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is PlineIntersecter wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public static IEnumerable<int> GetCollisions(List<List<Pline>> groups, int containmentUpto = 0)
        {
            // Unwraps every Pline into new nested lists before the call, so the caller's lists are
            // not modified. containmentUpto is passed unchanged, and the index sequence is
            // returned as Flux produces it.
            return Flux.PlineIntersecter.GetCollisions(groups.Select(a => a.Select(b => b.Q).ToList()).ToList(), containmentUpto);
        }
    }
}
