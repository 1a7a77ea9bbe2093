using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Byte list that starts null; the object form of WireBlock.
/// </summary>
public class ByteSequence
{
private System.Collections.Generic.List<byte> bytes;
[SpecialName]
public System.Collections.Generic.List<byte> GetBytes()
{
    return bytes;
}
public ByteSequence()
{
    SetBytes(null);
}
[SpecialName]
public void SetBytes(System.Collections.Generic.List<byte> value)
{
    bytes = value;
}
}
}
