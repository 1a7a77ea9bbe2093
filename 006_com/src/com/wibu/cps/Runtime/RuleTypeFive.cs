namespace com.wibu.cps.Runtime
{
	/// <summary>
	/// Checks a FieldRecord: uints in slots 4, 6 and 10 and a byte vector in slot 8.
	/// </summary>
	public static class RuleTypeFive
	{
		public static bool IsValid(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.VerifyField(constraintId, 4, 4ul, 4ul, false) && reader.VerifyField(constraintId, 6, 4ul, 4ul, false) && reader.VerifyVector(constraintId, 8, 1ul, false) && reader.VerifyField(constraintId, 10, 4ul, 4ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
