using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// The object form of FieldRecord: flag (slot 4), size (slot 6), the payload bytes (slot 8) and
/// count (slot 10). The numbers start at zero and the byte list starts null.
/// </summary>
public class RecordMessage
{
private uint flag;
private uint size;
private List<byte> payload;
private uint count;
[SpecialName]
public uint xc()
{
    return flag;
}
[SpecialName]
public void fP9nvkcQgz_XDLkia09O1K(uint value)
{
    flag = value;
}
[SpecialName]
public uint R4K_4nwEVLCXqMQEkMOrfS()
{
    return size;
}
[SpecialName]
public void zm9q_wEACYuLQEgs0LVdBg(uint value)
{
    size = value;
}
[SpecialName]
public List<byte> XY5Rz_wBVzFnYE3()
{
    return payload;
}
[SpecialName]
public void xd(List<byte> value)
{
    payload = value;
}
[SpecialName]
public uint xb()
{
    return count;
}
[SpecialName]
public void Nt0eJrTX7Ob7uOCYhUnN(uint value)
{
    count = value;
}
}
}
