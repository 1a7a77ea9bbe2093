using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Mutable int holder that starts at zero; the object form of IntFieldAccessor.
/// </summary>
public class IntRecord
{
private int value;
[SpecialName]
public int xr()
{
    return value;
}
public IntRecord()
{
    NFB0A5_dJRVXwp16k2qrAk1(0);
}
[SpecialName]
public void NFB0A5_dJRVXwp16k2qrAk1(int value)
{
    this.value = value;
}
}
}
