/*
 * Belt sorting direction choices; Auto, value zero, is the default.
 */
namespace Flux.API
{
	public enum EBeltSortDir
	{
		Auto,
		XFirst,
		YFirst,
		Staggered,
	}
}
