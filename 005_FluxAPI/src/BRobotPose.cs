using System;


namespace Flux.API
{
    /// <summary>
    /// Public wrapper around one engine robot pose. It holds no state of its own, so every read and
    /// write goes straight through to the wrapped engine object.
    /// </summary>
    public class BRobotPose
    {
        /// <summary>
        /// Never null. Wrap is the only shown path that builds instances, and it refuses a null
        /// engine object.
        /// </summary>
        internal readonly Flux.BRobotPose Q;

        protected internal BRobotPose( Flux.BRobotPose q )
        {
            Q = q;
        }

        /// <summary>
        /// A null engine pose gives a null wrapper, so callers can pass engine results through
        /// without checking them first.
        /// </summary>
        internal static BRobotPose Wrap( Flux.BRobotPose q )
        {
            if( q is null )
                return null;

            return new BRobotPose( q );
        }

        public override string ToString()
        {
            return Q.ToString();
        }

        /// <summary>
        /// Hash and equality both defer to the wrapped engine pose. Two wrappers built around the
        /// same engine object therefore count as equal and hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Q.GetHashCode();
        }

        public override bool Equals( object obj )
        {
            // Comparison is on the wrapped engine objects, not on wrapper identity. A fresh Wrap
            // of the same engine pose equals the earlier one.
            return obj is BRobotPose a && a.Q.Equals( Q );
        }

        /// <summary>
        /// Gets or sets the joint angles of the robot pose.
        /// The number of angles should be equal to TotalDegreeOfFreedom.
        /// These angles will transform the tip on the end of the last axis
        /// to the position/orientation given by the Transform matrix of the end
        /// of last axis.  If the joints go out of range this transform won't
        /// be possible, but the robot pose should still be valid.
        /// </summary>
        public double[] Axes
        {
            // The array comes from the engine as is. Whether changing its elements changes the
            // pose depends on the engine, so assign the property to be sure.
            get { return Q.Axes; }
            set { Q.Axes = value; }
        }

        /// <summary>
        /// Is there an Aegis part attached to the robot tip when in this stance?
        /// </summary>
        public bool Holding
        {
            get { return Q.Holding; }
        }

        /// <summary>
        /// The standard inverse kinematics solution consists of the computation of
        /// 1) wrist position; 2) first three robot axes; 3) wrist orientation; 4) last three axes.
        /// </summary>
        public bool IsForwardK
        {
            get { return Q.IsForwardK; }
        }

        /// <summary>
        /// Gets/sets the part transform of the robot.  i.e. the part position and orientation
        /// relative to the robot tip.
        /// </summary>
        public Matrix3 PartXfm
        {
            get { return Matrix3.Wrap( Q.PartXfm ); }
            // Assigning null passes null to the engine and does not throw here.
            set { Q.PartXfm = value?.Q; }
        }

        /// <summary>
        /// The transform of the tip, if an Aegis (Robot head) type.  Otherwise, it is the
        /// transform of the last bone.  In particular, it is the transform of the Distal tip
        /// of the last bone.
        /// </summary>
        public Matrix3 WristToTip
        {
            get { return Matrix3.Wrap( Q.WristToTip ); }
        }

        /// <summary>
        /// The transform from the Base (which is ALWAYS at the origin) to the Distal tip
        /// of the first bone.
        /// </summary>
        public Matrix3 WristXfm
        {
            get { return Matrix3.Wrap( Q.WristXfm ); }
            set { Q.WristXfm = value?.Q; }
        }
    }
}
