/*
 * Serializes and reads a one-field table that holds a boolean. WriteBool opens a one-field object,
 * adds the value to slot 0 and closes it into a ResultBox; WrapBuilder does the same from a
 * detached FlagState. ReadFrom resolves the table from a relative offset into the buffer field.
 * GetBool and TrySetBool then read or patch the stored byte in place. Only Initialize sets that
 * buffer.
 */
namespace com.wibu.cps.Runtime
{
	public struct BoolBlock : IRecordHost
	{
		private FieldBuffer buffer;

		public static ResultBox<BoolBlock> WriteBool(IBitWriter writer, bool value)
		{
			writer.StartObject(1);
			WriteBoolValue(writer, value);
			return WrapWriter(writer);
		}

		public static ResultBox<BoolBlock> WrapWriter(IBitWriter writer)
		{
			return new ResultBox<BoolBlock>(writer.EndObject());
		}

		public static void WriteBoolValue(IBitWriter writer, bool value)
		{
			writer.AddBool(0, value, false);
		}

		public static void WriteMarker(IBitWriter writer)
		{
			writer.StartObject(1);
		}

		public bool TrySetBool(bool value)
		{
			// A zero offset is treated as a missing field: there is no byte to overwrite, so the
			// value is dropped and false tells the caller.
			int num = buffer.GetOffset(4);
			if (num != 0)
			{
				buffer.GetBuffer().PutByte(num + buffer.GetOrigin(), (byte)(value ? 1 : 0));
				return true;
			}
			return false;
		}

		public static void Abort()
		{
			RuntimeConstants.Touch();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool GetBool()
		{
			// A missing field reads as false, the same as a stored 0.
			int num = buffer.GetOffset(4);
			if (num == 0)
			{
				return false;
			}
			return buffer.GetBuffer().GetByte(num + buffer.GetOrigin()) != 0;
		}

		public void Initialize(int position, IBitReader reader)
		{
			buffer = new FieldBuffer(position, reader);
		}

		public static BoolBlock ReadInto(IBitReader reader, BoolBlock block)
		{
			// The int at the reader's current position is an offset relative to that position; for
			// example, position 8 holding 16 puts the table at 24.
			return block.WithHandle(reader.GetInt(reader.GetPosition()) + reader.GetPosition(), reader);
		}

		public static BoolBlock ReadFrom(IBitReader reader)
		{
			return ReadInto(reader, default(BoolBlock));
		}

		public FlagState mAfgVzAwzUkT() => CreateBuilder();

		public FlagState ToMessage() => CreateBuilder();

		public FlagState CreateBuilder()
		{
			FlagState state = new FlagState();
			FillBuilder(state);
			return state;
		}

		public void FillBuilder(FlagState state)
		{
			state.SetActive(GetBool());
		}

		public static ResultBox<BoolBlock> WrapBuilder(IBitWriter writer, FlagState state)
		{
			if (state == null)
			{
				// A null state writes nothing and returns an empty default box.
				return default(ResultBox<BoolBlock>);
			}
			return WriteBool(writer, state.IsActive());
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IBitReader Stream()
		{
			return buffer.GetBuffer();
		}

		public BoolBlock WithHandle(int position, IBitReader reader)
		{
			Initialize(position, reader);
			return this;
		}
	}
}
