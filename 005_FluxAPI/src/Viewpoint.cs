/*
 * Wraps a Flux.Viewpoint that holds an X rotation and a Z rotation, with a shared isometric
 * preset.
 */
using System;

namespace Flux.API
{
    public class Viewpoint
    {
        internal readonly Flux.Viewpoint Q;

        protected internal Viewpoint(Flux.Viewpoint q) { Q = q; }

        internal static Viewpoint Wrap(Flux.Viewpoint q)
        {
            if (q == null)
                return null;
            return new Viewpoint(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is Viewpoint wr)
                return wr.Q.Equals(Q);
            return false;
        }


        /// <summary>
        /// The arguments go to Flux.Viewpoint in the same order, X rotation then Z.
        /// </summary>
        public Viewpoint(double xRot, double zRot)
        {
            Q = new Flux.Viewpoint(xRot, zRot);
        }

        /// <summary>
        /// Each read wraps whatever Flux.Viewpoint.Isometric returns in a new wrapper.
        /// </summary>
        public static Viewpoint Isometric => Wrap(Flux.Viewpoint.Isometric);
        public double XRot => Q.XRot;

        public double ZRot => Q.ZRot;
    }
}
