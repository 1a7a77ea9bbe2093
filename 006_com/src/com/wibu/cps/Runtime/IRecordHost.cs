/*
 * Contract for records bound from an offset and a bit reader, which expose a reader through
 * Stream.
 */
namespace com.wibu.cps.Runtime
{
    public interface IRecordHost
    {
        void Initialize(int offset, IBitReader reader);

        IBitReader Stream();
    }
}
