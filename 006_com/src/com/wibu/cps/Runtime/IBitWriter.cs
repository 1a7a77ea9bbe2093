using System;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Builds records back to front in an IBitReader: vectors and sub-tables first, then the table
    /// that points to them, and the root last (Finish). Tables get a vtable of field offsets
    /// that FieldBuffer reads back; a field equal to its default is left out.
    /// </summary>
    public class IBitWriter
    {
        // Free bytes left at the front of the buffer
        private int space;

        private IBitReader buffer;

        // Largest alignment seen, so Finish can align the whole buffer
        private int minAlign = 1;

        // Offsets of the fields added to the open table, by field index
        private int[] vtable = new int[16];

        // Field count of the open table, or -1 when no table is open
        private int vtableSize = -1;

        private int objectStart;

        private int vectorNumElems;

        public IBitWriter(int initialSize)
        {
            if (initialSize <= 0)
            {
                throw new ArgumentOutOfRangeException("initialSize", initialSize, "Must be greater than zero");
            }
            space = initialSize;
            buffer = new IBitReader(initialSize);
        }

        /// <summary>
        /// Bytes written so far, counted from the end of the buffer. Every offset the writer hands
        /// out is such a count.
        /// </summary>
        public int Offset()
        {
            return buffer.Length() - space;
        }

        /// <summary>
        /// After Finish, the buffer's Position is the start of the record.
        /// </summary>
        public IBitReader DataBuffer()
        {
            return buffer;
        }

        private void Pad(int size)
        {
            space -= size;
            buffer.FillBytes(space, 0, size);
        }

        /// <summary>
        /// Makes room for size bytes after additionalBytes more, aligned to size, doubling the
        /// buffer as often as needed.
        /// </summary>
        public void Prep(int size, int additionalBytes)
        {
            if (size > minAlign)
            {
                minAlign = size;
            }
            int alignSize = (~(buffer.Length() - space + additionalBytes) + 1) & (size - 1);
            while (space < alignSize + size + additionalBytes)
            {
                int oldSize = buffer.Length();
                buffer.Resize(oldSize << 1);
                space += buffer.Length() - oldSize;
            }
            if (alignSize > 0)
            {
                Pad(alignSize);
            }
        }

        public void PutByte(byte value)
        {
            buffer.WriteByte(space -= 1, value);
        }

        public void AddByte(byte value)
        {
            Prep(1, 0);
            PutByte(value);
        }

        public void tq(byte value) => AddByte(value);

        private void AddBool(bool value)
        {
            AddByte((byte)(value ? 1 : 0));
        }

        private void AddShort(short value)
        {
            Prep(2, 0);
            buffer.WriteInt16(space -= 2, value);
        }

        private void AddUShort(ushort value)
        {
            Prep(2, 0);
            buffer.WriteUInt16(space -= 2, value);
        }

        private void AddInt32(int value)
        {
            Prep(4, 0);
            buffer.WriteInt32(space -= 4, value);
        }

        private void AddUInt32(uint value)
        {
            Prep(4, 0);
            buffer.WriteUInt32(space -= 4, value);
        }

        private void AddUInt64(ulong value)
        {
            Prep(8, 0);
            buffer.WriteUInt64(space -= 8, value);
        }

        /// <summary>
        /// Stores off, an earlier Offset(), as the distance from here to it.
        /// </summary>
        private void AddOffset(int off)
        {
            Prep(4, 0);
            if (off > Offset())
            {
                throw new ArgumentException("The offset must point to something written earlier");
            }
            AddInt32(Offset() - off + 4);
        }

        #region vectors

        /// <summary>
        /// The elements are then added last to first, and EndVector writes the count in front.
        /// </summary>
        public void StartVector(int elementSize, int count, int alignment)
        {
            NotNested();
            vectorNumElems = count;
            Prep(4, elementSize * count);
            Prep(alignment, elementSize * count);
        }

        public void yk9KIrFVPyxSIl0LS(int elementSize, int count, int alignment) => StartVector(elementSize, count, alignment);

        public RecordKey EndVector()
        {
            AddInt32(vectorNumElems);
            return new RecordKey(Offset());
        }

        public RecordKey NThdWOUtNphqUB9() => EndVector();

        public void AddArray<T>(T[] values) where T : struct
        {
            AddSegment(new ArraySegment<T>(values));
        }

        public void VAlELoK5j<T>(T[] values) where T : struct => AddArray(values);

        /// <summary>
        /// Copies the elements in their own order; an empty segment adds nothing.
        /// </summary>
        public void AddSegment<T>(ArraySegment<T> values) where T : struct
        {
            if (values.Count == 0)
            {
                return;
            }
            if (!IBitReader.IsSupportedType<T>())
            {
                throw new ArgumentException("Cannot add an array of type " + typeof(T));
            }
            int size = IBitReader.ElementSize<T>();
            Prep(size, size * (values.Count - 1));
            space = buffer.WriteSegment(space, values);
        }

        public void sblAeNG7O<T>(ArraySegment<T> values) where T : struct => AddSegment(values);

        /// <summary>
        /// Copies length bytes from unmanaged memory.
        /// </summary>
        public void AddRaw<T>(IntPtr data, int length) where T : struct
        {
            if (length == 0)
            {
                return;
            }
            if (!IBitReader.IsSupportedType<T>())
            {
                throw new ArgumentException("Cannot add an array of type " + typeof(T));
            }
            int size = IBitReader.ElementSize<T>();
            Prep(size, length - size);
            space = buffer.WriteNativeArray<T>(space, data, length);
        }

        public void lNBGWtkB2<T>(IntPtr data, int length) where T : struct => AddRaw<T>(data, length);

        #endregion

        #region tables

        public void StartTable(int numFields)
        {
            NotNested();
            if (vtable.Length < numFields)
            {
                vtable = new int[numFields];
            }
            vtableSize = numFields;
            objectStart = Offset();
        }

        public void StartObject(int numFields) => StartTable(numFields);

        public void NJm_K7WtfscxacmC(int numFields) => StartTable(numFields);

        /// <summary>
        /// Writes the table's vtable in front of it: vtable size, table size, then one offset per
        /// field (0 for absent ones), trailing absent fields left out.
        /// </summary>
        public int EndTable()
        {
            if (vtableSize < 0)
            {
                throw new InvalidOperationException("EndTable called without StartTable");
            }
            AddInt32(0);
            int tableOffset = Offset();
            int i = vtableSize - 1;
            while (i >= 0 && vtable[i] == 0)
            {
                i--;
            }
            int usedFields = i + 1;
            for (; i >= 0; i--)
            {
                AddShort((short)(vtable[i] != 0 ? tableOffset - vtable[i] : 0));
                vtable[i] = 0;
            }
            AddShort((short)(tableOffset - objectStart));
            AddShort((short)((usedFields + 2) * 2));
            // The table's first int is the distance back to its vtable.
            buffer.WriteInt32(buffer.Length() - tableOffset, Offset() - tableOffset);
            vtableSize = -1;
            return tableOffset;
        }

        public int EndObject() => EndTable();

        public int NS92NVtk1mZ9_m() => EndTable();

        public void AddByte(int field, byte value, byte defaultValue)
        {
            if (value != defaultValue)
            {
                AddByte(value);
                Slot(field);
            }
        }

        public void R8duypUjrl21i(int field, byte value, byte defaultValue) => AddByte(field, value, defaultValue);

        public void AddBool(int field, bool value, bool defaultValue)
        {
            if (value != defaultValue)
            {
                AddBool(value);
                Slot(field);
            }
        }

        public void l0JPe_wiVLsFp(int field, bool value, bool defaultValue) => AddBool(field, value, defaultValue);

        public void AddUShort(int field, ushort value, ushort defaultValue)
        {
            if (value != defaultValue)
            {
                AddUShort(value);
                Slot(field);
            }
        }

        public void AddInt32(int field, int value, int defaultValue)
        {
            if (value != defaultValue)
            {
                AddInt32(value);
                Slot(field);
            }
        }

        public void VBmUX_qwSP_3(int field, int value, int defaultValue) => AddInt32(field, value, defaultValue);

        public void AddUInt32(int field, uint value, uint defaultValue)
        {
            if (value != defaultValue)
            {
                AddUInt32(value);
                Slot(field);
            }
        }

        public void AddUInt(int field, uint value, uint defaultValue) => AddUInt32(field, value, defaultValue);

        public void tb(int field, uint value, uint defaultValue) => AddUInt32(field, value, defaultValue);

        public void AddUInt64(int field, ulong value, ulong defaultValue)
        {
            if (value != defaultValue)
            {
                AddUInt64(value);
                Slot(field);
            }
        }

        public void AddOffset(int field, int off, int defaultValue)
        {
            if (off != defaultValue)
            {
                AddOffset(off);
                Slot(field);
            }
        }

        public void to(int field, int off, int defaultValue) => AddOffset(field, off, defaultValue);

        /// <summary>
        /// A struct is stored inside the table, so it must be the last thing written before this
        /// call.
        /// </summary>
        public void AddStruct(int field, int off, int defaultValue)
        {
            if (off != defaultValue)
            {
                if (off != Offset())
                {
                    throw new InvalidOperationException("A struct must be written inside its table");
                }
                Slot(field);
            }
        }

        #endregion

        /// <summary>
        /// Writes the offset of the root table at the front, so the readers' FromBuffer/Wrap start
        /// from the buffer's Position.
        /// </summary>
        public void Finish(int rootTable)
        {
            Prep(minAlign, 4);
            AddOffset(rootTable);
            buffer.SetPosition(space);
        }

        private void Slot(int field)
        {
            vtable[field] = Offset();
        }

        private void NotNested()
        {
            if (vtableSize >= 0)
            {
                throw new InvalidOperationException("A table or vector cannot start inside an open table");
            }
        }
    }
}
