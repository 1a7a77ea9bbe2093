/*
 * Same code as BitMaskValidatorC: presence, then MatchesMask with both mask arguments set to 1,
 * then enablement, stopping at the first false; IsValid only forwards.
 */
namespace com.wibu.cps.Runtime
{
	public static class BitMaskValidatorD
	{
		public static bool IsValid(IFieldReader reader, uint constraintId) => ValidateFlags(reader, constraintId);

		public static bool ValidateFlags(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.MatchesMask(constraintId, 4, 1ul, 1ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
