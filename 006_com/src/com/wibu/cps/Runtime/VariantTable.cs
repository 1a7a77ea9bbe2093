/*
 * Reads and writes a two-field union table. Slot 4 holds a one-byte RecordCode kind, and slot 6
 * holds an offset to a payload table whose type depends on that kind. Writing runs ReadOptional,
 * which packs the payload with VariantUnion.Pack, then CreateWithType. CreateWithType opens the
 * table, records the payload offset and the kind, and closes it. Reading binds the buffer through
 * ReadFromStream; Kind then tells which typed Read accessor fits. Those accessors call GetTable
 * with .Value, so they throw InvalidOperationException when no payload is stored. WriteFields
 * copies the kind and its payload into a VariantObject.
 */
using System.Runtime.CompilerServices;

using com.wibu.cps.Runtime;
// The payload tables under the names of their kinds.
using InnerTable = com.wibu.cps.Runtime.ChallengeFieldAccessor;
using MessageBodyTable = com.wibu.cps.Runtime.BoolFieldAccessor;
using RequestWriter = com.wibu.cps.Runtime.ArrayFieldAccessor;
using SegmentTable = com.wibu.cps.Runtime.WireBlock;
using CodeTable = com.wibu.cps.Runtime.IntFieldAccessor;
using ServerInfoTable = com.wibu.cps.Runtime.BoolBlock;
using PayloadTable = com.wibu.cps.Runtime.FieldRecord;
using AuxTable = com.wibu.cps.Runtime.UintTable;
using DetailTable = com.wibu.cps.Runtime.ExtraDataTable;
using TimestampTable = com.wibu.cps.Runtime.HandleTable;
using AlertTable = com.wibu.cps.Runtime.FlagBlock;
using LicenseHeaderTable = com.wibu.cps.Runtime.WordBlock;

namespace com.wibu.cps.Runtime;

public struct VariantTable : IRecordHost
{
    private FieldBuffer buffer;

/// <summary>
/// Reads the payload as this type without checking Kind, so callers pick the accessor from Kind
/// first.
/// </summary>
public LicenseHeaderTable ReadLicenseHeader()
{
	return this.GetTable<LicenseHeaderTable>().Value;
}

/// <summary>
/// Returns a bound copy of this struct; the caller must use the returned value.
/// </summary>
public VariantTable InitializeTable(int position, IBitReader reader)
{
	Initialize(position, reader);
	return this;
}

public BoolField ReadCheckResult()
{
	return this.GetTable<BoolField>().Value;
}

public ServerInfoTable ReadServerInfo()
{
	return this.GetTable<ServerInfoTable>().Value;
}

public static void SetKind(IBitWriter writer, RecordCode code)
{
	// Writer index 0 becomes the slot-4 kind byte that Kind reads back.
	writer.AddByte(0, (byte)code, 0);
}

public MessageBodyTable ReadMessageBody()
{
	return this.GetTable<MessageBodyTable>().Value;
}

[SpecialName]
public IBitReader Stream()
{
	return this.buffer.GetReader();
}

public AlertTable ReadAlert()
{
	return this.GetTable<AlertTable>().Value;
}

public static void SetBlockFlag(IBitWriter writer)
{
	writer.StartTable(2);
}

