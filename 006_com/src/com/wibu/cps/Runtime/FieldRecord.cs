/*
 * Two structs that write records through an IBitWriter and read them back through a FieldBuffer
 * positioned over an IBitReader. For writing, a caller first emits any byte payload to get its
 * RecordKey, then starts the record, fills its slots and wraps the writer's result in a ResultBox.
 * For reading, Load or Initialize must run before any accessor, because every accessor goes
 * through the buffer field. Each accessor asks buffer.ug for a slot offset and returns 0 or false
 * when that offset is 0, and the TrySet methods write only when the slot is already present.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using com.wibu.cps.Runtime;
namespace com.wibu.cps.Runtime
{
public struct FieldRecord : IRecordHost
{
/// <summary>
/// A null message gives a default ResultBox and nothing is written; when XY5Rz_wBVzFnYE3() is null
/// the key stays default and no payload bytes are emitted.
/// </summary>
public static ResultBox<FieldRecord> Encode(IBitWriter writer, RecordMessage message)
{
    if (message == null)
        return default(ResultBox<FieldRecord>);
    RecordKey key;
    key = default(RecordKey);
    if (message.XY5Rz_wBVzFnYE3() != null)
    {
        byte[] payload = message.XY5Rz_wBVzFnYE3().ToArray();
        // The payload is written before BuildRecord because its returned key becomes one of the
        // record's slot values.
        key = WriteReversedBytes(writer, payload);
    }
    return BuildRecord(writer, message.xc(), message.R4K_4nwEVLCXqMQEkMOrfS(), key, message.xb());
}
private FieldBuffer buffer;
[SpecialName]
public uint ReadLengthField()
{
    // Slot 4 is read as a uint at the record's base position plus the offset; an absent slot reads
    // as 0 rather than failing.
    int offset = buffer.ug(4);
    if (offset == 0)
        return 0;
    return buffer.BA0OgwOIXDC1().XH3mOxibSNZ4t(offset + buffer.Y5Q0C6cTj3PyDe_6());
}
[SpecialName]
public uint ReadCountField()
{
    int offset = buffer.ug(6);
    if (offset == 0)
        return 0;
    return buffer.BA0OgwOIXDC1().XH3mOxibSNZ4t(offset + buffer.Y5Q0C6cTj3PyDe_6());
}
[SpecialName]
public uint ReadTrailerLength()
{
    int offset = buffer.ug(10);
    if (offset == 0)
        return 0;
    return buffer.BA0OgwOIXDC1().XH3mOxibSNZ4t(offset + buffer.Y5Q0C6cTj3PyDe_6());
}
[SpecialName]
public int ReadCount()
{
    int offset = buffer.ug(8);
    if (offset == 0)
        return 0;
    // Unlike the uint readers, this returns buffer.ua(offset) directly, without adding the base
    // position.
    return buffer.ua(offset);
}
public byte[] GetPayloadBytes()
{
    return buffer.MrYhDLq35CeaG7pEXsug_q5<byte>(8);
}
public static FieldRecord CreateEmpty(IBitReader reader)
{
    return ReadRecord(reader, new FieldRecord());
}
/// <summary>
/// Emits the bytes last to first: for data {1, 2, 3} the writer receives 3, then 2, then 1, after
/// yk9KIrFVPyxSIl0LS is given the length 3.
/// </summary>
public static RecordKey WriteReversedBytes(IBitWriter writer, byte[] data)
{
    writer.yk9KIrFVPyxSIl0LS(1, data.Length, 1);
    for (int index = data.Length - 1; index >= 0; --index)
    {
        writer.tq(data[index]);
    }
    return writer.NThdWOUtNphqUB9();
}
public byte ReadByteAt(int index)
{
    // Returns 0 when slot 8 is absent; otherwise reads the byte at the slot's resolved start plus
    // index.
    int offset = buffer.ug(8);
    if (offset == 0)
        return 0;
    return buffer.BA0OgwOIXDC1().UftBUXLyL(buffer.MCLlsEilc3A7a6(offset) + index);
}
public bool TrySetByteAt(int index, byte value)
{
    int offset = buffer.ug(8);
    // Only an existing slot can be overwritten; when the slot is absent nothing is written and
    // false is returned.
    if (offset != 0)
    {
        buffer.BA0OgwOIXDC1().pj(buffer.MCLlsEilc3A7a6(offset) + index, value);
        return true;
    }
    return false;
}
public static RecordKey WriteSegment(IBitWriter writer, ArraySegment<byte> data)
{
    writer.yk9KIrFVPyxSIl0LS(1, data.Count, 1);
    writer.sblAeNG7O<byte>(data);
    return writer.NThdWOUtNphqUB9();
}
public ArraySegment<byte>? ReadSegment()
{
    return buffer.uh(8);
}
public static RecordKey WriteBytes(IBitWriter writer, byte[] data)
{
    writer.yk9KIrFVPyxSIl0LS(1, data.Length, 1);
    writer.VAlELoK5j<byte>(data);
    return writer.NThdWOUtNphqUB9();
}
public static RecordKey WriteBlock(IBitWriter writer, nint data, int length)
{
    writer.yk9KIrFVPyxSIl0LS(1, length, 1);
    writer.lNBGWtkB2<byte>(data, length);
    return writer.NThdWOUtNphqUB9();
}
/// <summary>
/// Copies the record into the message: two uints, then a new list passed to xd, to which the loop
/// appends ReadCount() bytes read one by one, then the trailer value.
/// </summary>
public void SaveTo(RecordMessage message)
{
    message.fP9nvkcQgz_XDLkia09O1K(ReadLengthField());
    message.zm9q_wEACYuLQEgs0LVdBg(ReadCountField());
    message.xd(new List<byte>());
    // ReadCount() is evaluated again on each pass, and an absent slot 8 gives a count of 0, so no
    // bytes are appended.
    for (int index = 0; index < ReadCount(); index++)
    {
        message.XY5Rz_wBVzFnYE3().Add(ReadByteAt(index));
    }
    message.Nt0eJrTX7Ob7uOCYhUnN(ReadTrailerLength());
}
public RecordMessage ToMessage() => ToBuffer();
public RecordMessage ToBuffer()
{
    RecordMessage message = new RecordMessage();
    SaveTo(message);
    return message;
}
/// <summary>
/// Starts a four-slot record and fills the slots in the order count, tag, size, flag (writer
/// indexes 3, 2, 1, 0) before wrapping.
/// </summary>
public static ResultBox<FieldRecord> BuildRecord(IBitWriter writer, uint flag, uint size, RecordKey key, uint count)
{
    writer.NJm_K7WtfscxacmC(4);
    WriteCount(writer, count);
    WriteTag(writer, key);
    WriteSize(writer, size);
    WriteFlag(writer, flag);
    return WrapRecord(writer);
}
public static ResultBox<FieldRecord> WrapRecord(IBitWriter writer)
{
    return new ResultBox<FieldRecord>(writer.NS92NVtk1mZ9_m());
}
public static void WriteTag(IBitWriter writer, RecordKey key)
{
    writer.to(2, key.Value, 0);
}
/// <summary>
/// The record's position is derived from the reader's current state and handed to Load, which binds
/// a fresh FieldBuffer.
/// </summary>
public static FieldRecord ReadRecord(IBitReader reader, FieldRecord record)
{
    return record.Load(reader.cwOVYLxWiZbf(reader.ph()) + reader.ph(), reader);
}
[SpecialName]
public IBitReader Stream()
{
    return buffer.BA0OgwOIXDC1();
}
public FieldRecord Load(int position, IBitReader reader)
{
    Initialize(position, reader);
    return this;
}
/// <summary>
/// These three setters overwrite the uints at slots 10, 6 and 4 and return false without writing
/// when the slot is absent.
/// </summary>
public bool TrySetValueAt10(uint value)
{
    int offset = buffer.ug(10);
    if (offset != 0)
    {
        buffer.BA0OgwOIXDC1().pk(offset + buffer.Y5Q0C6cTj3PyDe_6(), value);
        return true;
    }
    return false;
}
public bool TrySetValueAt6(uint value)
{
    int offset = buffer.ug(6);
    if (offset != 0)
    {
        buffer.BA0OgwOIXDC1().pk(offset + buffer.Y5Q0C6cTj3PyDe_6(), value);
        return true;
    }
    return false;
}
public bool TrySetValueAt4(uint value)
{
    int offset = buffer.ug(4);
    if (offset != 0)
    {
        buffer.BA0OgwOIXDC1().pk(offset + buffer.Y5Q0C6cTj3PyDe_6(), value);
        return true;
    }
    return false;
}
public void Initialize(int position, IBitReader reader)
{
    buffer = new FieldBuffer(position, reader);
}
public static void Reset()
{
    RuntimeConstants.Touch();
}
public static void WriteFlag(IBitWriter writer, uint value)
{
    writer.tb(0, value, 0u);
}
public static void WriteSize(IBitWriter writer, uint value)
{
    writer.tb(1, value, 0u);
}
public static void WriteCount(IBitWriter writer, uint value)
{
    writer.tb(3, value, 0u);
}
public static void WriteLength(IBitWriter writer, int value)
{
    writer.yk9KIrFVPyxSIl0LS(1, value, 1);
}
public static void WriteEnd(IBitWriter writer)
{
    writer.NJm_K7WtfscxacmC(4);
}
}
/// <summary>
/// One-slot record holding a bool, written at writer index 0 and read back from slot 4.
/// </summary>
public struct BoolField : IRecordHost
{
public static ResultBox<BoolField> ReadFromMessage(IBitWriter writer, ValueMessage message)
{
    // A default message yields a default ResultBox and nothing is written to the writer.
    if (message == default)
        return default(ResultBox<BoolField>);
    return Create(writer, message.nc());
}
private FieldBuffer buffer;
[SpecialName]
public IBitReader Stream()
{
    return buffer.BA0OgwOIXDC1();
}
[SpecialName]
public bool ReadValue()
{
    int offset = buffer.ug(4);
    if (offset == 0)
        return false;
    // Any nonzero stored byte reads as true; an absent slot reads as false.
    return 0 != buffer.BA0OgwOIXDC1().UftBUXLyL(offset + buffer.Y5Q0C6cTj3PyDe_6());
}
public static ResultBox<BoolField> Create(IBitWriter writer, bool value)
{
    writer.NJm_K7WtfscxacmC(1);
    WriteValue(writer, value);
    return Wrap(writer);
}
public static BoolField Read(IBitReader reader, BoolField field)
{
    return field.Load(reader.cwOVYLxWiZbf(reader.ph()) + reader.ph(), reader);
}
public static BoolField CreateEmpty(IBitReader reader)
{
    return Read(reader, default(BoolField));
}
public BoolField Load(int position, IBitReader reader)
{
    Initialize(position, reader);
    return this;
}
public bool TrySetValue(bool value)
{
    int offset = buffer.ug(4);
    if (offset != 0)
    {
        // True is stored as byte 1 and false as 0, and only into a slot that already exists.
        buffer.BA0OgwOIXDC1().pj(offset + buffer.Y5Q0C6cTj3PyDe_6(), (byte)(value ? 1 : 0));
        return true;
    }
    return false;
}
public ValueMessage gz5haZE9qifk() => ToMessage();
/// <summary>
/// ToMessage builds a new ValueMessage and SaveTo writes ReadValue() into it through
/// xGIUSfFvjAqGCJIy.
/// </summary>
public ValueMessage ToMessage()
{
    ValueMessage message = new ValueMessage();SaveTo(message);return message;}public void SaveTo(ValueMessage message){message.xGIUSfFvjAqGCJIy(ReadValue());}public void Initialize(int position, IBitReader reader)
{
    buffer = new FieldBuffer(position, reader);
}
public static void Reset()
{
    RuntimeConstants.Touch();
}
public static void WriteValue(IBitWriter writer, bool value)
{
    writer.l0JPe_wiVLsFp(0, value, false);
}
public static void BeginWrite(IBitWriter writer)
{
    writer.NJm_K7WtfscxacmC(1);
}
public static ResultBox<BoolField> Wrap(IBitWriter writer)
{
    return new ResultBox<BoolField>(writer.NS92NVtk1mZ9_m());
}
}
}
