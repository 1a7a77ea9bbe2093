namespace Flux.API
{
	/// <summary>
	/// Not marked Flags, but APPSETTING (3) equals KEEP2D|KEEP3D numerically. A bitwise test on 3
	/// matches both.
	/// </summary>
	public enum EGapFlags
	{
		KEEP2D = 1,
		KEEP3D = 2,
		APPSETTING = 3,
	}

	/// <summary>
	/// Ask is 0, so an unset strategy means asking.
	/// </summary>
	public enum EGAPStrategy
	{
		Ask,
		Keep3D, // bend from maximum size of all bend surfaces
		Keep2D, // bend from their flat length - '0' GAP
		NoAdjust, // don't adjust for gap at all
	}
}
