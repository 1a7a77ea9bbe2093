/*
 * Wraps a one-field table whose only field is a 32-bit unsigned value, converted to and from an
 * OffsetHolder (aliased here as UintValue). Create or WriteValue opens a one-field table, adds the
 * value at writer index 0 and closes it into a ResultBox. ReadFromStream and ReadFrom bind a
 * FieldBuffer, after which Value and TrySetValue reach that field as slot 4.
 */
using System.Runtime.CompilerServices;
using UintValue = com.wibu.cps.Runtime.OffsetHolder;

using com.wibu.cps.Runtime;

namespace com.wibu.cps.Runtime;

public struct UintTable : IRecordHost
{
    private FieldBuffer buffer;

    [SpecialName]
    public IBitReader Stream()
    {
        return buffer.GetReader();
    }

    public static ResultBox<UintTable> Create(IBitWriter writer, UintValue source)
    {
        // A null source yields a default ResultBox, not a table holding 0.
        if (source == null)
        {
            return default(ResultBox<UintTable>);
        }
        return WriteValue(writer, source.GetValue());
    }

    public bool TrySetValue(uint value)
    {
        // The field is patched in place only when it was written. An absent field has no slot, so
        // false is returned and nothing changes.
        int num = buffer.GetFieldOffset(4);
        if (num != 0)
        {
            buffer.GetReader().WriteUInt32(num + buffer.GetPosition(), value);
            return true;
        }
        return false;
    }

    [SpecialName]
    public uint Value()
    {
        int num = buffer.GetFieldOffset(4);
        // Offset 0 means the field is absent; 0 is returned, so absent and stored 0 look alike.
        if (num == 0)
        {
            return 0u;
        }
        return buffer.GetReader().ReadUInt32(num + buffer.GetPosition());
    }

    public UintValue ToMessage() => CreateWriter();

    public UintValue CreateWriter()
    {
        UintValue result = new UintValue();
        WriteFields(result);
        return result;
    }

    public void WriteFields(UintValue target)
    {
        target.SetValue(Value());
    }

    public static UintTable ReadFrom(IBitReader reader, UintTable table)
    {
        // Follows the relative int at the current position; for example, position 12 holding 20
        // binds the table at 32.
        return table.InitializeFrom(reader.ReadInt32(reader.GetPosition()) + reader.GetPosition(), reader);
    }

    public static void SetBlockFlag(IBitWriter writer)
    {
        writer.StartTable(1);
    }

    public static ResultBox<UintTable> WrapResult(IBitWriter writer)
    {
        return new ResultBox<UintTable>(writer.EndTable());
    }

    public static void WriteValueField(IBitWriter writer, uint value)
    {
        // Writer index 0 is the field readers look up as slot 4.
        writer.AddUInt32(0, value, 0u);
    }

    public static UintTable ReadFromStream(IBitReader reader)
    {
        return UintTable.ReadFrom(reader, default(UintTable));
    }

    public void Initialize(int position, IBitReader reader)
    {
        buffer = new FieldBuffer(position, reader);
    }

    public UintTable InitializeFrom(int position, IBitReader reader)
    {
        // Being a struct, the bound table is returned as a copy that the caller must keep.
        Initialize(position, reader);
        return this;
    }

    public static void FailNotSupported()
    {
        RuntimeConstants.Touch();
    }

    public static ResultBox<UintTable> WriteValue(IBitWriter writer, uint value)
    {
        // Order matters: the table is opened, its one field added, then EndTable gives the offset
        // boxed by WrapResult.
        writer.StartTable(1);
        UintTable.WriteValueField(writer, value);
        return UintTable.WrapResult(writer);
    }
}
