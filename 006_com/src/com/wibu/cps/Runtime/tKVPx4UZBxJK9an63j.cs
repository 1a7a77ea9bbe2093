using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// The payload of a RecordEntry in object form: an opcode and the object form of the table it
/// names. It starts with Instruction.None and no value.
/// </summary>
public class tKVPx4UZBxJK9an63j
{
private Instruction opcode;
private object value;
[SpecialName]
public Instruction m8bYOHQfgIEdjL()
{
    return opcode;
}
[SpecialName]
public void Y8xmrX7c8PslY1(Instruction value)
{
    opcode = value;
}
[SpecialName]
public void dpT1sJSwWfE_hkp(object value)
{
    this.value = value;
}
/// <summary>
/// Writes the payload table and returns its offset, 0 for a null value.
/// </summary>
public static int kt(IBitWriter writer, tKVPx4UZBxJK9an63j payload)
{
    return VariantUnion.PackValue(writer, payload.value);
}
}
}
