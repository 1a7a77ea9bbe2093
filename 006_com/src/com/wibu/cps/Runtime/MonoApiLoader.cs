namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Gives MonoRuntimeLocator the native module it looks Mono up through.
    /// </summary>
    internal static class MonoApiLoader
    {
        internal static INativeModule CreateNativeModule()
        {
            return new NativeModule();
        }
    }
}
