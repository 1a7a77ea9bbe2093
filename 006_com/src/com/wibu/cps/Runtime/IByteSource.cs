namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Supplies the bytes stored under an index; UnicodeReader reads them as text.
    /// </summary>
    internal interface IByteSource
    {
        byte[] rq(int index);
    }
}
