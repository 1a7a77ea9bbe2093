namespace com.wibu.cps.Runtime
{
	/// <summary>
	/// Checks a WordBlock: a uint in slot 4 and a ushort in slot 6.
	/// </summary>
	public static class RuleTypeEight
	{
		public static bool IsValid(IFieldReader reader, uint constraintId)
		{
			return reader.HasConstraint(constraintId) && reader.VerifyField(constraintId, 4, 4ul, 4ul, false) && reader.VerifyField(constraintId, 6, 2ul, 2ul, false) && reader.IsConstraintEnabled(constraintId);
		}
	}
}
