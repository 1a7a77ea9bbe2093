/*
 * Reports whether a field passes LR4SJB6ePHGw2r87BtPMJn, ve with 4/4/4 and TzTm_iQBjAUs4ByfPFKv,
 * stopping at the first failure.
 */
using System.Runtime.CompilerServices;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public static class Int32FieldValidator
{
public static bool IsValidInt32Field(IFieldReader reader, uint field)
{
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.ve(field, 4, 4ul, 4ul, false) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
}
