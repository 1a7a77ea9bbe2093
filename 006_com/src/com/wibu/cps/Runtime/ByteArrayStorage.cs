using System;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Byte storage over a managed array.
    /// </summary>
    public class ByteArrayStorage : IByteStorage
    {
        private byte[] bytes;

        public ByteArrayStorage(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] na()
        {
            return bytes;
        }

        public int mz()
        {
            return bytes.Length;
        }

        public void DHiEeeFYueWA1S9(int size)
        {
            // With 8 bytes grown to 16, the old bytes land at 8 to 15 and 0 to 7 are zero.
            byte[] grown = new byte[size];
            Buffer.BlockCopy(bytes, 0, grown, size - bytes.Length, bytes.Length);
            bytes = grown;
        }
    }
}
