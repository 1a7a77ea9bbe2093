/*
 * Default and None share the value zero, so they compare equal; Extended is one.
 */
namespace com.wibu.cps.Runtime
{
    public enum ValidationMode
    {
        Default = 0,
        None = Default,
        Extended = 1
    }
}
