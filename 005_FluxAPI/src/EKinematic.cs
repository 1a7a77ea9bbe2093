/*
 * Kinematics direction, with Inverse pinned to zero and Forward to one.
 */
namespace Flux.API
{
	public enum EKinematic
	{
		Inverse = 0,
		Forward = 1
	}
}
