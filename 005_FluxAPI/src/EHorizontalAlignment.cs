/*
 * Horizontal alignment stored in one byte; Center, value zero, is the default.
 */
namespace Flux.API
{
	public enum EHorizontalAlignment : byte
	{
		Center, Left, Right
	}
}
