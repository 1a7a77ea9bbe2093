/*
 * Holds a single uint, read by GetValue and set by SetValue; it starts at 0.
 */
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
public class OffsetHolder
{
private uint value;
[SpecialName]
public uint GetValue()
{
    return value;
}
public OffsetHolder()
{
    SetValue(0u);
}
[SpecialName]
public void SetValue(uint value)
{
    this.value = value;
}
}
}
