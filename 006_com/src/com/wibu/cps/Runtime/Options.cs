using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Holds the 64 option bytes of a DetailsValue and starts zeroed.
/// </summary>
public class Options
{
private byte[] optionBytes;
[SpecialName]
public byte[] GetOptionBytes()
{
    return optionBytes;
}
public Options()
{
    SetOptionBytes(new byte[DetailsValue.Size]);
}
[SpecialName]
public void SetOptionBytes(byte[] value)
{
    optionBytes = value;
}
}
}
