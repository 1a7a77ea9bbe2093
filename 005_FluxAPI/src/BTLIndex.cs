/*
 * Wraps a Flux.BTLIndex in Q and forwards its identity and capability properties, plus static
 * lists of the available and installed entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public class BTLIndex
    {
        internal readonly Flux.BTLIndex Q;

        protected internal BTLIndex(Flux.BTLIndex q) { Q = q; }

        internal static BTLIndex Wrap(Flux.BTLIndex q)
        {
            if (q == null)
                return null;
            return new BTLIndex(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is BTLIndex wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public int Id => Q.Id;

        public string Name => Q.Name;

        public int Tools => Q.Tools;

        /// <summary>
        /// Returns a new array on each read, so callers can change it without touching Q.Valency.
        /// </summary>
        public EBValency[] Valency => Q.Valency.Select(a => a).ToArray();

        public int Version => Q.Version;

        /// <summary>
        /// Each read builds a new list, and Wrap turns any null entry into null.
        /// </summary>
        public static IList<BTLIndex> Available => Flux.BTLIndex.Available.Select(Wrap).ToList();
        public static IList<BTLIndex> Installed => Flux.BTLIndex.Installed.Select(Wrap).ToList();
    }
}
