/*
 * Wraps a Flux.Scene and forwards its bounds, panning, viewpoint and zoom. It can be built from a
 * VModel with either a 2D or a 3D bound.
 */
using Aegis.Logic;
using System;

namespace Flux.API
{
    public class Scene
    {
        internal readonly Flux.Scene Q;

        protected internal Scene(Flux.Scene q) { Q = q; }

        internal static Scene Wrap(Flux.Scene q)
        {
            if (q == null)
                return null;
            return new Scene(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is Scene wr)
                return wr.Q.Equals(Q);
            return false;
        }

        /// <summary>
        /// Getters return fresh wrappers of the current values, and setters replace the value in Q.
        /// </summary>
        public Bound2 Bound2 { get => new Bound2(Q.Bound2); set => Q.Bound2 = value.Q; }
        public Bound3 Bound3 { get => new Bound3(Q.Bound3); set => Q.Bound3 = value.Q; }

        public Vector2 PanVector { get => new Vector2(Q.PanVector); set => Q.PanVector = value.Q; }


        /// <summary>
        /// Null is passed through in both directions.
        /// </summary>
        public Viewpoint Viewpoint { get => Viewpoint.Wrap(Q.Viewpoint); set => Q.Viewpoint = value?.Q; }

        public void Zoom(Point2 pt, double fZoom)
        {
            Q.Zoom(pt.Q, fZoom);
        }

        public void ZoomExtents(double animationTime)
        {
            // animationTime is passed unchanged to Q.ZoomExtents.
            Q.ZoomExtents(animationTime);
        }

        /// <summary>
        /// Both constructors hand the unwrapped model and bound to Flux.Scene; only the bound's
        /// type differs.
        /// </summary>
        public Scene(VModel model, Bound2 bound)
        {
            Q = new Flux.Scene(model.Q, bound.Q);
        }

        public Scene(VModel model, Bound3 bound)
        {
            Q = new Flux.Scene(model.Q, bound.Q);
        }
    }
}
