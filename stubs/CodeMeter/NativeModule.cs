// Stand-in for the protection runtime's native module (outside code), through which
// MonoRuntimeLocator loads libraries and looks up their functions. No native module ships
// here, so it loads nothing: every module and function pointer is null.
using System;

namespace com.wibu.cps.Runtime
{
    internal class NativeModule : INativeModule
    {
        public IntPtr GetFunctionPointer(IntPtr module, string name)
        {
            return IntPtr.Zero;
        }

        public IntPtr LoadModule(string path)
        {
            return IntPtr.Zero;
        }

        public void UnloadModule(IntPtr module)
        {
        }

        public IntPtr GetOrdinalPointer(string name, int ordinal)
        {
            return IntPtr.Zero;
        }
    }
}
