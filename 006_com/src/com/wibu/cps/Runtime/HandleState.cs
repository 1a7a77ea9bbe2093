/*
 * A plain value pair holding a lock flag and a handle value.
 */
namespace com.wibu.cps.Runtime
{
    public struct HandleState
    {
        public bool IsLocked;
        public uint HandleValue;
    }
}
