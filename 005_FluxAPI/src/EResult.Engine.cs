/*
 * Result codes for engine calls. Zero means success, values below one hundred are general
 * failures, and the later codes are grouped in blocks of one hundred.
 */
namespace Flux
{
	public enum EResult
	{
		OK = 0,
		/// <summary>
		/// Alias of OK with value zero, so checking either name gives the same result.
		/// </summary>
		Ok = OK,
		InternalError = 1,
		CodingError = 2,
		TurnedOff = 3,
		NoSolution = 4,
		FileNotFound = 5,
		InvalidFile = 6,
		NoLicense = 7,
		NullArgument = 8,
		InvalidStream = 9,
		IOError = 10,
		BadFilename = 11,
		Cancelled = 12,
		NoMachines = 13,
		/// <summary>
		/// Value 15 is declared before 14, so sorting by value differs from declaration order.
		/// </summary>
		NoMcLicense = 15,
		VersionMismatch = 14,

		NeedModel = 101,
		NotSheetMetalModel = 102,
		/// <summary>
		/// Shares value 102 with NotSheetMetalModel, so the two cannot be told apart at runtime,
		/// and converting 102 to text yields only one name.
		/// </summary>
		NeedBendTech = 102,
		NeedCutTech = 103,
		NeedDrawing = 104,
		IsAssembly = 105,

		NeedOneOuterContour = 201,
		InvalidBendline = 202,
		NoBendlines = 203,
		InvalidTopology = 204,
		FoldFailed = 205,
		BendsOverlapping = 206,
		MatlNotAssigned = 207,
		ThicknessNotSet = 208,

		NoBaseplane = 301,
		ModelHasLoops = 302,
		ModelDisjoint = 303,
		ToolHeightsDifferent = 304,
		SetupTooWide = 305,
		ToolInventoryInsufficient = 306,
		PartToolCollision = 307,
		TouchStrokesDifferent = 308,
		NeedSameMachine = 309,
		PartTooComplex = 310,
		NoValidBends = 311,
		NoPunchesOnTop = 312,

		NeedSurfaceModel = 401,
		CantConvertToSheetMetal = 402,
		PartTooThick = 403,
		NoBendSurfacesFound = 404,
		PartTooThin = 405,
		PartTooSmall = 406,

		NeedFoldTech = 501,
		InvalidSequence = 502,
		NoRobotConfigured = 503,
		PartTooBig = 504,

		NoLaserPage = 601,
		InvalidLayout = 602,
		InvalidBevelModel = 603,

		NoGripper = 701,
		MultipleSetups = 702,
		SkippedBends = 703,
		BendsWithoutSetups = 704,
		UnsupportedBumping = 705,

		NeedSolidShell = 801,
		NotTrimModel = 802,
	}
}
