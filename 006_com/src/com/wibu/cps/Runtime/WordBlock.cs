/*
 * Writes and reads a two-field table that holds a uint key and a ushort sub-key. WriteHeader opens
 * a two-field object, writes the uint to slot 0 and the ushort to slot 1, and closes it into a
 * ResultBox; WrapBuilder does this from a detached ItemKey. ReadFrom locates an existing table.
 * ReadUInt and ReadUShort then read the fields at offsets 4 and 6, the Try methods patch them in
 * place, and CreateBuilder copies both into an ItemKey.
 */
namespace com.wibu.cps.Runtime
{
	public struct WordBlock : IRecordHost
	{
		private FieldBuffer buffer;

		public static ResultBox<WordBlock> WrapReader(IBitWriter writer)
		{
			return new ResultBox<WordBlock>(writer.EndObject());
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ushort ReadUShort()
		{
			// A missing sub-key field reads as 0, indistinguishable from a stored 0; ReadUInt
			// treats offset 4 the same way.
			int num = buffer.GetOffset(6);
			if (num == 0)
			{
				return 0;
			}
			return buffer.GetBuffer().GetUShort(num + buffer.GetOrigin());
		}

		public static void WriteUShort(IBitWriter writer, ushort value)
		{
			writer.AddUShort(1, value, 0);
		}

		public static void Abort()
		{
			RuntimeConstants.Touch();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public uint ReadUInt()
		{
			int num = buffer.GetOffset(4);
			if (num == 0)
			{
				return 0u;
			}
			return buffer.GetBuffer().GetUInt(num + buffer.GetOrigin());
		}

		public static WordBlock ReadFrom(IBitReader reader)
		{
			return ReadBlock(reader, default(WordBlock));
		}

		public static ResultBox<WordBlock> WriteHeader(IBitWriter writer, uint key, ushort subKey)
		{
			// Two fields are declared, matching the two adds that follow into slots 0 and 1.
			writer.StartObject(2);
			WriteUInt(writer, key);
			WriteUShort(writer, subKey);
			return WrapReader(writer);
		}

		public ItemKey KaqMjhXHG0Rh() => CreateBuilder();

		public ItemKey ToMessage() => CreateBuilder();

		public ItemKey CreateBuilder()
		{
			ItemKey itemKey = new ItemKey();
			FillBuilder(itemKey);
			return itemKey;
		}

		public WordBlock WithHandle(int position, IBitReader reader)
		{
			Initialize(position, reader);
			return this;
		}

		public bool TryWriteUShort(ushort value)
		{
			// A missing field cannot be patched in place, so false tells the caller that the value
			// was not stored; TryWriteUInt follows the same rule.
			int num = buffer.GetOffset(6);
			if (num != 0)
			{
				buffer.GetBuffer().PutUShort(num + buffer.GetOrigin(), value);
				return true;
			}
			return false;
		}

		public static void WriteUInt(IBitWriter writer, uint value)
		{
			writer.AddUInt(0, value, 0u);
		}

		public static void WriteOffset(IBitWriter writer)
		{
			writer.StartObject(2);
		}

		public bool TryWriteUInt(uint value)
		{
			int num = buffer.GetOffset(4);
			if (num != 0)
			{
				buffer.GetBuffer().PutUInt(num + buffer.GetOrigin(), value);
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IBitReader Stream()
		{
			return buffer.GetBuffer();
		}

		public static WordBlock ReadBlock(IBitReader reader, WordBlock block)
		{
			// The stored int is relative to the current position; for example, position 4 holding
			// 20 puts the table at 24.
			return block.WithHandle(reader.GetInt(reader.GetPosition()) + reader.GetPosition(), reader);
		}

		public void Initialize(int position, IBitReader reader)
		{
			buffer = new FieldBuffer(position, reader);
		}

		public void FillBuilder(ItemKey itemKey)
		{
			itemKey.SetKey(ReadUInt());
			itemKey.SetSubKey(ReadUShort());
		}

		public static ResultBox<WordBlock> WrapBuilder(IBitWriter writer, ItemKey itemKey)
		{
			if (itemKey == null)
			{
				// A null key writes nothing and returns an empty default box.
				return default(ResultBox<WordBlock>);
			}
			return WriteHeader(writer, itemKey.GetKey(), itemKey.GetSubKey());
		}
	}
}
