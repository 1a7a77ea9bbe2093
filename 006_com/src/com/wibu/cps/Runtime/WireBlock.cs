/*
 * Writes and reads a one-field table whose field is a byte vector. Writing has two phases. First,
 * WriteByteArray, WriteBytesReversed, WriteFixedBlock or WriteSegmentSpan builds a vector and
 * returns its RecordKey. Then BuildOutcome opens a one-field object, stores that key in slot 0 and
 * closes it into a ResultBox. ReadFrom locates an existing table. GetCount, ReadByteAt,
 * TrySetByte, GetSegment and ToByteArray then use its vector, and ToByteSequence copies it into a
 * detached ByteSequence.
 */
namespace com.wibu.cps.Runtime
{
	public struct WireBlock : IRecordHost
	{
		private FieldBuffer buffer;

		/// <summary>
		/// Despite its name, this writes: the sequence's bytes go into a reversed vector before
		/// BuildOutcome opens the object. A null sequence returns an empty box without writing. A
		/// sequence with null bytes still gets an object, which holds the default key.
		/// </summary>
		public static ResultBox<WireBlock> ReadFromSource(IBitWriter writer, ByteSequence source)
		{
			if (source == null)
			{
				return default(ResultBox<WireBlock>);
			}
			RecordKey dataKey = default(RecordKey);
			if (source.GetBytes() != null)
			{
				byte[] data = source.GetBytes().ToArray();
				dataKey = WriteBytesReversed(writer, data);
			}
			return BuildOutcome(writer, dataKey);
		}

		public static RecordKey WriteBytesReversed(IBitWriter writer, byte[] data)
		{
			writer.StartVector(1, data.Length, 1);
			// Bytes are added from last to first, so {1, 2, 3} is added as 3, 2, 1.
			for (int i = data.Length - 1; i >= 0; i--)
			{
				writer.AddByte(data[i]);
			}
			return writer.EndVector();
		}

		public ByteSequence LmUh6uam8ED3() => ToByteSequence();

		public ByteSequence ToMessage() => ToByteSequence();

		public ByteSequence ToByteSequence()
		{
			ByteSequence sequence = new ByteSequence();
			FillSequence(sequence);
			return sequence;
		}

		public static ResultBox<WireBlock> WrapWriter(IBitWriter writer)
		{
			return new ResultBox<WireBlock>(writer.EndObject());
		}

		public static WireBlock ReadFrom(IBitReader reader)
		{
			return ReadInto(reader, default(WireBlock));
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IBitReader Stream()
		{
			return buffer.GetBuffer();
		}

		public static RecordKey WriteFixedBlock(IBitWriter writer, System.IntPtr data, int length)
		{
			// Copies length bytes from unmanaged memory at data, which must cover at least that
			// many bytes.
			writer.StartVector(1, length, 1);
			writer.AddRaw<byte>(data, length);
			return writer.EndVector();
		}

		public byte ReadByteAt(int index)
		{
			// A missing vector reads as 0 for any index.
			int num = buffer.GetOffset(4);
			if (num == 0)
			{
				return 0;
			}
			// The index is added to the vector start with no bounds check, so callers must keep it
			// below GetCount.
			return buffer.GetBuffer().GetByte(buffer.GetVectorStart(num) + index);
		}

		public static void WriteEmpty(IBitWriter writer)
		{
			writer.StartObject(1);
		}

		public static void WriteLength(IBitWriter writer, int length)
		{
			writer.StartVector(1, length, 1);
		}

		public static RecordKey WriteByteArray(IBitWriter writer, byte[] data)
		{
			writer.StartVector(1, data.Length, 1);
			writer.AddArray<byte>(data);
			return writer.EndVector();
		}

		public static void WriteSegment(IBitWriter writer, RecordKey dataKey)
		{
			// Stores the vector's key in slot 0 of the object currently open, so BuildOutcome
			// opens that object first.
			writer.AddOffset(0, dataKey.Value, 0);
		}

		public static void Abort()
		{
			RuntimeConstants.Touch();
		}

		public System.Nullable<System.ArraySegment<byte>> GetSegment()
		{
			return buffer.GetVectorSegment(4);
		}

		public static RecordKey WriteSegmentSpan(IBitWriter writer, System.ArraySegment<byte> data)
		{
			writer.StartVector(1, data.Count, 1);
			writer.AddSegment<byte>(data);
			return writer.EndVector();
		}

		public static WireBlock ReadInto(IBitReader reader, WireBlock block)
		{
			return block.WithHandle(reader.GetInt(reader.GetPosition()) + reader.GetPosition(), reader);
		}

		public void Initialize(int position, IBitReader reader)
		{
			buffer = new FieldBuffer(position, reader);
		}

		public bool TrySetByte(int index, byte value)
		{
			int num = buffer.GetOffset(4);
			if (num != 0)
			{
				// Overwrites one byte in place under the same index rule as ReadByteAt; a missing
				// vector returns false and stores nothing.
				buffer.GetBuffer().PutByte(buffer.GetVectorStart(num) + index, value);
				return true;
			}
			return false;
		}

		public void FillSequence(ByteSequence sequence)
		{
			// Starts a new list, so any bytes already in the sequence are replaced rather than
			// appended to.
			sequence.SetBytes(new System.Collections.Generic.List<byte>());
			// GetCount is re-read on each pass; a missing vector gives 0 and leaves the list
			// empty.
			for (int i = 0; i < GetCount(); i++)
			{
				sequence.GetBytes().Add(ReadByteAt(i));
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int GetCount()
		{
			int num = buffer.GetOffset(4);
			if (num == 0)
			{
				return 0;
			}
			// The element count is the vector's stored length; a missing field counts as 0.
			return buffer.GetVectorLength(num);
		}

		public WireBlock WithHandle(int position, IBitReader reader)
		{
			Initialize(position, reader);
			return this;
		}

		public byte[] ToByteArray()
		{
			return buffer.GetVectorArray<byte>(4);
		}

		public static ResultBox<WireBlock> BuildOutcome(IBitWriter writer, RecordKey dataKey)
		{
			// The object is opened only after the vector is finished, since it refers to the
			// vector solely through dataKey.
			writer.StartObject(1);
			WriteSegment(writer, dataKey);
			return WrapWriter(writer);
		}
	}
}
