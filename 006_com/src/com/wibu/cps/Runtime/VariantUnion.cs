using System;
using System.Runtime.CompilerServices;
namespace com.wibu.cps.Runtime
{
/// <summary>
/// The payload of a VariantObject: a kind code and the object form of the table it names. The
/// value is null until set.
/// </summary>
public class VariantUnion
{
private RecordCode code;
private object value;
[SpecialName]
public RecordCode GetCode()
{
    return code;
}
[SpecialName]
public void SetCode(RecordCode value)
{
    code = value;
}
[SpecialName]
public object GetValue()
{
    return value;
}
[SpecialName]
public void SetValue(object value)
{
    this.value = value;
}
/// <summary>
/// Writes the payload table and returns its offset, 0 for a null value.
/// </summary>
public static int Pack(IBitWriter writer, VariantUnion union)
{
    return PackValue(writer, union.GetValue());
}
/// <summary>
/// The value's type picks the table it is written as; RecordEntry's payloads go the same way.
/// </summary>
internal static int PackValue(IBitWriter writer, object value)
{
    switch (value)
    {
    case null:
        return 0;
    case FlagState state:
        return BoolBlock.WrapBuilder(writer, state).Offset;
    case BoolRecord record:
        return BoolFieldAccessor.WrapOptional(writer, record).Offset;
    case CallbackHolder holder:
        return ChallengeFieldAccessor.WrapRecordOptional(writer, holder).Offset;
    case FlagBuilder builder:
        return FlagBlock.WrapBuilder(writer, builder).Offset;
    case IntRecord record:
        return IntFieldAccessor.WrapRecordOptional(writer, record).Offset;
    case ElementWriter element:
        return ArrayFieldAccessor.CreateOptional(writer, element).Offset;
    case ItemKey itemKey:
        return WordBlock.WrapBuilder(writer, itemKey).Offset;
    case ByteSequence sequence:
        return WireBlock.ReadFromSource(writer, sequence).Offset;
    case ValueMessage message:
        return BoolField.ReadFromMessage(writer, message).Offset;
    case OffsetHolder holder:
        return UintTable.Create(writer, holder).Offset;
    case UInt64Holder holder:
        return HandleTable.Create(writer, holder).Offset;
    case CryptoContext context:
        return ExtraDataTable.Create(writer, context).Offset;
    case RecordMessage message:
        return FieldRecord.Encode(writer, message).Offset;
    case CounterState2 state:
        return CounterTable.Create(writer, state).Offset;
    case RuntimeBase empty:
        return RootTable.Create(writer, empty).Offset;
    default:
        throw new ArgumentException("No record table for " + value.GetType());
    }
}
}
}
