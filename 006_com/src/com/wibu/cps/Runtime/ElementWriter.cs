using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Mutable uint holder that starts at zero; the object form of ArrayFieldAccessor.
/// </summary>
public class ElementWriter
{
private uint value;
[SpecialName]
public uint MrWVgpsLgtQhaJmFsBDMA8X()
{
    return value;
}
public ElementWriter()
{
    wBB9Dt95MCwg486R7ZUuxJ4(0u);
}
[SpecialName]
public void wBB9Dt95MCwg486R7ZUuxJ4(uint value)
{
    this.value = value;
}
}
}
