using System;

namespace Flux.API
{
	/// <summary>
	/// TC_WRITE is 0 and is the default output.
	/// </summary>
	public enum EMarkOutputType
	{
		TC_WRITE, //Output as TC_WRITE command without conversion to e/pen (legacy mode). Default mode for V3, more flexible and fully editable in Flux.
		TC_LABEL_Text, //Output as TC_LABEL text, stored in mark database (range 500-1000), requires external mark ini file, Flux V3 in dxf_export only
		TC_LABEL_DMC, //Output as TC_LABEL datamatrix code, stored in mark database (range 500-1000), requires external mark ini file, Flux V3 in dxf_export only
		Geometry, //Output as geometry, with translation to mark path table (application orientated). Best support between versions.
	}

	/// <summary>
	/// Single bits that may be combined. Default is 0, meaning none.
	/// </summary>
	[Flags]
	public enum ESaveFX
	{
		Default= 0,
		NoThumbnail= 1,
		MMF= 2,
		Diagnostic = 4,
		Tandem = 8,
	}

	/// <summary>
	/// Not marked Flags, yet FSwitch1And2 (3) equals FSwitch1|FSwitch2. There is no 0 member, so an
	/// unset field holds an unnamed value.
	/// </summary>
	public enum EFootSwitch
	{
		FSwitch1 = 1,
		FSwitch2= 2,
		FSwitch1And2= 3
	}

	/// <summary>
	/// There is no 0 member. All is Code|Report = 3.
	/// </summary>
	[Flags]
	public enum EProgOutput
	{
		Code = 1,
		Report = 2,
		All = Code | Report
	}

	public enum ETab
	{
		None,
		Info,
		Sheets,
		Parts,
		Patterns,
		Summary,
		Last,
	}

	/// <summary>
	/// One bit per caller, so a set of callers can be ORed together. There is no 0 member.
	/// </summary>
	[Flags]
	public enum ELib
	{
		Console = 0x1, // FluxConsole.exe
		GUI = 0x02, // FluxGUIapp.exe
		FluxApp = 0x04, // FluxApp.exe
		FluxTest = 0x08, // FluxTest.exe
		RightAngle = 0x10, // RightAngle.exe and Right_angle.exe etc.
		External = 0x20, //I.e.unknown
		SDK = 0x40, // Any program using header files Machine_H or Models_h
		MouseHook = 0x80,
		Praxis = 0x100,
	}

	public enum ELType
	{
		Continuous,
		Dot,
		Dash,
		DashDot,
		Border,
		Center,
		Hidden,
		Dash2, // Fanuc Robotics builder
		DashDotDot, // Fanuc Robotics builder
		Phantom
	}

	public enum ETextMarkOrientation
	{
		Horizontal,
		Vertical,
		LongSide,
		ShortSide,
		LongestSegment,
	}

	public enum EMarker2D
	{
		ArrowEW,
		ArrowEWS,
		ArrowE,
		ArrowW,
		ArrowNEWS,
		Cross,
		Plus,
		CSMarker,
		TreFoil,
		Circle,
		TwoCircles,
		ArrowNS,
		ArcArrow
	}

	public enum EPointMarker2D
	{
		Circle,
		StrokedCircle,
		Cross,
		Plus,
		Square,
		StrokedSquare,
		Diamond,
		StrokedDiamond,
		Semicircle,
		CircleWithPlus,
		Triangle,
		DoubleTriangle
	}

	public enum EDraw
	{
		Points,
		LineStrip,
		LineLoop,
		Triangle,
		Quad,
		Lines,
		Beziers
	}

	/// <summary>
	/// The short backing type. Cut is 0 and is the default.
	/// </summary>
	public enum ECut : short
	{
		Cut,
		Vaporize,
		Mark,
		DotMark,
		DeepEngrave,
		DeepEngraveDescale,
	}

	public enum ERepFormat
	{
		HTML,
		PDF
	}

	/// <summary>
	/// None is 0, meaning no vaporization by default.
	/// </summary>
	public enum EVaporization
	{
		None,
		Pierce, // Vaporize at pierce points only
		PierceAndApproach, // Add approaches to pierce points
		FullPath, // Full vaporize gemoetry, without renaming
	}
}
