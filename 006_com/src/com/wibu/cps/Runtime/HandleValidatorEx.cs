/*
 * Like HandleValidator, but with an extra byte code before the handle.
 */
namespace com.wibu.cps.Runtime
{
    public delegate bool HandleValidatorEx(IFieldReader reader, byte code, uint handle);
}
