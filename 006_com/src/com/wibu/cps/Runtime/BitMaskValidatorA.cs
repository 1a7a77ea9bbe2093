/*
 * Passes a constraint only if it exists, MatchesMask accepts it with both mask arguments set to 4,
 * and it is enabled; evaluation stops at the first false.
 */
namespace com.wibu.cps.Runtime
{
	public static class BitMaskValidatorA
	{
		public static bool ValidateFlags(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.MatchesMask(constraintId, 4, 4ul, 4ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
