/*
 * Holds four mutable buffer options: block size, timeout, an auto-flush switch and an enabled
 * switch. They are read and written through paired get and set methods rather than properties.
 * Neither the setters nor the constructors check their input, so zero or negative sizes and
 * timeouts are stored exactly as given.
 */
using System.Runtime.CompilerServices;

namespace com.wibu.cps.Runtime
{
    public class BufferSettings
    {
        /// <summary>
        /// Applied by the parameterless constructor; the four-argument constructor does not fall
        /// back to it or to DefaultTimeout.
        /// </summary>
        public const int DefaultBlockSize = 64;

        public const int DefaultTimeout = 1000000;

        private int blockSize;

        private int timeout;

        private bool autoFlush;

        private bool enabled;

        [SpecialName]
        public int Timeout()
        {
            return this.timeout;
        }

        [SpecialName]
        public int BlockSize()
        {
            return this.blockSize;
        }

        [SpecialName]
        public void SetAutoFlush(bool value)
        {
            this.autoFlush = value;
        }

        /// <summary>
        /// Starts with DefaultBlockSize and DefaultTimeout, auto-flushing and enabled.
        /// </summary>
        public BufferSettings()
        {
            this.blockSize = DefaultBlockSize;
            this.timeout = DefaultTimeout;
            this.autoFlush = true;
            this.enabled = true;
        }

        [SpecialName]
        public bool IsEnabled()
        {
            return this.enabled;
        }

        /// <summary>
        /// Any int is accepted, including zero or negative values.
        /// </summary>
        [SpecialName]
        public void SetBlockSize(int value)
        {
            this.blockSize = value;
        }

        [SpecialName]
        public void SetTimeout(int value)
        {
            this.timeout = value;
        }

        [SpecialName]
        public bool AutoFlush()
        {
            return this.autoFlush;
        }

        /// <summary>
        /// Takes all four values as given, so a caller can start with auto-flush off or the whole
        /// buffer disabled.
        /// </summary>
        public BufferSettings(int blockSize, int timeout, bool autoFlush, bool enabled)
        {
            this.blockSize = blockSize;
            this.timeout = timeout;
            this.autoFlush = autoFlush;
            this.enabled = enabled;
        }

        [SpecialName]
        public void SetEnabled(bool value)
        {
            this.enabled = value;
        }
    }
}
