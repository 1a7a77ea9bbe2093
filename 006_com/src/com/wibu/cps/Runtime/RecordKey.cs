/*
 * Mutable struct wrapping a single int; a default RecordKey has Value zero.
 */
namespace com.wibu.cps.Runtime
{
    public struct RecordKey
    {
        public int Value;

        public RecordKey(int value)
        {
            Value = value;
        }
    }
}
