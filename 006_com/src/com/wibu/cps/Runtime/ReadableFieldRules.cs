/*
 * A field counts as readable when both IFieldReader checks pass, the second running only after the
 * first succeeds.
 */
using System.Runtime.CompilerServices;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public static class ReadableFieldRules
{
public static bool IsReadableField(IFieldReader reader, uint field)
{
    return reader.LR4SJB6ePHGw2r87BtPMJn(field) && reader.TzTm_iQBjAUs4ByfPFKv(field);
}
}
}
