/*
 * Round-trips records through the FlatBuffers-based writer and reader types and checks the
 * verifier. Each test fills a message, encodes it with an IBitWriter started at one byte, finishes
 * at the returned root offset and reads it back. One test rebuilds the same bytes with
 * FlatBufferBuilder to pin the wire layout. The verifier tests feed whole, truncated, shifted and
 * corrupted buffers to ConstraintDispatcher.
 */
using com.wibu.cps.Runtime;
using Google.FlatBuffers;
using Xunit;

namespace Program.Tests.com;

public class RecordTests
{
    // Writers start at one byte so every round trip also grows the buffer.
    private static IBitReader Finish(IBitWriter writer, int root)
    {
        // Finish must come before DataBuffer; the finished bytes start with the root offset that
        // Written reads back.
        writer.Finish(root);
        return writer.DataBuffer();
    }

    private static RecordMessage Message(uint flag, uint size, uint count, params byte[] payload)
    {
        // Fills flag, size, count and payload in that order; the round trip reads them back as the
        // length, count and trailer-length fields.
        var message = new RecordMessage();
        message.fP9nvkcQgz_XDLkia09O1K(flag);
        message.zm9q_wEACYuLQEgs0LVdBg(size);
        message.Nt0eJrTX7Ob7uOCYhUnN(count);
        message.xd(new List<byte>(payload));
        return message;
    }

    [Fact]
    public void FieldRecordRoundTripsAndMatchesTheWireFormat()
    {
        var writer = new IBitWriter(1);
        var bytes = Finish(writer, FieldRecord.Encode(writer, Message(7, 0, 9, 1, 2, 3)).Offset).ReadRemaining();

        var record = FieldRecord.CreateEmpty(new IBitReader(bytes));
        Assert.Equal(7u, record.ReadLengthField());
        Assert.Equal(0u, record.ReadCountField());
        Assert.Equal(9u, record.ReadTrailerLength());
        Assert.Equal(new byte[] { 1, 2, 3 }, record.GetPayloadBytes());
        Assert.Equal(new byte[] { 1, 2, 3 }, record.ToBuffer().XY5Rz_wBVzFnYE3());

        var builder = new FlatBufferBuilder(1);
        // Element size 1, count 3, alignment 1; bytes go in back to front, so adding 3, 2, 1
        // stores 1, 2, 3.
        builder.StartVector(1, 3, 1);
        foreach (var b in new byte[] { 3, 2, 1 })
            builder.AddByte(b);
        var vector = builder.EndVector();
        builder.StartTable(4);
        // Slots go in highest first; slot 1 gets 0, its default, so nothing is written, just as
        // the encoder leaves out the zero size.
        builder.AddUint(3, 9, 0);
        builder.AddOffset(2, vector.Value, 0);
        builder.AddUint(1, 0, 0);
        builder.AddUint(0, 7, 0);
        builder.Finish(builder.EndTable());
        // Equal bytes show that the encoder writes exactly this table layout.
        Assert.Equal(builder.SizedByteArray(), bytes);

        // A field left out at its default cannot be patched; a written one can.
        Assert.False(record.TrySetValueAt6(5));
        // In a vtable, field n sits at offset 4 + 2n: 6 is the omitted field 1, and 4 is field 0,
        // whose 7 is patched in place to 8.
        Assert.True(record.TrySetValueAt4(8));
        Assert.Equal(8u, record.ReadLengthField());
    }

    [Fact]
    public void RecordEntryRoundTripsItsPayload()
    {
        var context = new CryptoContext();
        // Key bytes 1 to 16 and a nonzero option byte at 63 give the round trip values it cannot
        // get right by chance.
        context.GetKeyBuffer().SetKeyBytes(Enumerable.Range(1, 16).Select(i => (byte)i).ToArray());
        context.GetSettings().GetOptionBytes()[63] = 0x5A;
        var payload = new tKVPx4UZBxJK9an63j();
        payload.Y8xmrX7c8PslY1(Instruction.Op4);
        payload.dpT1sJSwWfE_hkp(context);
        var node = new ivuPanzs20vrt17hi8ySI();
        node.LZHieGRGy6xzVoqv_(payload);
        var writer = new IBitWriter(1);

        // The entry is read back from the finished buffer; opcode, key bytes and option bytes must
        // survive, also through Serialize.
        var entry = RecordEntry.Wrap(Finish(writer, RecordEntry.Create(writer, node).Offset));

        Assert.Equal(Instruction.Op4, entry.GetOpcode());
        var table = entry.GetExtraDataTable();
        Assert.Equal(context.GetKeyBuffer().GetKeyBytes(), table.Secondary()!.Value.ToMessage().GetKeyBytes());
        Assert.Equal(context.GetSettings().GetOptionBytes(), table.Primary()!.Value.ToMessage().GetOptionBytes());
        Assert.Equal(Instruction.Op4, entry.Serialize().qy().m8bYOHQfgIEdjL());
    }

