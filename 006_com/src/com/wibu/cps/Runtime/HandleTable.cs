/*
 * Wraps a one-field table whose only field is a 64-bit value, over an IBitWriter or IBitReader
 * buffer. Writing runs Create, then WriteValue: it opens a one-field table, adds the value at
 * writer index 0 and closes it into a ResultBox. Reading runs ReadFromStream, then ReadFrom and
 * InitializeFrom, which bind a FieldBuffer at the table's position. Value and TrySetValue then
 * look up slot 4, the read-side id of writer index 0. ToMessage copies the value into a
 * UInt64Holder.
 */
using System.Runtime.CompilerServices;

using com.wibu.cps.Runtime;

namespace com.wibu.cps.Runtime
{
    public struct HandleTable : IRecordHost
    {
        private FieldBuffer buffer;
        public void WriteFields(UInt64Holder target)
        {
            target.SetValue(Value());
        }

        public static HandleTable ReadFromStream(IBitReader reader)
        {
            return ReadFrom(reader, default(HandleTable));
        }

        /// <summary>
        /// A null source yields a default ResultBox instead of a table holding 0.
        /// </summary>
        public static ResultBox<HandleTable> Create(IBitWriter writer, UInt64Holder source)
        {
            if (source == null)
            {
                return default(ResultBox<HandleTable>);
            }
            // The two-step path StartTable, WriteValueField, WrapResult is repeated by
            // SetBlockFlag plus manual calls; either way the field must be added between opening
            // and ending the table.
            return HandleTable.WriteValue(writer, source.GetValue());
        }
        public static void FailNotSupported()
        {
            RuntimeConstants.Touch();
        }

        [SpecialName]
        public ulong Value()
        {
            int num = buffer.GetFieldOffset(4);
            // A zero offset means the field is not in the buffer, so an absent field and a stored
            // 0 read the same.
            if (num == 0)
            {
                return 0uL;
            }
            return buffer.GetReader().ReadUInt64(num + buffer.GetPosition());
        }

        public static ResultBox<HandleTable> WriteValue(IBitWriter writer, ulong value)
        {
            writer.StartTable(1);
            WriteValueField(writer, value);
            return HandleTable.WrapResult(writer);
        }

        public static HandleTable ReadFrom(IBitReader reader, HandleTable table)
        {
            // The int at the reader's position is an offset relative to that position; for
            // example, position 8 holding 16 binds the table at 24.
            return table.InitializeFrom(reader.ReadInt32(reader.GetPosition()) + reader.GetPosition(), reader);
        }

        public UInt64Holder ToMessage() => CreateWriter();

        public UInt64Holder CreateWriter()
        {
            UInt64Holder holder = new UInt64Holder();
            this.WriteFields(holder);
            return holder;
        }

        public static ResultBox<HandleTable> WrapResult(IBitWriter writer)
        {
            return new ResultBox<HandleTable>(writer.EndTable());
        }

        public static void SetBlockFlag(IBitWriter writer)
        {
            writer.StartTable(1);
        }

        [SpecialName]
        public IBitReader Stream()
        {
            return buffer.GetReader();
        }

        /// <summary>
        /// Overwrites the stored value in place only when the field is present. It returns false
        /// when absent, because there is no slot to write into, and the buffer is left unchanged.
        /// </summary>
        public bool TrySetValue(ulong value)
        {
            int num = buffer.GetFieldOffset(4);
            if (num != 0)
            {
                buffer.GetReader().WriteUInt64(num + buffer.GetPosition(), value);
                return true;
            }
            return false;
        }

        public static void WriteValueField(IBitWriter writer, ulong value)
        {
            // Writer index 0 is the field that readers find as slot 4.
            writer.AddUInt64(0, value, 0uL);
        }

        public void Initialize(int position, IBitReader reader)
        {
            buffer = new FieldBuffer(position, reader);
        }

        /// <summary>
        /// Because HandleTable is a struct, this returns a bound copy; the caller must use the
        /// returned value.
        /// </summary>
        public HandleTable InitializeFrom(int position, IBitReader reader)
        {
            Initialize(position, reader);
            return this;
        }
    }
}
