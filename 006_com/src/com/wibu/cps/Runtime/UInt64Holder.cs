/*
 * Holds a single ulong, read by GetValue and set by SetValue; it starts at 0.
 */
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
public class UInt64Holder
{
private ulong value;
[SpecialName]
public ulong GetValue()
{
    return value;
}
public UInt64Holder()
{
    SetValue(0ul);
}
[SpecialName]
public void SetValue(ulong value)
{
    this.value = value;
}
}
}
