/*
 * Empty public class with only a parameterless constructor and no state.
 */
namespace com.wibu.cps.Runtime
{
    public class RuntimeBase
    {
        public RuntimeBase()
        {
        }
    }
}
