/*
 * Owns or wraps a block of unmanaged memory sized for one T and copies values in and out through
 * Marshal. Most constructors allocate with AllocHGlobal, optionally filling the block from a T
 * value or from a byte array of exactly the right size. The IntPtr constructor instead wraps an
 * existing pointer without taking ownership. Free, which the finalizer calls, releases only memory
 * this instance allocated itself.
 */
using System;
using System.Runtime.InteropServices;

namespace com.wibu.cps.Runtime
{
    public class NativeBuffer<T>
    {
        #region Fields

        private IntPtr pointer;
        private bool ownsMemory;

        #endregion

        #region Constructors and Destructors
        
        public NativeBuffer(byte[] data)
        {
            // The array must be exactly Marshal.SizeOf<T>() bytes long; otherwise nothing is
            // allocated and an exception is thrown.
            if (data.Length != GetSize())
            {
                throw new Exception("Invalid data");
            }
            Allocate();
            Marshal.Copy(data, 0, GetPointer(), GetSize());
        }

        ~NativeBuffer()
        {
            Free();
        }
        #endregion

        #region Properties

        public IntPtr GetPointer()
        {
            return pointer;
        }

        private void SetPointer(IntPtr value)
        {
            pointer = value;
        }

        public int GetSize()
        {
            return Marshal.SizeOf<T>();
        }

        #endregion

        #region Public Methods

        public NativeBuffer(IntPtr existingPointer)
        {
            // A wrapped pointer is never freed by this instance, so the caller keeps
            // responsibility for releasing it.
            ownsMemory = false;
            SetPointer(existingPointer);
        }

        public NativeBuffer(T value)
        {
            Allocate();
            try
            {
                Marshal.StructureToPtr(value, GetPointer(), false);
            }
            catch
            {
                // Releases the new block before rethrowing, so a failed conversion does not leave
                // the allocation held.
                Free();
                throw;
            }
        }

        public NativeBuffer()
        {
            Allocate();
        }

        public T Read()
        {
            return (T) Marshal.PtrToStructure(GetPointer(), typeof (T));
        }

        #endregion

        #region Methods

        private void Free()
        {
            // Returns early for a null pointer or borrowed memory, so calling Free twice does no
            // harm.
            if ((GetPointer() == IntPtr.Zero) || (!ownsMemory))
            {
                return;
            }
            Marshal.FreeHGlobal(GetPointer());
            SetPointer(IntPtr.Zero);
            ownsMemory = false;
        }

        public byte[] ToBytes()
        {
            var bytes = new byte[GetSize()];
            Marshal.Copy(GetPointer(), bytes, 0, GetSize());
            return bytes;
        }

        private void Allocate()
        {
            // Frees any block this instance already owns before allocating a new one.
            Free();
            ownsMemory = true;
            SetPointer(Marshal.AllocHGlobal(GetSize()));
        }
        #endregion
    }
}
