/*
 * Same code as BitMaskValidatorA: presence, then MatchesMask with both mask arguments set to 4,
 * then enablement, stopping at the first false.
 */
namespace com.wibu.cps.Runtime
{
	public static class BitMaskValidatorB
	{
		public static bool ValidateFlags(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.MatchesMask(constraintId, 4, 4ul, 4ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
