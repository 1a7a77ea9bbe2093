/*
 * Exposes the Flux.AltUnfolder engine to API callers by holding one engine instance in Q and
 * forwarding calls to it. The constructors pass the model on to the engine and Process forwards to
 * it. Planes and Overlaps convert the engine's results into API wrappers such as Pline, Overlap
 * and E3Flex each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public class AltUnfolder
    {
        internal readonly Flux.AltUnfolder Q;

        protected internal AltUnfolder(Flux.AltUnfolder q) { Q = q; }

        internal static AltUnfolder Wrap(Flux.AltUnfolder q)
        {
            if (q == null)
                return null;
            return new AltUnfolder(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        /// <summary>
        /// Two wrappers are equal when their engine objects are equal, which matches GetHashCode,
        /// since it also forwards to Q.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is AltUnfolder wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public double Discretize => Q.Discretize;
        public bool Recenter => Q.Recenter;


        public EResult Process() => Q.Process();

        public AltUnfolder(Model3 model)
        {
            // Uses the same fixed 0.01 argument as the other constructors, with discretize 0 and
            // recenter false.
            Q = new Flux.AltUnfolder(model.Q, 0.01, 0, false);
        }

        public AltUnfolder(Model3 model, double discretize, bool recenter)
        {
            // The caller's discretize goes to the engine's third argument, and the second stays
            // 0.01.
            Q = new Flux.AltUnfolder(model.Q, 0.01, discretize, recenter);
        }

        internal AltUnfolder(Flux.Model3 model)
        {
            Q = new Flux.AltUnfolder(model, 0.01, 0, false);
        }


        public class Overlap
        {
            internal readonly Flux.AltUnfolder.Overlap Q;

            protected internal Overlap(Flux.AltUnfolder.Overlap q) { Q = q; }

            public double Angle => Q.Angle;

            public int Plane1 => Q.Plane1;

            public int Contour1 => Q.Contour1;

            public int Edge1 => Q.Edge1;

            public int Plane2 => Q.Plane2;

            public int Contour2 => Q.Contour2;

            public int Edge2 => Q.Edge2;

            public E3Flex Flex => new E3Flex(Q.Flex);
        }


        public List<List<Pline>> Planes
        {
            get 
            {
                // New outer and inner lists are built on each read, so adding or removing entries
                // here leaves Q.Planes unchanged.
                return Q.Planes.Select(plane => plane.Select(line => new Pline(line)).ToList()).ToList();
            }
        }

        public List<Overlap> Overlaps
        {
            get
            {
                List<Overlap> p = new List<Overlap>();
                // Each read creates new Overlap wrappers, and Overlap does not override Equals, so
                // wrappers from separate reads compare unequal.
                foreach (var oo in Q.Overlaps) { p.Add(new Overlap(oo)); }
                return p;
            }
        }
    }
}
