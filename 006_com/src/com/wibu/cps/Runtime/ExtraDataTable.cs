using System.Runtime.CompilerServices;

using com.wibu.cps.Runtime;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Table of two optional inline structs: secondary (the key) in slot 4 (writer index 0) and
    /// primary (the options) in slot 6 (writer index 1).
    /// </summary>
    public struct ExtraDataTable : IRecordHost
    {
        private FieldBuffer buffer;
        public CryptoContext ToMessage() => CreateWriter();

        public CryptoContext CreateWriter()
        {
            CryptoContext data = new CryptoContext();
            WriteTo(data);
            return data;
        }

        public void WriteTo(CryptoContext target)
        {
            // Missing structs are passed on as null, not as empty objects.
            target.SetKeyBuffer((Secondary() != null) ? Secondary().Value.ToMessage() : null);
            target.SetSettings((Primary() != null) ? Primary().Value.ToMessage() : null);
        }

		[SpecialName]
		public DetailsValue? Primary()
        {
            // Writer index 1 corresponds to reader slot 6, since slots are 4 + 2 × index.
            int num = buffer.GetFieldOffset(6);
            if (num == 0)
            {
                return null;
            }
            return new DetailsValue?(default(DetailsValue).InitializeFrom(num + buffer.GetPosition(), buffer.GetReader()));
        }
        public static void FailNotSupported()
        {
            RuntimeConstants.Touch();
        }

        public static void SetBlockFlag(IBitWriter writer)
        {
            writer.StartTable(2);
        }

        [SpecialName]
        public IBitReader Stream()
        {
            return buffer.GetReader();
        }

		[SpecialName]
		public FieldTag? Secondary()
        {
            int num = buffer.GetFieldOffset(4);
            if (num == 0)
            {
				return null;
            }
			return new FieldTag?(default(FieldTag).InitializeFrom(num + buffer.GetPosition(), buffer.GetReader()));
        }

        public static void WriteSecondary(IBitWriter writer, ResultBox<FieldTag> secondary)
        {
            // A default box (from a null source) has a zero offset, which the writer treats as
            // "field absent". The struct is stored inline, so only its place is recorded.
            writer.AddStruct(0, secondary.Offset, 0);
        }

        public static void WritePrimary(IBitWriter writer, ResultBox<DetailsValue> primary)
        {
            writer.AddStruct(1, primary.Offset, 0);
        }
        public static ExtraDataTable ReadFromStream(IBitReader reader)
        {
            return ReadFrom(reader, default(ExtraDataTable));
        }

        public static ResultBox<ExtraDataTable> Create(IBitWriter writer, CryptoContext data)
        {
            if (data == null)
            {
                return default(ResultBox<ExtraDataTable>);
            }
            ExtraDataTable.SetBlockFlag(writer);
            // Each struct is written inside the open block, right before the field that records it.
            ExtraDataTable.WriteSecondary(writer, FieldTag.Create(writer, data.GetKeyBuffer()));
            ExtraDataTable.WritePrimary(writer, DetailsValue.Create(writer, data.GetSettings()));
            return WrapResult(writer);
        }

        public static ResultBox<ExtraDataTable> WrapResult(IBitWriter writer)
        {
            return new ResultBox<ExtraDataTable>(writer.EndTable());
        }

        public static ExtraDataTable ReadFrom(IBitReader reader, ExtraDataTable table)
        {
            // Same relative-offset rule as the other tables: table start equals the int32 value
            // plus the position it was read from.
            return table.InitializeFrom(reader.ReadInt32(reader.GetPosition()) + reader.GetPosition(), reader);
        }

        public ExtraDataTable InitializeFrom(int position, IBitReader reader)
        {
            Initialize(position, reader);
            return this;
        }

        public void Initialize(int position, IBitReader reader)
        {
            buffer = new FieldBuffer(position, reader);
        }
    }
}
