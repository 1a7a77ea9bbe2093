// Stand-in for the protection runtime's start-up loader (outside code), which loads the
// runtime's native module before TargetFrameworkPatcher goes on. No native module ships here,
// so Initialize loads nothing.
namespace com.wibu.cps.Runtime
{
    internal static class ModuleLoader
    {
        internal static void Initialize()
        {
        }
    }
}
