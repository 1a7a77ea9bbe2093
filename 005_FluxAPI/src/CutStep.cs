using System;


namespace Flux.API
{
    /// <summary>
    /// Base wrapper for cut steps. Wrap picks the most derived public wrapper for the engine step's
    /// type.
    /// </summary>
    public class CutStep
    {
        internal readonly Flux.CutStep Q;

        protected internal CutStep( Flux.CutStep q )
        {
            Q = q;
        }

        /// <summary>
        /// Null gives null. Any engine step that is not a LaserStep throws, so a new engine step
        /// type needs its own branch here.
        /// </summary>
        internal static CutStep Wrap( Flux.CutStep q )
        {
            if( q is null )
                return null;

            // LaserStep.Wrap dispatches further to the concrete laser step wrappers.
            if( q is Flux.LaserStep a )
                return LaserStep.Wrap( a );

            throw new Exception( $"Unmapped type {q.GetType().FullName}" );
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            return obj is CutStep a && a.Q.Equals( Q );
        }

        public Bound2 Bound
        {
            // A new value on every read. The bound is read-only through this wrapper.
            get { return new Bound2(Q.Bound); }
        }

        public CutConfig Config
        {
            get { return CutConfig.Wrap( Q.Config ); }
        }

        /// <summary>
        /// The ending point of this step
        /// </summary>
        public Point2 End
        {
            get { return new Point2(Q.End); }
        }

        /// <summary>
        /// The head path entity associated with this step (The entity that was applied to create this step)
        /// </summary>
        public Entity2 Entity
        {
            get { return Entity2.Wrap( Q.Entity ); }
        }

        /// <summary>
        /// The step's head bound (in the active geometry space)
        /// </summary>
        public Bound2 HeadBound
        {
            get { return new Bound2(Q.HeadBound); }
        }

        /// <summary>
        /// Determines whether or not a skeleton step is a full cut, meaning, if the current method
        /// of cutting completes that part or feature.  For laser cutting, for example, if this
        /// step is an initial wireburn cut, then IsFullCut will be false.
        /// </summary>
        public bool IsFullCut
        {
            get { return Q.IsFullCut; }
        }

        /// <summary>
        /// Whether or not this is a cut or marking
        /// </summary>
        public bool IsMarking
        {
            get { return Q.IsMarking; }
        }

        /// <summary>
        /// Whether or not the step has been selected
        /// </summary>
        public bool IsSelected
        {
            get { return Q.IsSelected; }
            set { Q.IsSelected = value; }
        }

        /// <summary>
        /// Is this step a CutStep that has pierced through a microjoint? If so, it has wirejointed through the part
        /// </summary>
        public bool IsWirejointed
        {
            get { return Q.IsWirejointed; }
        }

        /// <summary>
        /// The starting point of this step.
        /// </summary>
        public Point2 Start
        {
            get { return new Point2(Q.Start); }
        }

        /// <summary>
        /// The clone goes back through Wrap, so it comes out as the same wrapper subtype. A null
        /// entity or config is passed to the engine as null.
        /// </summary>
        public CutStep Clone( Entity2 ent, CutConfig config )
        {
            return Wrap( Q.Clone( ent?.Q, config?.Q ) );
        }

        public bool Crossing( Bound2 b, Matrix2 xfm = null )
        {
            // The bound must not be null, because b.Q is read directly. A null transform is passed
            // on as null.
            return Q.Crossing( b.Q, xfm?.Q );
        }

        public double DistTo( Point2 pt )
        {
            return Q.DistTo( pt.Q );
        }

        public bool Flip( bool really )
        {
            return Q.Flip( really );
        }

        /// <summary>
        /// Returns the bounding box of this step in a given space, using a given entity as
        /// its step transformation
        /// </summary>
        /// <param name="xfm"> The transformation which specifies the space that the bound is returned in</param>
        public Bound2 GetBound( Matrix2 xfm )
        {
            return new Bound2(Q.GetBound( xfm?.Q ));
        }
    }

    /// <summary>
    /// Laser-specific step. Q2 refers to the same engine object as the base Q, typed as a
    /// LaserStep.
    /// </summary>
    public class LaserStep : CutStep
    {
        internal readonly Flux.LaserStep Q2;

        protected internal LaserStep( Flux.LaserStep q ) : base( q )
        {
            Q2 = q;
        }

        /// <summary>
        /// Hides CutStep.Wrap. It only accepts the three laser step kinds tested below and throws
        /// for any other.
        /// </summary>
        internal static new LaserStep Wrap( Flux.LaserStep q )
        {
            if( q is null )
                return null;

            if( q is Flux.LaserPathCut a )
                return LaserPathCut.Wrap( a );

            if( q is Flux.PointCut b )
                return PointCut.Wrap( b );

            if( q is Flux.LaserText c )
                return LaserText.Wrap( c );

            throw new Exception( $"Unmapped type {q.GetType().FullName}" );
        }

        public override string ToString()
        {
            return Q2.ToString();
        }

        public override int GetHashCode()
        {
            return Q2.GetHashCode();
        }

        /// <summary>
        /// Compares the base engine step Q. It gives the same result as comparing Q2, because both
        /// refer to one object.
        /// </summary>
        public override bool Equals( object obj )
        {
            return obj is LaserStep a && a.Q.Equals( Q );
        }
    }
}
