/*
 * Delegate signature for a check that takes a field reader and a handle.
 */
namespace com.wibu.cps.Runtime
{
    public delegate bool HandleValidator(IFieldReader reader, uint handle);
}
