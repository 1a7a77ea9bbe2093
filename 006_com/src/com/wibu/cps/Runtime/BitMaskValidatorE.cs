/*
 * Passes a constraint only if it exists, ValidateWith accepts it with FieldTable.IsValidHandle as
 * the per-field check, and it is enabled; evaluation stops at the first false.
 */
namespace com.wibu.cps.Runtime
{
	public static class BitMaskValidatorE
	{
		public static bool ValidateFlags(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.ValidateWith(constraintId, 4, new HandleValidator(FieldTable.IsValidHandle), false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
