/*
 * Turns bytes fetched from a static IByteSource into UTF-16 text. SetSource must run before any
 * read.
 */
using System.Text;

namespace com.wibu.cps.Runtime
{
    internal static class UnicodeReader
    {
        private static IByteSource source;

        internal static string ReadUnicodeString(int index, ref string text)
        {
            byte[] bytes = source.rq(index);
            // Encoding.Unicode decodes the bytes as UTF-16 little-endian.
            string result = Encoding.Unicode.GetString(bytes);
            // The decoded string is stored into text as well as returned.
            text = result;
            return result;
        }

        internal static void SetSource(IByteSource value)
        {
            source = value;
        }
    }
}
