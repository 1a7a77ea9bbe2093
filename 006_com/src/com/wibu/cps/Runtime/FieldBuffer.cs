using System;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Read access to one table written by IBitWriter: its position in the reader and the field
    /// offsets in its vtable. Field slots are 4 + 2 × field index; an offset of 0 means absent.
    /// </summary>
    public struct FieldBuffer
    {
        private int position;

        private IBitReader reader;

        public FieldBuffer(int position, IBitReader reader)
        {
            this.position = position;
            this.reader = reader;
        }

        public IBitReader GetReader()
        {
            return reader;
        }

        public IBitReader GetBuffer() => GetReader();

        public IBitReader BA0OgwOIXDC1() => GetReader();

        public int GetPosition()
        {
            return position;
        }

        public int GetOrigin() => GetPosition();

        public int Y5Q0C6cTj3PyDe_6() => GetPosition();

        /// <summary>
        /// Offset of the field at slot from the table start, or 0 when the vtable is too short to
        /// hold the slot or the field was left out.
        /// </summary>
        public int GetFieldOffset(int slot)
        {
            int vtable = position - reader.ReadInt32(position);
            return slot < reader.ReadInt16(vtable) ? reader.ReadInt16(vtable + slot) : 0;
        }

        public int GetOffset(int slot) => GetFieldOffset(slot);

        public int ug(int slot) => GetFieldOffset(slot);

        /// <summary>
        /// Follows the offset stored at an absolute position to what it points at.
        /// </summary>
        public int GetIndirect(int offset)
        {
            return offset + reader.ReadInt32(offset);
        }

        public int GXnu59Udly0FNHh9(int offset) => GetIndirect(offset);

        /// <summary>
        /// Element count of the vector whose field offset (from GetFieldOffset) is given.
        /// </summary>
        public int GetVectorLength(int offset)
        {
            offset += position;
            return reader.ReadInt32(offset + reader.ReadInt32(offset));
        }

        public int ua(int offset) => GetVectorLength(offset);

        /// <summary>
        /// Position of the first element of the vector whose field offset is given.
        /// </summary>
        public int GetVectorStart(int offset)
        {
            offset += position;
            return offset + reader.ReadInt32(offset) + 4;
        }

        public int MCLlsEilc3A7a6(int offset) => GetVectorStart(offset);

        /// <summary>
        /// The vector at slot as a segment over the reader's bytes, or null when absent.
        /// </summary>
        public ArraySegment<byte>? GetVectorSegment(int slot)
        {
            int offset = GetFieldOffset(slot);
            if (offset == 0)
            {
                return null;
            }
            return reader.GetSegment(GetVectorStart(offset), GetVectorLength(offset));
        }

        public ArraySegment<byte>? uh(int slot) => GetVectorSegment(slot);

        /// <summary>
        /// A copy of the vector at slot, or null when absent.
        /// </summary>
        public T[] GetVectorArray<T>(int slot) where T : struct
        {
            int offset = GetFieldOffset(slot);
            if (offset == 0)
            {
                return null;
            }
            return reader.ReadArray<T>(GetVectorStart(offset), GetVectorLength(offset));
        }

        public T[] MrYhDLq35CeaG7pEXsug_q5<T>(int slot) where T : struct => GetVectorArray<T>(slot);

        /// <summary>
        /// The sub-table that the offset stored at an absolute position points to.
        /// </summary>
        public T ReadTable<T>(int offset) where T : struct, IRecordHost
        {
            T table = new T();
            table.Initialize(GetIndirect(offset), reader);
            return table;
        }

        public T uc<T>(int offset) where T : struct, IRecordHost => ReadTable<T>(offset);
    }
}
