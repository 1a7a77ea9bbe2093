/*
 * Static checks that combine IFieldReader calls with &&, so each later call runs only when every
 * earlier one returned true. Both Int32 rules are identical, and the extended rule makes two ve
 * calls with different arguments.
 */
using System.Runtime.CompilerServices;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public static class Int32FieldChecker
{
public static bool IsValidInt32Field(IFieldReader reader, uint field)
{
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.ve(field, 4, 4ul, 4ul, false) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
public static class ExtendedFieldValidator
{
public static bool IsValidExtendedField(IFieldReader reader, uint field)
{
    // Passes only when the field meets both ve checks, 4/16/1 and 6/64/1, between the two shared
    // calls.
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.ve(field, 4, 16ul, 1ul, false) && reader.ve(field, 6, 64ul, 1ul, false) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
public static class Int32FieldRule
{
public static bool IsValidInt32Field(IFieldReader reader, uint field)
{
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.ve(field, 4, 4ul, 4ul, false) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
}
