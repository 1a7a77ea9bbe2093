/*
 * Enumerations for contour selection, corner handling, microjoints and piercing. Only
 * EContourFlags is a bit flag set, and its combined members are built from its single bits.
 */
using System;

namespace Flux.API
{
	[Flags]
	public enum EContourFlags
	{
		/// <summary>
		/// All has no bits set, so HasFlag(All) is true for every value.
		/// </summary>
		All= 0,
		Inner= 1,
		Outer= 2,
		Stable= 4,
		Unstable= 8,
		Colliding= 16,
		/// <summary>
		/// Combined values add bits: StableInner 5 is Stable 4 plus Inner 1, and CollidingOuter 18
		/// is 16 plus 2.
		/// </summary>
		StableInner= 5,
		StableOuter= 6,
		UnstableInner= 9,
		UnstableOuter= 10,
		CollidingInner= 17,
		CollidingOuter= 18,
	}

	public enum ECornerTreatment : short
	{
		DoNothing, 
		Rounding, 
		Looping, 
		Dwell, 
		Cool, 
		Stop, 
		Slowdown, 
		BevelSharpCorner, 
		BevelCylindricalRounding, 
		BevelConicalPoint, 
	}

	public enum ECornerDetours
	{
		None,
		Round,
		Loop,
		RoundLoop,
		LoopRound,
	}

	public enum EMicrojointType
	{
		Hard,
		Soft,
		Nano,
	}

	public enum EPierce : short
	{
		Normal, 
		None,  
		Gentle,  
		Quick, 	
		Cool, 
		Mark, 
		Tool,
		Peck, 
		Multi, 
		RampPower,  
		RampDuty,  
		RampFocus, 
		Power,  
		Jet,  
		Blow,  
		OilSpray,  
		SoapSpray,  
		Rapid,  

	}
}
