/*
 * Choices for handling open polylines and for converting splines into lines or arcs.
 */
namespace Flux.API
{
	public enum EOpenPlineProcess
	{
		None,
		Mark,
		Cut,
		ByLayer,
	}

	public enum ESplineConvert
	{
		Off,
		Lines,
		Arcs
	}
}
