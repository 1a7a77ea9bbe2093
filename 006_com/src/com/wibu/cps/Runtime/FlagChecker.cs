/*
 * Reports true only if the field exists, passes VerifyField and reads as set, checked in that
 * order with short-circuiting.
 */
namespace com.wibu.cps.Runtime;

public static class FlagChecker
{
	public static bool IsAllowed(IFieldReader reader, uint field) => IsFlagSet(reader, field);

	public static bool IsFlagSet(IFieldReader reader, uint field)
	{
		return reader.HasField(field) && reader.VerifyField(field, 4, 1uL, 1uL, false) && reader.IsFieldSet(field);
	}
}
