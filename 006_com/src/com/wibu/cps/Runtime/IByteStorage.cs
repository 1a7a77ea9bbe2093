namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// The bytes behind an IBitReader.
    /// </summary>
    public interface IByteStorage
    {
        /// <summary>
        /// The backing array itself, not a copy.
        /// </summary>
        byte[] na();

        /// <summary>
        /// Length of the backing array.
        /// </summary>
        int mz();

        /// <summary>
        /// Grows the storage to size bytes. The old bytes move to the end, because records are
        /// written from the back to the front.
        /// </summary>
        void DHiEeeFYueWA1S9(int size);
    }
}
