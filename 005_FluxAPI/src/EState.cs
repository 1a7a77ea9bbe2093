/*
 * Problem flags, one bit each, so several can be reported at once. OK, zero, means no bit is set.
 */
using System;

namespace Flux.API
{
	[Flags]
	public enum EState
	{
		OK = 0,
		Overtravel = 0x1,
		PartCrash = 0x2,
		SheetMissed = 0x4,
		ArmCrash = 0x8,
		DSFrameCrash = 0x10,
		TooShort = 0x20,
		UnevenTop = 0x40,
		StripperCrash = 0x80,
		StripperTooFar = 0x100,
		Z3Gripper = 0x200,
		HeadFrameCrash = 0x400,
		HeadOtherPartCrash = 0x800,
		CenterSuctionMissed = 0x1000,
		GaugeError = 0x2000,
		TooLongForTX1Centering = 0x4000,
		CentralModuleOut = 0x8000,
		PartOrHeadRotationCrash = 0x10000,	// From realease 703 onwards
		UnevenBottom = 0x20000,
		/// <summary>
		/// The bit just above UnevenBottom, so every listed problem bit lies below it.
		/// </summary>
		Last = 0x40000
	}
}
