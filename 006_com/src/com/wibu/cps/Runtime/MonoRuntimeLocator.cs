/*
 * Locates the Mono runtime's native library inside the current process and resolves four exported
 * Mono functions by name through IMonoApi. CreateApiBinding picks ModuleMonoApi when
 * Environment.OSVersion.Platform reports Unix, and ProcAddressMonoApi otherwise. ModuleMonoApi
 * first stores a native module helper in the static MonoApi field, which the handle search and
 * every later lookup depend on. That search scans the process module list, falls back to /proc
 * maps outside macOS and sets isMonoLinux as a side effect. ProcAddressMonoApi uses kernel32's
 * GetModuleHandle and GetProcAddress, which find only modules already loaded.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
namespace com.wibu.cps.Runtime
{
public class MonoRuntimeLocator
{
public interface IMonoApi
{
    nint GetMethodHeader();
    nint GetCompileMethod();
    nint GetClassImage();
    bool IsAvailable();
    nint GetImageLoaded();
}
protected static bool IsMacOs()
{
    return RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
}
[DllImport(@"kernel32.dll", EntryPoint = @"GetProcAddress", CallingConvention = CallingConvention.StdCall)]
internal static extern nint GetProcAddress(nint module, string procName);
[DllImport(@"kernel32.dll", EntryPoint = @"GetModuleHandle")]
public static extern nint GetModuleHandle(string moduleName);
/// <summary>
/// Shared by all ModuleMonoApi instances; each constructor replaces it, and their finalizers unload
/// through whichever helper it holds then.
/// </summary>
protected static INativeModule MonoApi;
/// <summary>
/// Takes the first module whose name IsMonoModule accepts; on macOS null is passed instead of the
/// file path, and without a match on macOS the result is zero.
/// </summary>
private static nint FindMonoHandle(ref bool isMonoLinux)
{
    isMonoLinux = false;
    var handle = IntPtr.Zero;
    ProcessModule monoModule = null;
    foreach (ProcessModule module in Process.GetCurrentProcess().Modules)
    {
        if (IsMonoModule(module.ModuleName, ref isMonoLinux))
        {
            monoModule = module;
            break;
        }
    }
    if (monoModule != null)
        handle = MonoApi.GetOrdinalPointer(IsMacOs() ? null : monoModule.FileName, 6);
    else if (!IsMacOs())
        handle = FindLinuxMonoHandle(ref isMonoLinux);
    return handle;
}
private static nint FindWindowsMonoHandle()
{
    // The bdwgc build is tried first; the sgen name is tried only when that returns zero.
    var handle = GetModuleHandle("mono-2.0-bdwgc.dll");
    if (handle == IntPtr.Zero)
        handle = GetModuleHandle("mono-2.0-sgen.dll");
    return handle;
}
/// <summary>
/// Reads /proc/&lt;pid&gt;/maps through bash and checks each line's path token; for
/// "/usr/lib/libmonosgen-2.0.so.1" the leading slash fails the StartsWith tests, but the Contains
/// test matches, so that path is loaded with isMonoLinux left false.
/// </summary>
private static nint FindLinuxMonoHandle(ref bool isMonoLinux)
{
    var process = new Process();
    process.StartInfo.FileName = @"/bin/bash";
    process.StartInfo.Arguments = @"-c 'cat /proc/" + Process.GetCurrentProcess().Id.ToString() + "/maps'";
    process.StartInfo.UseShellExecute = false;
    process.StartInfo.RedirectStandardOutput = true;
    process.Start();
    var reader = new StringReader(process.StandardOutput.ReadToEnd());
    // Group 1 needs at least four word characters at the start of the line, and group 2 is a run
    // of non-space characters with "mono" inside it.
    var pattern = new Regex(@"(\w{4,})-[A-Za-z0-9\s.,:-]*(\S{1,}mono\S{1,})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    string line;
    while ((line = reader.ReadLine()) != null)
    {
        Match match = pattern.Match(line);
        if (match.Success && IsMonoModule(match.Groups[2].Value, ref isMonoLinux))
        {
            return MonoApi.GetOrdinalPointer(match.Groups[2].Value, 6);
        }
    }
    // Reached when no line matches, so the flag is cleared and the caller sees no runtime.
    isMonoLinux = false;
    return IntPtr.Zero;
}
/// <summary>
/// Names starting with "mono" set isMonoLinux to true, so "mono-2.0-bdwgc.dll" passes with the flag
/// set, while "libmonobdwgc-2.0.so" passes through Contains with the flag false.
/// </summary>
private static bool IsMonoModule(string moduleName, ref bool isMonoLinux)
{
    if (moduleName.StartsWith("mono"))
    {
        isMonoLinux = true;
        return true;
    }
    if (moduleName.StartsWith("mono-sgen"))
    {
        isMonoLinux = true;
        return true;
    }
    isMonoLinux = false;
    if (moduleName.Contains("libmonobdwgc-2.0"))
        return true;
    if (moduleName.Contains("libmonosgen-2.0"))
        return true;
    return false;
}
public static MonoRuntimeLocator.IMonoApi CreateApiBinding()
{
    if (Environment.OSVersion.Platform == PlatformID.Unix)
        return new ModuleMonoApi();
    return new ProcAddressMonoApi();
}
private class ModuleMonoApi : IMonoApi
{
    private nint handle = IntPtr.Zero;
    private bool isMonoLinux;
    public ModuleMonoApi()
    {
        // MonoApi must be set before FindMonoHandle, which calls GetOrdinalPointer on it.
        MonoApi = MonoApiLoader.CreateNativeModule();
        handle = MonoRuntimeLocator.FindMonoHandle(ref isMonoLinux);
    }
    ~ModuleMonoApi()
    {
        if (handle != IntPtr.Zero)
            MonoRuntimeLocator.MonoApi.UnloadModule(handle);
    }
    public nint GetClassImage()
    {
        return MonoRuntimeLocator.MonoApi.GetFunctionPointer(handle, "mono_class_get_image");
    }
    public nint GetMethodHeader()
    {
        return MonoRuntimeLocator.MonoApi.GetFunctionPointer(handle, "mono_method_get_header");
    }
    public nint GetCompileMethod()
    {
        return MonoRuntimeLocator.MonoApi.GetFunctionPointer(handle, "mono_compile_method");
    }
    public nint GetImageLoaded()
    {
        return MonoRuntimeLocator.MonoApi.GetFunctionPointer(handle, "mono_image_loaded");
    }
    /// <summary>
    /// Reports available when a handle was found or when a "mono"-prefixed name set the flag, even
    /// if the handle is zero.
    /// </summary>
    public bool IsAvailable()
    {
        return handle != IntPtr.Zero || isMonoLinux;
    }
}
private class ProcAddressMonoApi : IMonoApi
{
    private nint handle = IntPtr.Zero;
    public ProcAddressMonoApi()
    {
        handle = MonoRuntimeLocator.FindWindowsMonoHandle();
    }
    public bool IsAvailable()
    {
        return handle != IntPtr.Zero;
    }
    public nint GetClassImage()
    {
        return MonoRuntimeLocator.GetProcAddress(handle, "mono_class_get_image");
    }
    public nint GetMethodHeader()
    {
        return MonoRuntimeLocator.GetProcAddress(handle, "mono_method_get_header");
    }
    public nint GetCompileMethod()
    {
        return MonoRuntimeLocator.GetProcAddress(handle, "mono_compile_method");
    }
    public nint GetImageLoaded()
    {
        return MonoRuntimeLocator.GetProcAddress(handle, "mono_image_loaded");
    }
}
}
}
