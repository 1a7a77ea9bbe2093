using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Convenient class for pointer based memory access<br />
    /// Provides access to basic data types
    /// </summary>
    public class IBitReader
    {
        // Base interface to access bytes
        private IByteStorage storage;

        // position
        private int position = 0;

        // contains the CLR types
        private static Dictionary<Type, int> typeSizes = new Dictionary<Type, int>()
        {
            {typeof(bool), 1}, // Well not universal
            {typeof(float), 4},
            {typeof(double), 8},
            {typeof(sbyte), 1},
            {typeof(byte), 1},
            {typeof(short), 2},
            {typeof(ushort), 2},
            {typeof(int), 4},
            {typeof(uint), 4},
            {typeof(ulong), 8},
            {typeof(long), 8}
        };

        /// <summary>
        /// Converts a little endian unsigned short into a big endian unsigned short
        /// </summary>
        /// <returns>The big endian unsigned short.</returns>
        /// <param name="littleEndian">Little endian ushort.</param>
        public static ushort SwapBytes16(ushort littleEndian)
        {
            // Reverses the two bytes whichever order they are in, so applying it twice gives the
            // input back; 0x1234 becomes 0x3412.
            return (ushort)(((littleEndian & 0xff) << 8) | ((littleEndian & 0xff00) >> 8));
        }

        /// <summary>
        /// Only the types listed in typeSizes count; the array writers reject any other T before
        /// ElementSize is used.
        /// </summary>
        public static bool IsSupportedType<T>()
        {
            return typeSizes.ContainsKey(typeof(T));
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type not in typeSizes, so check IsSupportedType first.
        /// </summary>
        public static int ElementSize<T>()
        {
            return typeSizes[typeof(T)];
        }

        /// <summary>
        /// Gives a byte count, not an element count: a segment of 3 ushorts gives 6.
        /// </summary>
        public static int SegmentByteSize<T>(ArraySegment<T> segment)
        {
            return ElementSize<T>() * segment.Count;
        }

        public static int ArrayByteSize<T>(T[] array)
        {
            return ElementSize<T>() * array.Length;
        }

        #region properties

        /// <summary>
        /// Gets the length of the data
        /// </summary>
        /// <value>The length.</value>
        public int Length()
        {
            return storage.mz();
        }


        /// <summary>
        /// Gets the index position.
        /// </summary>
        /// <value>The index position.</value>
        public int Position()
        {
            return position;
        }

        /// <summary>
        /// The value is not range-checked here; ReadRemaining and Duplicate use it as given.
        /// </summary>
        public void SetPosition(int value)
        {
            position = value;
        }
        #endregion

        /// <summary>
        /// Reads a byte
        /// </summary>
        /// <returns>The byte.</returns>
        /// <param name="position">Position.</param>
        public byte ReadByte(int position)
        {
            CheckBounds(position, 1);

            return storage.na()[position];
        }

        /// <summary>
        /// Reads a sbyte from this buffer
        /// </summary>
        /// <param name="position">Position</param>
        /// <returns>The sbyte.</returns>
        public sbyte ReadSByte(int position)
        {
            CheckBounds(position, 1);

            return (sbyte)storage.na()[position];
        }

        /// <summary>
        /// Reads a ushort from this buffer
        /// </summary>
        /// <returns>The ushort.</returns>
        /// <param name="position">Position.</param>
        public ushort ReadUInt16(int position)
        {
            // Every read takes its own position argument and leaves the stored position unchanged.
            return (ushort)ReadUnsigned(position, 2);
        }

        /// <summary>
        /// Reads a short from this buffer
        /// </summary>
        /// <returns>The short.</returns>
        /// <param name="position">Position.</param>
        public short ReadInt16(int position)
        {
            // The cast keeps the low 16 bits as a signed value, so bytes FF FF read as -1.
            return (short)ReadUnsigned(position, 2);
        }

        /// <summary>
        /// Reads a uint from this buffer
        /// </summary>
        /// <returns>The uint.</returns>
        /// <param name="position">Position.</param>
        public uint ReadUInt32(int position)
        {
            return (uint)ReadUnsigned(position, 4);
        }

        /// <summary>
        /// Reads a int from this buffer
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="position">Position.</param>
        public int ReadInt32(int position)
        {
            // Likewise, 0xFFFFFFFF reads as -1.
            return (int)ReadUnsigned(position, 4);
        }

        /// <summary>
        /// Reads a ulong from this buffer
        /// </summary>
        /// <returns>The ulong.</returns>
        /// <param name="position">Position.</param>
        public ulong ReadUInt64(int position)
        {
            return ReadUnsigned(position, 8);
        }

        /// <summary>
        /// Reads a long from this buffer
        /// </summary>
        /// <returns>The long.</returns>
        /// <param name="position">Position.</param>
        public long ReadInt64(int position)
        {
            return (long)ReadUnsigned(position, 8);
        }

        public float ReadSingle(int position)
        {
            IntFloatUnion union;
            // Both fields share the same four bytes. FloatValue is assigned only so the compiler
            // treats it as definitely assigned before it is read below.
            union.FloatValue = 0f;
            // For example, bits 0x3F800000 give 1.0f.
            union.IntBits = (int)ReadUnsigned(position, 4);
            return union.FloatValue;
        }

        public double ReadDouble(int position)
        {
            return BitConverter.Int64BitsToDouble((long)ReadUnsigned(position, 8));
        }

        /// <summary>
        /// Puts a byte into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteUInt8(int position, byte value)
        {
            WriteByte(position, value);
        }

        public void WriteUInt32(int position, uint value)
        {
            CheckBounds(position, 4);

            // WriteInteger does no range check, so every writer calls CheckBounds first.
            WriteInteger(position, 4, value);
        }

        public byte[] ReadAll()
        {
            // Starts at offset 0 regardless of Position.
            return ReadArray<byte>(0, Length());
        }

        public System.ArraySegment<byte> GetSegment(int position, int count)
        {
            // ArraySegment wraps the array without copying; its constructor throws if position and
            // count do not fit.
            return new System.ArraySegment<byte>(storage.na(), position, count);
        }

        /// <summary>
        /// Puts a ushort into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteUInt16(int position, ushort value)
        {
            CheckBounds(position, 2);

            WriteInteger(position, 2, value);
        }

        /// <summary>
        /// Puts a short into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteInt16(int position, short value)
        {
            CheckBounds(position, 2);

            // The cast sign-extends and WriteInteger keeps only the low two bytes, so -1 is stored
            // as FF FF.
            WriteInteger(position, 2, (ulong)value);
        }

        /// <summary>
        /// Only the position moves back to 0; the bytes are left as they are.
        /// </summary>
        public void Reset()
        {
            position = 0;
        }

        public byte[] ReadRemaining()
        {
            // Reads from Position to the end without advancing Position.
            return ReadArray<byte>(Position(), Length() - Position());
        }

        public static uint SwapBytes32(uint value)
        {
            // Reverses all four bytes: 0x11223344 becomes 0x44332211.
            return ((value & 0xff) << 24) | ((value & 0xff00) << 8) | ((value & 0xff0000) >> 8) | ((value & 0xff000000) >> 24);
        }

        /// <summary>
        /// Puts a int into the data
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteInt32(int position, int value)
        {
            CheckBounds(position, 4);


            WriteInteger(position, 4, (ulong)value);
        }

        /// <summary>
        /// Puts a byte into the buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteByte(int position, byte value)
        {
            CheckBounds(position, 1);


            storage.na()[position] = value;
        }

        /// <summary>
        /// Puts a sbyte into the buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteSByte(int position, sbyte value)
        {
            CheckBounds(position, 1);

            storage.na()[position] = (byte)value;
        }

        /// <summary>
        /// Fills a range of the data with one byte value
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        /// <param name="count">Number of bytes.</param>
        public void FillBytes(int position, byte value, int count)
        {
            // With count 0 nothing is written, and position may equal Length.
            CheckBounds(position, count);


            for (int i = 0; i < count; ++i)
            {
                storage.na()[position + i] = value;
            }
        }

        public void Resize(int size)
        {
            storage.DHiEeeFYueWA1S9(size);
        }




        /// <summary>
        /// Puts the ulong into the data
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteUInt64(int position, ulong value)
        {
            CheckBounds(position, 8);


            WriteInteger(position, 8, value);
        }

        public static ulong SwapBytes64(ulong value)
        {
            // Reverses all eight bytes: 0x0102030405060708 becomes 0x0807060504030201.
            return ((value & 0xff) << 56) | ((value & 0xff00) << 40) | ((value & 0xff0000) << 24) | ((value & 0xff000000) << 8) | ((value & 0xff00000000) >> 8) | ((value & 0xff0000000000) >> 24) | ((value & 0xff000000000000) >> 40) | ((value & 0xff00000000000000) >> 56);
        }


        /// <summary>
        /// Puts the long into the data
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteInt64(int position, long value)
        {
            CheckBounds(position, 8);


            WriteInteger(position, 8, (ulong)value);
        }

        /// <summary>
        /// Puts a double into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteDouble(int position, double value)
        {
            CheckBounds(position, 8);

            // Stores the raw IEEE 754 bits, so -0.0 and NaN payloads come back unchanged through
            // ReadDouble.
            WriteInteger(position, 8, (ulong)BitConverter.DoubleToInt64Bits(value));
        }

        /// <summary>
        /// Puts the float into the data
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteSingle(int position, float value)
        {
            CheckBounds(position, 4);

            IntFloatUnion union;
            // IntBits is assigned first only so the compiler accepts reading it after FloatValue
            // has overwritten the same bytes.
            union.IntBits = 0;
            union.FloatValue = value;

            WriteInteger(position, 4, (ulong)union.IntBits);
        }

        /// <summary>
        /// Puts a string into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="value">Value.</param>
        public void WriteUtf8String(int position, string value)
        {
            CheckBounds(position, value.Length);

            System.Text.Encoding.UTF8.GetBytes(value, 0, value.Length, storage.na(), position);
        }

        /// <summary>
        /// count is a byte count because Marshal.Copy copies bytes here; T is only checked against
        /// typeSizes.
        /// </summary>
        public int WriteNativeArray<T>(int position, nint pointer, int count) where T : struct
        {
            if (pointer == IntPtr.Zero)
            {
                throw new System.ArgumentNullException("Cannot add a null pointer");
            }

            if (count <= 0)
            {
                throw new System.ArgumentException("Cannot put an empty array");
            }

            if (!IsSupportedType<T>())
            {
                throw new System.ArgumentException("Cannot put an array of type " + typeof(T) + " into this buffer");
            }

            // Only little-endian hosts are handled; on big-endian hosts this throws
            // NotImplementedException.
            if (BitConverter.IsLittleEndian)
            {
                // The bytes end just before the given position: position 100 and count 8 fill 92
                // to 99, and 92 is returned.
                position -= count;

                CheckBounds(position, count);

                // Copy the array
                Marshal.Copy(pointer, storage.na(), position, count);
            }
            else
            {
                throw new NotImplementedException("Big Endian Support not implemented yet for putting typed arrays");
            }

            return position;
        }

        /// <summary>
        /// Puts a typed array segment into this array 
        /// </summary>
        /// <typeparam name="T">Array type</typeparam>
        /// <param name="position">Position</param>
        /// <param name="array">Array segment</param>
        public int WriteSegment<T>(int position, ArraySegment<T> array) where T : struct
        {
            // A default segment has a null Array. Comparing with default catches it before Count
            // or BlockCopy would use it.
            if (array.Equals(default(ArraySegment<T>)))
            {
                throw new System.ArgumentNullException("Cannot put a uninitialized array segment");
            }

            if (array.Count == 0)
            {
                throw new System.ArgumentException("Cannot put an empty array");
            }

            if (!IsSupportedType<T>())
            {
                throw new System.ArgumentException("Cannot put an array of type " + typeof(T) + " into this buffer");
            }

            if (BitConverter.IsLittleEndian)
            {
                // For example, 3 ints give 12 bytes.
                int byteCount = SegmentByteSize<T>(array);

                position -= byteCount; // Jump to right beginning

                CheckBounds(position, byteCount);

                // BlockCopy counts in bytes, so the element offset is scaled: offset 2 in an int
                // array starts at byte 8.
                int sourceOffset = ElementSize<T>() * array.Offset;

                // Copy the array
                System.Buffer.BlockCopy(array.Array, sourceOffset, storage.na(), position, byteCount);

            }
            else
            {
                throw new NotImplementedException("Big Endian Support not implemented yet for putting typed arrays");
            }

            // The returned start lets a caller place the next block directly in front of this one.
            return position;
        }

        /// <summary>
        /// Puts a typed array into this buffer
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="array">Array.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public int WriteArray<T>(int position, T[] array) where T : struct
        {
            if (array == null)
            {
                throw new System.ArgumentNullException("Cannot put a null array");
            }

            // This segment covers the whole array; an empty array is still rejected by
            // WriteSegment.
            return WriteSegment<T>(position, new ArraySegment<T>(array));
        }

        /// <summary>
        /// Gets a typed array from this byte buffer
        /// </summary>
        /// <returns>The array.</returns>
        /// <param name="position">Position.</param>
        /// <param name="numberOfTypedElements">Number of typed elements.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public T[] ReadArray<T>(int position, int numberOfTypedElements) where T : struct
        {
            CheckBounds(position, numberOfTypedElements);

            T[] result = new T[numberOfTypedElements];

            System.Buffer.BlockCopy(storage.na(), position, result, 0, ArrayByteSize(result));

            return result;
        }

        /// <summary>
        /// Gets bytes as a byte array
        /// </summary>
        /// <returns>byte Array</returns>
        /// <param name="position">Position.</param>
        /// <param name="numberOfBytes">Number of bytes.</param>
        public byte[] ReadBytes(int position, int numberOfBytes)
        {
            return ReadArray<byte>(position, numberOfBytes);
        }

        public MemoryStream CreateStream(int position, int count)
        {
            // The stream reads and writes the same bytes without copying, and it cannot grow past
            // count.
            return new MemoryStream(storage.na(), position, count);
        }

        public string ReadUtf8String(int position, int count)
        {
            // GetString throws if position and count fall outside the array.
            return System.Text.Encoding.UTF8.GetString(storage.na(), position, count);
        }


        /// <summary>
        /// Creates a new buffer that targets an existing byte array
        /// </summary>
        /// <param name="bytes">The array to target</param>
        public IBitReader(byte[] bytes)
            : this(bytes, 0)
        {

        }

        /// <summary>
        /// Creates a new buffer that targets an existing byte array starting at an offset
        /// </summary>
        /// <param name="bytes">Bytes.</param>
        /// <param name="offset">Offset.</param>
        public IBitReader(byte[] bytes, int offset)
        {
            storage = new ByteArrayStorage(bytes);
            // The offset becomes the starting Position and is not range-checked.
            position = offset;
        }

        /// <summary>
        /// Creates a new buffer that allocates n bytes
        /// </summary>
        /// <param name="numberOfAllocatedBytes">Number of allocated bytes.</param>
        public IBitReader(int numberOfAllocatedBytes)
            : this(new byte[numberOfAllocatedBytes])
        {

        }

        public IBitReader(IByteStorage byteStorage, int offset)
        {
            storage = byteStorage;
            position = offset;
        }

        /// <summary>
        /// Creates a copy of the buffer starting at the current position
        /// </summary>
        /// <returns>The buffer.</returns>
        public IBitReader Duplicate()
        {
            // The copy shares the same storage and only its position is independent, so writes
            // through either reader are seen by both.
            return new IBitReader(storage, Position());
        }

        #region other names
        // The record tables call the readers and writers above under these names as well.

        public int GetInt(int position) => ReadInt32(position);
        public int cwOVYLxWiZbf(int position) => ReadInt32(position);
        public int GetPosition() => Position();
        public int ph() => Position();
        public byte GetByte(int position) => ReadByte(position);
        public byte UftBUXLyL(int position) => ReadByte(position);
        public ushort GetUShort(int position) => ReadUInt16(position);
        public uint GetUInt(int position) => ReadUInt32(position);
        public uint XH3mOxibSNZ4t(int position) => ReadUInt32(position);
        public void PutByte(int position, byte value) => WriteByte(position, value);
        public void pj(int position, byte value) => WriteByte(position, value);
        public void PutUShort(int position, ushort value) => WriteUInt16(position, value);
        public void PutUInt(int position, uint value) => WriteUInt32(position, value);
        public void pk(int position, uint value) => WriteUInt32(position, value);
        #endregion

        #region helper

        private void CheckBounds(int position, int count)
        {
            // Written as position > Length - count so that position + count cannot overflow. With
            // Length 10 and count 4, positions 0 to 6 pass.
            if (position < 0 || position > storage.mz() - count)
            {
                throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads 1 to 8 bytes and constructs a unsigned value
        /// </summary>
        /// <returns>The or next 64bit to unsigned variable.</returns>
        /// <param name="position">Position.</param>
        /// <param name="numberOfUsedBytes">Number of contents bytes.</param>
        protected ulong ReadUnsigned(int position, int numberOfUsedBytes)
        {
            CheckBounds(position, numberOfUsedBytes);

            ulong result = 0;

            if (BitConverter.IsLittleEndian)
            {
                // On little-endian hosts the byte at position is the least significant, so 34 12
                // reads as 0x1234. On big-endian hosts it is the most significant, so the data
                // follows host order.
                for (int i = 0; i < numberOfUsedBytes; ++i)
                {
                    // Take bytes from front (right to left)
                    result |= ((ulong)(storage.na()[position + i])) << (i * 8);
                }
            }
            else
            {
                for (int j = 0; j < numberOfUsedBytes; ++j)
                {
                    result |= ((ulong)(storage.na()[position + numberOfUsedBytes - 1 - j])) << (j * 8);
                }
            }


            return result;
        }

        /// <summary>
        /// Mirror of ReadUnsigned: it uses the same host byte order, drops bytes above
        /// numberOfBytes, and does no bounds check.
        /// </summary>
        protected void WriteInteger(int position, int numberOfBytes, ulong value)
        {
            if (BitConverter.IsLittleEndian)
            {
                for (int i = 0; i < numberOfBytes; ++i)
                {
                    storage.na()[position + i] = (byte)(value >> (i * 8));
                }
            }
            else
            {
                for (int j = 0; j < numberOfBytes; ++j)
                {
                    storage.na()[position + numberOfBytes - 1 - j] = (byte)(value >> (j * 8));
                }
            }
        }
        #endregion

        /// <summary>
        /// Both fields sit at offset 0, so writing one reinterprets the same four bytes as the
        /// other.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct IntFloatUnion
        {
            [FieldOffset(0)]
            public int IntBits;

            [FieldOffset(0)]
            public float FloatValue;
        }
    }
}
