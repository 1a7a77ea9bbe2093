/*
 * Same sequence as the Int32 check but with ve given 8 for both size arguments, stopping at the
 * first failed call.
 */
using System.Runtime.CompilerServices;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public static class Int64FieldValidator
{
public static bool IsValidInt64Field(IFieldReader reader, uint field)
{
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.ve(field, 4, 8ul, 8ul, false) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
}
