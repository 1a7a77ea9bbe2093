using System;

namespace Flux.API
{
	/// <summary>
	/// Values are positional. Reliable3D is 11.
	/// </summary>
	public enum ELaserProcessTypes
	{
		Standard, 
		OxygenCutting, 
		HiLas, 
		HighSpeed, 
		CompressedAir, 
		NitroLinePlasma, 
		HighQuality, 
		BrightLine, 
		ThickLine, 
		ArgonCutting, 
		PrecisionCutting, 
		Reliable3D,
		// 11, For Cut only
	}

	public enum ELaserProcessSeq
	{
		Standard,
		MarkCut,
		PierceMarkCut,
	}

	/// <summary>
	/// Single bit values that may be ORed, for example FlyLine|NanoJoints = 17.
	/// </summary>
	[Flags]
	public enum ELaserProcessOptions
	{
		None = 0,
		FlyLine = 1, // (call $FLYLINE) is an option
		CoolLine = 2, // (call $COOLLINE) is an option
		BevelCut = 4, // (call $BEVELCUT) is an option along with 'Standard laser FP
		RedFlyLine = 8, // (call $REDFLYLINE) is an option
		NanoJoints = 16, // $NANOJOINTS is an option
		DeepEngrave = 32, // (call $DEEPENGRAVE/$DEEPENGRAVEDESC) is an option
	}

	public enum ELaserSeq
	{
		Partwise, // complete bounding of all contours in a part before moving to next part
		PartwiseNative, // Which ever part is close to laser head is cut first regardless of stable or unstble part then move on to either other parts in the lane
		InnerFirst, // complete inner contours of all the parts in lane before starting to cut first outer contour 
		SortByCC, // only applicable during cut ordering for parts in a lane. The parts are sorted by count of contours 
	}
}
