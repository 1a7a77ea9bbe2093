using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// Key and sub-key pair that starts at zero; the object form of WordBlock.
/// </summary>
public class ItemKey
{
private uint key;
private ushort subKey;
[SpecialName]
public uint GetKey()
{
    return key;
}
[SpecialName]
public ushort GetSubKey()
{
    return subKey;
}
public ItemKey()
{
    SetKey(0u);
    SetSubKey(0);
}
[SpecialName]
public void SetKey(uint value)
{
    key = value;
}
[SpecialName]
public void SetSubKey(ushort value)
{
    subKey = value;
}
}
}
