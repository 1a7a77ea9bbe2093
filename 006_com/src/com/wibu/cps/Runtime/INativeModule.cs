/*
 * Interface for loading and unloading native modules and looking up function pointers by name or
 * by ordinal.
 */
using System;

namespace com.wibu.cps.Runtime
{
    public interface INativeModule
    {
        IntPtr GetFunctionPointer(IntPtr module, string name);
        IntPtr LoadModule(string path);
        void UnloadModule(IntPtr module);
        IntPtr GetOrdinalPointer(string name, int ordinal);
    }
}
