/*
 * Wraps the engine's bend-cell simulation stages (deposit, regrip and pickup) in API classes. Each
 * wrapper passes its engine object to the BSimStage base, which keeps it as Q0. Each one also
 * delegates ToString, GetHashCode and Equals to that object, so two wrappers over the same engine
 * stage compare equal. Code outside the assembly gets instances only through the internal Wrap
 * factories. BCPickup also exposes the pickup transforms and tests whether the resting part is
 * flipped against the baseplane normal.
 */
using System;
using System.Collections.Immutable;

namespace Flux.API
{
	public class BCDeposit : BSimStage
	{
		private readonly Flux.BCDeposit Q;

		private BCDeposit(Flux.BCDeposit q) : base(q)
		 => Q = q;

        /// <summary>
        /// Every call builds a fresh wrapper, so compare wrappers with Equals rather than by
        /// reference.
        /// </summary>
        internal static  BCDeposit Wrap(Flux.BCDeposit	q)	=> new(q);

		public override string	ToString()		=> Q.ToString();
		public override int		GetHashCode()	=> Q.GetHashCode();
		public override bool	Equals(object	obj)	=> obj is BCDeposit w && w.Q.Equals(Q);
	}

	public class BCRegrip : BSimStage
	{
		public enum EKind { RegripStn, Clamping, PostBend }

		private readonly Flux.BCRegrip Q;

		private BCRegrip(Flux.BCRegrip q) : base(q)
		 => Q = q;

        internal static  BCRegrip Wrap(Flux.BCRegrip	q)	=> new(q);

		public override string	ToString()		=> Q.ToString();
		public override int		GetHashCode()	=> Q.GetHashCode();
		public override bool	Equals(object	obj)	=> obj is BCRegrip w && w.Q.Equals(Q);

		/// <summary>
		/// A new BendOp wrapper is created on each read of this property.
		/// </summary>
		public BendOp Op => BendOp.Wrap(Q.Op);
	}

	public class BCPickup : BSimStage
	{
		private Flux.BCPickup Q;

		private BCPickup(Flux.BCPickup q) : base(q)
		 => Q = q;

        internal static  BCPickup Wrap(Flux.BCPickup	q)	=> new(q);

		public override string	ToString()		=> Q.ToString();
		public override int		GetHashCode()	=> Q.GetHashCode();
		public override bool	Equals(object	obj)	=> obj is BCPickup w && w.Q.Equals(Q);

		public BCellTech	Cell			=> BCellTech.Wrap(Q.Cell);
		/// <summary>
		/// Both setters pass value?.Q, so assigning null stores null on the engine stage.
		/// </summary>
		public Matrix3		GripperHoldXfm	{ get => Matrix3.Wrap(Q.GripperHoldXfm); set => Q.GripperHoldXfm = value?.Q; }
		public Matrix3		PartRestXfm		{ get => Matrix3.Wrap(Q.PartRestXfm); set => Q.PartRestXfm = value?.Q; }
		public bool			IsPartFlipped	{
			get {
				var Mdl = Q.Tech.Model;
				// An assembly pose sheet of the owning model supplies the baseplane's placement in
				// model coordinates.
				var posSheet	= new PoseSheet(Mdl, PoseSheet.ETech.Assembly, true);
				var bsPlane		= Mdl.Baseplane;
				// The baseplane handle is composed with its pose-sheet transform, and the Z axis
				// of the result is taken as the baseplane normal.
				var normMC	= bsPlane.HandleCS * posSheet[(Flux.E3Thick)bsPlane].XfmToMC;
				var normWC	= normMC.VecZ;
				// Every component is negated, which reverses the normal entirely.
				if (bsPlane.IsFlipped) { normWC.X *= -1; normWC.Y *= -1; normWC.Z *= -1; } 	// i.e. negate

				// The part's resting Z axis is tested against the normal, which is reversed above
				// when the baseplane itself is flipped.
				return Q.PartRestXfm.ToCS().VecZ.Opposing(normWC);
			}
		}
	}
}

namespace Flux.API
{
	/// <summary>
	/// Base wrapper of a bend-cell simulation stage; Q0 is the engine stage shared by the derived
	/// wrappers.
	/// </summary>
	public class BSimStage
	{
		/// <summary>
		/// Equality and hashing of every derived wrapper rest on this engine stage.
		/// </summary>
		internal readonly Flux.BSimStage Q0;

		protected internal BSimStage(Flux.BSimStage q) => Q0 = q;

		public override string	ToString()		=> Q0.ToString();
		public override int		GetHashCode()	=> Q0.GetHashCode();
		public override bool	Equals(object	obj)	=> obj is BSimStage w && w.Q0.Equals(Q0);
	}
}