    public void Initialize(int position, IBitReader reader)
    {
        buffer = new FieldBuffer(position, reader);
    }

public PayloadTable ReadPayload()
{
	return this.GetTable<PayloadTable>().Value;
}

/// <summary>
/// A fresh VariantUnion is always set and given the kind, even for None. Only the listed codes also
/// get a value.
/// </summary>
public void WriteFields(VariantObject target)
{
	target.SetVariant(new VariantUnion());
	target.GetVariant().SetCode(this.Kind());
	// Each code maps to one payload table type. For example, Code8 reads slot 6 as a UintTable and
	// its ToMessage gives an OffsetHolder.
	switch (this.Kind())
	{
	// None, or any code without a case, leaves the union with its code but no value.
	default:
		return;
	case RecordCode.Code1:
		// A missing payload is passed on as a null value rather than an empty message.
		target.GetVariant().SetValue(this.GetTable<InnerTable>().HasValue ? this.GetTable<InnerTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code2:
		target.GetVariant().SetValue(this.GetTable<MessageBodyTable>().HasValue ? this.GetTable<MessageBodyTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code3:
		target.GetVariant().SetValue(this.GetTable<RequestWriter>().HasValue ? this.GetTable<RequestWriter>().Value.ToMessage() : null);
		return;
	case RecordCode.Code4:
		target.GetVariant().SetValue(this.GetTable<SegmentTable>().HasValue ? this.GetTable<SegmentTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code5:
		target.GetVariant().SetValue(this.GetTable<CodeTable>().HasValue ? this.GetTable<CodeTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code6:
		target.GetVariant().SetValue(this.GetTable<ServerInfoTable>().HasValue ? this.GetTable<ServerInfoTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code7:
		target.GetVariant().SetValue(this.GetTable<PayloadTable>().HasValue ? this.GetTable<PayloadTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code8:
		target.GetVariant().SetValue(this.GetTable<AuxTable>().HasValue ? this.GetTable<AuxTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code9:
		target.GetVariant().SetValue(this.GetTable<DetailTable>().HasValue ? this.GetTable<DetailTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code10:
		target.GetVariant().SetValue(this.GetTable<CounterTable>().HasValue ? this.GetTable<CounterTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code11:
		target.GetVariant().SetValue(this.GetTable<TimestampTable>().HasValue ? this.GetTable<TimestampTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code12:
		target.GetVariant().SetValue(this.GetTable<AlertTable>().HasValue ? this.GetTable<AlertTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code13:
		target.GetVariant().SetValue(this.GetTable<LicenseHeaderTable>().HasValue ? this.GetTable<LicenseHeaderTable>().Value.ToMessage() : null);
		return;
	case RecordCode.Code14:
		target.GetVariant().SetValue(this.GetTable<BoolField>().HasValue ? this.GetTable<BoolField>().Value.ToMessage() : null);
		return;
	case RecordCode.Code15:
		target.GetVariant().SetValue(this.GetTable<RootTable>().HasValue ? this.GetTable<RootTable>().Value.ToMessage() : null);
		break;
	}
}

public TimestampTable ReadTimestamp()
{
	return this.GetTable<TimestampTable>().Value;
}

/// <summary>
/// The int at the reader's position is relative to it; position 4 holding 12 binds the table at 16.
/// </summary>
public static VariantTable ReadFrom(IBitReader reader, VariantTable table)
{
	return table.InitializeTable(reader.ReadInt32(reader.GetPosition()) + reader.GetPosition(), reader);
}

public DetailTable ReadDetail()
{
	return this.GetTable<DetailTable>().Value;
}

public CounterTable ReadCounter()
{
	return this.GetTable<CounterTable>().Value;
}

/// <summary>
/// The value is the payload position from VariantUnion.Pack, written at writer index 1, which
/// GetTable reads as slot 6. ReadOptional passes 0 when the source has no variant.
/// </summary>
public static void SetLength(IBitWriter writer, int length)
{
	// The payload's offset, stored relative to its field so GetTable can follow it.
	writer.AddOffset(1, length, 0);
}

public static void FailNotSupported()
{
	RuntimeConstants.Touch();
}

/// <summary>
/// Builds a new VariantObject and fills it through WriteFields, so the result never shares a union
/// with another call.
/// </summary>
public VariantObject CreateWriter()
{
	VariantObject result = new VariantObject();
	this.WriteFields(result);
	return result;
}

public InnerTable ReadInner()
{
	return this.GetTable<InnerTable>().Value;
}

    public static ResultBox<VariantTable> WrapResult(IBitWriter writer)
    {
        return new ResultBox<VariantTable>(writer.EndTable());
    }

public SegmentTable ReadSegment()
{
	return this.GetTable<SegmentTable>().Value;
}

[SpecialName]
public RecordCode Kind()
{
	// An absent kind field reads as RecordCode.None.
	int num = this.buffer.GetFieldOffset(4);
	if (num == 0)
	{
		return RecordCode.None;
	}
	// The stored byte is cast unchecked, so a byte outside the enum's named values still comes
	// back as a RecordCode.
	return (RecordCode)this.buffer.GetReader().ReadByte(num + this.buffer.GetPosition());
}

    public static VariantTable ReadFromStream(IBitReader reader)
    {
        return VariantTable.ReadFrom(reader, default(VariantTable));
    }

    /// <summary>
    /// The payload must already be written, since only its position is recorded here. The offset is
    /// added before the kind, then the table is closed.
    /// </summary>
    public static ResultBox<VariantTable> CreateWithType(IBitWriter writer, RecordCode code, int length)
    {
        VariantTable.SetBlockFlag(writer);
        VariantTable.SetLength(writer, length);
        VariantTable.SetKind(writer, code);
        return VariantTable.WrapResult(writer);
    }

    /// <summary>
    /// Writes, despite the name. A null source gives a default box, and a source without a variant
    /// gets kind None and payload offset 0.
    /// </summary>
    public static ResultBox<VariantTable> ReadOptional(IBitWriter writer, VariantObject source)
{
	if (source == null)
	{
		return default(ResultBox<VariantTable>);
	}
	RecordCode code = (source.GetVariant() != null) ? source.GetVariant().GetCode() : RecordCode.None;
	// Pack runs before CreateWithType opens the table, so the payload is complete before the union
	// table starts.
	int num = (source.GetVariant() != null) ? VariantUnion.Pack(writer, source.GetVariant()) : 0;
	return VariantTable.CreateWithType(writer, code, num);
}

public AuxTable ReadAux()
{
	return this.GetTable<AuxTable>().Value;
}

public RequestWriter ReadSpecial()
{
	return this.GetTable<RequestWriter>().Value;
}

public CodeTable ReadCode()
{
	return this.GetTable<CodeTable>().Value;
}

    /// <summary>
    /// Follows the slot-6 offset to a K table and returns null when it is absent. K is not checked
    /// against Kind, so a wrong K reads the payload bytes as the wrong table type.
    /// </summary>
    public K? GetTable<K>() where K : struct, IRecordHost
    {
        int num = this.buffer.GetFieldOffset(6);
        if (num == 0)
        {
            return default(K?);
        }
        return new K?(this.buffer.ReadTable<K>(num + this.buffer.GetPosition()));
    }

public RootTable ReadRoot()
{
	return this.GetTable<RootTable>().Value;
}
}
