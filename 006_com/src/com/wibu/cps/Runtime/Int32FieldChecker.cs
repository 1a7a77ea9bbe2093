/*
 * Passes a constraint only if it exists, ValidateWith accepts it through FieldTable.IsValidHandle,
 * and it is enabled; this is the same code as BitMaskValidatorE.
 */
namespace com.wibu.cps.Runtime
{
	public static class Int32FieldChecker
	{
		public static bool IsValidInt32Field(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.ValidateWith(constraintId, 4, new HandleValidator(FieldTable.IsValidHandle), false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
