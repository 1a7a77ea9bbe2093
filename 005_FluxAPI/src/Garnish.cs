/*
 * Presents two Flux object types, Formings and Components, behind one Garnish wrapper whose Kind
 * is decided from the runtime type of Q. Shared properties forward to Q. Forming-only properties
 * fall back to defaults for Components. CopyTo, SimilarTo and Add branch on Kind to call the
 * matching Flux type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public class Garnish
    {
        internal readonly Flux.Garnish Q;

        protected internal Garnish(Flux.Garnish q) { Q = q; }

        internal static Garnish Wrap(Flux.Garnish q)
        {
            if (q == null)
                return null;
            return new Garnish(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is Garnish wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public Bound3 Bound => new Bound3(Q.Bound);

        public string Filename => Q.Filename;

        public Guid GUID { get => Q.GUID; set => Q.GUID = value; }

        public double Height => Q.Height;

        public bool IsIdentified => Q.IsIdentified;
        public string Name { get => Q.Name; set => Q.Name = value; }

        public bool IsHighlighted
        {
            // Only Formings carry highlight state, so for a Component the getter gives false and
            // the setter does nothing.
            get => Q is Flux.Forming f ? f.IsHighlighted : false;
            set
            {
                if (Q is Flux.Forming f)
                    f.IsHighlighted = value;
            }
        }

        public bool IsEngraving => Q is Flux.Forming f ? f.IsEngraving : false;

        public enum EKind { Forming, Component }

        /// <summary>
        /// Any Q that is not a Flux.Component is reported as a Forming.
        /// </summary>
        public EKind Kind => Q is Flux.Component ? EKind.Component : EKind.Forming;

        public string Layer => (Q as Flux.Forming)?.Layer;

        /// <summary>
        /// Lazy: each enumeration walks Forming.All and then Component.All again, wrapping every
        /// item anew.
        /// </summary>
        public static IEnumerable<Garnish> All => Formings.Concat(Components);

        public static IEnumerable<Garnish> Formings => (Forming.All.Select(f => new Garnish(f)));
        public static IEnumerable<Garnish> Components => (Component.All.Select(c => new Garnish(c)));

        public void CopyTo(Garnish other)
        {
            // A Garnish of a different kind is left unchanged.
            if (Kind != other.Kind)
                return;

            if (Kind == EKind.Forming)
                ((Forming)Q).CopyTo((Forming)other.Q);
            else
            {
                // Components copy only Name, GUID and ID.
                other.Name = Name;
                other.GUID = GUID;
                other.Q.ID = Q.ID;
            }
        }

        public Figure GetThumbnail(double angle, int size)
        {
            Flux.Scene scene = new Flux.Scene(new Flux.SurfacesVM(Q.Surfaces), Q.Bound)
            {
                BgrdColor = Flux.Color32.Transparent,
                Viewpoint = new Flux.Viewpoint(-60, angle)
            };

            // Scales the requested pixel size by the display scale and truncates it, so 64 at 1.5
            // becomes 96; the render is square.
            size = (int)(size * BA.DPIScale);

            return new Figure(Flux.Lux.RenderToFigure(scene, new Flux.NPoint2(size, size), false));
        }

        public bool SimilarTo(Garnish other)
        {
            if (Kind != other.Kind)
                return false;

            // A shared non-empty GUID is a shortcut match, and an empty GUID never matches this
            // way.
            if (GUID != Guid.Empty && GUID == other.GUID)
                return true;

            // Otherwise Formings compare through their own similarity test and Components through
            // their summaries.
            if (Kind == EKind.Forming)
                return ((Flux.Forming)Q).SimilarTo((Flux.Forming)other.Q, false);

            return ((Flux.Component)Q).Summary.Same(((Flux.Component)other.Q).Summary);
        }


        public static void Add(Garnish g)
        {
            if (g.Kind == EKind.Forming)
                Flux.Forming.Add((Forming)g.Q);
            else
                Flux.Component.Add((Component)g.Q);
        }

        public static void Flush()
        {
            // Flushes the Forming store first, then the Component store.
            Flux.Forming.Flush();
            Flux.Component.Flush();
        }
    }
}
