namespace Flux.API
{
	/// <summary>
	/// Default is 0, so an uninitialised field selects Default rather than KFactor.
	/// </summary>
	public enum EBendCalc
	{
		Default, //	Undefined - maintain the default bend calculation method
		KFactor,
	}

	/// <summary>
	/// AutoCompute is 0 and is therefore the value of any unset field. Entries marked for certain
	/// machines are not guarded here.
	/// </summary>
	public enum EBendSafety
	{
		AutoCompute, // Use this do always pick the ideal safety height
		Normal,
		Box, //Only certain machines
		NormalStop,
		BoxStop, //Only certain machines
		None,
		NoneStop,
		Gauge, //Only certain machines
		GaugeStop, //Only certain machines
		BoxGauge, //Only certain machines
		BoxGaugeStop, //Only certain machines
	}

	public enum EBend
	{
		Normal,
		NoVacuum,
		NoSupport,
	}

	public enum EChooseCCBy
	{
		Maximum,
		Average,
		Area,
	}

	/// <summary>
	/// None is 0 and is the default when no cell is chosen.
	/// </summary>
	public enum EBendCell
	{
		None, // No specific cell ( meant for FBDeclare() with no part fed in
		BM150,
		BM60,
		CELL7000,
		FanucX,
		FC10,
		FC50,
	}

	/// <summary>
	/// Unknown is 0, which is distinct from None (1), so an unset value can be told apart from an
	/// explicit "no flip".
	/// </summary>
	public enum EHandlingFlip
	{
		Unknown,
		None,
		Bump,
		RotateL,
		RotateR,
		Rotate180,
		Flip,
	}
}