    [Fact]
    public void VariantTableRoundTripsANestedPayload()
    {
        var sequence = new ByteSequence();
        sequence.SetBytes(new List<byte> { 4, 5, 6 });
        var holder = new CallbackHolder();
        holder.SetCallback(sequence);
        var union = new VariantUnion();
        union.SetCode(RecordCode.Code1);
        union.SetValue(holder);
        var source = new VariantObject();
        source.SetVariant(union);
        var writer = new IBitWriter(1);

        // The read-back table keeps kind Code1 and the inner bytes 4, 5, 6; CreateWriter rebuilds
        // an object with the same code and bytes.
        var table = VariantTable.ReadFromStream(Finish(writer, VariantTable.ReadOptional(writer, source).Offset));

        Assert.Equal(RecordCode.Code1, table.Kind());
        Assert.Equal(new byte[] { 4, 5, 6 }, table.ReadInner().RecordValue()!.Value.ToByteArray());
        var copy = table.CreateWriter().GetVariant();
        Assert.Equal(RecordCode.Code1, copy.GetCode());
        Assert.Equal(new byte[] { 4, 5, 6 }, ((CallbackHolder)copy.GetValue()).GetCallback().GetBytes());
    }

    [Fact]
    public void VariantTableWithoutPayloadReadsAsNone()
    {
        var writer = new IBitWriter(1);

        // A VariantObject with no union set reads back as kind None with no table.
        var table = VariantTable.ReadFromStream(Finish(writer, VariantTable.ReadOptional(writer, new VariantObject()).Offset));

        Assert.Equal(RecordCode.None, table.Kind());
        Assert.Null(table.GetTable<RootTable>());
    }

    private static (byte[] Bytes, uint Root) Written(Func<IBitWriter, int> write)
    {
        var writer = new IBitWriter(1);
        var bytes = Finish(writer, write(writer)).ReadRemaining();
        // The root is the first four bytes read as a little-endian integer, the offset that Finish
        // wrote.
        return (bytes, (uint)BitConverter.ToInt32(bytes, 0));
    }

    [Fact]
    public void VerifierAcceptsWellFormedAndRejectsTruncatedOrMisalignedRecords()
    {
        var (bytes, root) = Written(writer => FieldRecord.Encode(writer, Message(7, 1, 9, 1, 2, 3)).Offset);
        // Op5 is paired here with the field record, as Op3 is below with the holder record.
        Assert.True(ConstraintDispatcher.DispatchConstraint(new IFieldReader(new IBitReader(bytes)), (byte)Instruction.Op5, root));

        // Dropping the last 4 bytes cuts into the record, so the verifier rejects it.
        Assert.False(ConstraintDispatcher.DispatchConstraint(new IFieldReader(new IBitReader(bytes[..^4])), (byte)Instruction.Op5, root));

        var shifted = new byte[bytes.Length + 1];
        bytes.CopyTo(shifted, 1);
        // The root moves with the data, so offsets still agree, but every table now sits one byte
        // off its alignment and is rejected.
        Assert.False(ConstraintDispatcher.DispatchConstraint(new IFieldReader(new IBitReader(shifted)), (byte)Instruction.Op5, root + 1));
    }

    [Fact]
    public void VerifierFollowsNestedTablesAndRejectsAnOverlongVector()
    {
        var sequence = new ByteSequence();
        sequence.SetBytes(new List<byte> { 4, 5, 6 });
        var holder = new CallbackHolder();
        holder.SetCallback(sequence);
        var (bytes, root) = Written(writer => ChallengeFieldAccessor.WrapRecordOptional(writer, holder).Offset);
        Assert.True(ConstraintDispatcher.DispatchConstraint(new IFieldReader(new IBitReader(bytes)), (byte)Instruction.Op3, root));

        // The vector's count sits right before its three bytes.
        int count = bytes.Length - 3 - 1 - 4;
        // Traced from the end: the last byte, then three payload bytes, and the four bytes before
        // them hold the count 3.
        Assert.Equal(3, BitConverter.ToInt32(bytes, count));
        // A count of 200 claims a vector far longer than the buffer, so the verifier fails.
        bytes[count] = 200;
        Assert.False(ConstraintDispatcher.DispatchConstraint(new IFieldReader(new IBitReader(bytes)), (byte)Instruction.Op3, root));
    }
}
