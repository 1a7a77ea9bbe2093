/*
 * Passes a constraint only if it exists, MatchesMask accepts it with both mask arguments set to 1,
 * and it is enabled, stopping at the first false.
 */
namespace com.wibu.cps.Runtime
{
	public static class BitMaskValidatorC
	{
		/// <summary>
		/// IsValid only forwards to ValidateFlags, so the two always agree.
		/// </summary>
		public static bool IsValid(IFieldReader reader, uint constraintId) => ValidateFlags(reader, constraintId);

		public static bool ValidateFlags(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.MatchesMask(constraintId, 4, 1ul, 1ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
