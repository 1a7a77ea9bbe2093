/*
 * Uses the same one-field layout as BoolBlock, with FlagBuilder as its detached form. WriteFlag
 * writes a one-field object with the flag in slot 0. ReadFrom locates an existing table from a
 * relative offset. GetFlag, TrySetFlag and CreateBuilder then work on the buffer that Initialize
 * sets.
 */
namespace com.wibu.cps.Runtime
{
	public struct FlagBlock : IRecordHost
	{
		private FieldBuffer buffer;

		public bool TrySetFlag(bool value)
		{
			// A zero offset means the flag field is missing, so there is nothing to patch and
			// false reports that the value was not stored.
			int num = buffer.GetOffset(4);
			if (num != 0)
			{
				buffer.GetBuffer().PutByte(num + buffer.GetOrigin(), (byte)(value ? 1 : 0));
				return true;
			}
			return false;
		}

		public FlagBuilder uiHgu4GOdGRx() => CreateBuilder();

		public FlagBuilder ToMessage() => CreateBuilder();

		public FlagBuilder CreateBuilder()
		{
			FlagBuilder builder = new FlagBuilder();
			FillBuilder(builder);
			return builder;
		}

		public FlagBlock WithHandle(int position, IBitReader reader)
		{
			Initialize(position, reader);
			return this;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool GetFlag()
		{
			// A missing field reads as false, indistinguishable from a stored 0.
			int num = buffer.GetOffset(4);
			if (num == 0)
			{
				return false;
			}
			return buffer.GetBuffer().GetByte(num + buffer.GetOrigin()) != 0;
		}

		public static FlagBlock ReadFrom(IBitReader reader)
		{
			return ReadInto(reader, default(FlagBlock));
		}

		public static ResultBox<FlagBlock> WrapBuilder(IBitWriter writer, FlagBuilder builder)
		{
			// A null builder writes nothing and returns an empty default box.
			if (builder == null)
			{
				return default(ResultBox<FlagBlock>);
			}
			return WriteFlag(writer, builder.GetValue());
		}

		public static void WriteMarker(IBitWriter writer)
		{
			writer.StartObject(1);
		}

		public static ResultBox<FlagBlock> WriteFlag(IBitWriter writer, bool value)
		{
			writer.StartObject(1);
			WriteFlagValue(writer, value);
			return WrapWriter(writer);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IBitReader Stream()
		{
			return buffer.GetBuffer();
		}

		public static FlagBlock ReadInto(IBitReader reader, FlagBlock block)
		{
			// The stored int is relative to the reader's position; for example, position 12
			// holding 20 gives a table start of 32.
			return block.WithHandle(reader.GetInt(reader.GetPosition()) + reader.GetPosition(), reader);
		}

		public void FillBuilder(FlagBuilder builder)
		{
			builder.SetValue(GetFlag());
		}

		public static void WriteFlagValue(IBitWriter writer, bool value)
		{
			writer.AddBool(0, value, false);
		}

		public void Initialize(int position, IBitReader reader)
		{
			buffer = new FieldBuffer(position, reader);
		}

		public static ResultBox<FlagBlock> WrapWriter(IBitWriter writer)
		{
			return new ResultBox<FlagBlock>(writer.EndObject());
		}

		public static void Abort()
		{
			RuntimeConstants.Touch();
		}
	}
}
