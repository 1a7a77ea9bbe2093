namespace com.wibu.cps.Runtime
{
	/// <summary>
	/// Checks a WireBlock: a table whose slot 4 holds a byte vector.
	/// </summary>
	public static class FieldTable
	{
		public static bool IsValid(IFieldReader reader, uint handle) => IsValidHandle(reader, handle);

		public static bool IsValidHandle(IFieldReader reader, uint handle)
		{
			return reader.HasConstraint(handle) && reader.VerifyVector(handle, 4, 1ul, false) && reader.IsConstraintEnabled(handle);
		}
	}
}
