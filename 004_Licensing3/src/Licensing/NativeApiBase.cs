/*
 * Wraps a native session and resource API behind an abstract contract, with a 64-bit
 * implementation that forwards each call to exported functions in native libraries through
 * P/Invoke. A caller first gets a ResourceHandle from AccessResource and opens a SessionHandle on
 * it with OpenSession. It then runs CryptSession or QueryResource against those handles, and
 * finally closes the session and releases the resource. The implementation only converts the
 * handles to and from their raw integer values and passes every other argument through unchanged.
 * The native error state is read and written through GetLastError and SetLastError.
 */
using Licensing;
using Licensing3;
using System;
namespace Licensing
{
    /// <summary>
    /// Subclasses supply the platform-specific binding, so callers can work with handles and status
    /// codes without knowing which native library sits behind them.
    /// </summary>
    internal abstract class NativeApiBase
    {
        internal abstract SessionHandle OpenSession(ResourceHandle resource, uint flags, nint selectCode, int firmCode, int userCode, nint context);
        internal abstract int CloseSession(SessionHandle session);
        internal abstract int CryptSession(SessionHandle session, uint flags, nint input, nint output, uint length, nint context);
        internal abstract int GetLastError();
        internal abstract int SetLastError(int error);
        internal abstract int QueryResource(ResourceHandle resource, uint flags, nint buffer, uint length);
        internal abstract ResourceHandle AccessResource(uint flags, nint context);
        internal abstract int ReleaseResource(ResourceHandle resource);
        /// <summary>
        /// IntPtr.Size is the pointer size of the running process, not of the operating system, so
        /// a 32-bit process on a 64-bit OS returns true here.
        /// </summary>
        public static bool Is32Bit()
        {
            return 4 == IntPtr.Size;
        }
        /// <summary>
        /// Is32Bit and Is64Bit can both be false only on a pointer size other than 4 or 8 bytes.
        /// </summary>
        public static bool Is64Bit()
        {
            return 8 == IntPtr.Size;
        }
    }
}
namespace Licensing3
{
    /// <summary>
    /// Each DllImport attribute repeats the library file name as a literal instead of using the
    /// constants below, so changing a constant does not change which library is loaded.
    /// </summary>
    internal class NativeMethods : NativeApiBase
    {
        public const string WkWin64Library = "WkWin64.dll";
        public const string WkExt64Library = "WkExt64.dll";
        public const string ControlPanelLibrary = "wibuke64.cpl";
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbOpen2")]
        internal static extern int WkbOpen2(int resource, uint flags, nint selectCode, int firmCode, int userCode, nint context);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbClose2")]
        internal static extern int WkbClose2(int session);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbCrypt2")]
        internal static extern int WkbCrypt2(int session, uint flags, nint input, nint output, uint length, nint context);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbGetLastError")]
        internal static extern int WkbGetLastError();
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbSetLastError")]
        internal static extern int WkbSetLastError(int error);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbQueryInfo2")]
        internal static extern int WkbQueryInfo2(int resource, uint flags, nint buffer, uint length);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbAccess2")]
        internal static extern int WkbAccess2(uint flags, nint context);
        [System.Runtime.InteropServices.DllImport("WkWin64.dll", EntryPoint = "WkbRelease2")]
        internal static extern int WkbRelease2(int resource);
        /// <summary>
        /// This import and the control panel import below are not part of the NativeApiBase
        /// contract, so they can only be reached as static calls on NativeMethods.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("WkExt64.dll", EntryPoint = "WkxGetLastError")]
        internal static extern int WkxGetLastError();
        [System.Runtime.InteropServices.DllImport("wibuke64.cpl", EntryPoint = "WktShowControlPanel")]
        internal static extern bool WktShowControlPanel(uint flags, int page);
        /// <summary>
        /// Returns the native status code unchanged, and the SessionHandle is not altered, so
        /// callers decide what the code means.
        /// </summary>
        internal override int CloseSession(SessionHandle session)
        {
            return NativeMethods.WkbClose2(session.Handle);
        }
        internal override int CryptSession(SessionHandle session, uint flags, nint input, nint output, uint length, nint context)
        {
            return NativeMethods.WkbCrypt2(session.Handle, flags, input, output, length, context);
        }
        internal override int GetLastError()
        {
            return NativeMethods.WkbGetLastError();
        }
        /// <summary>
        /// The raw integer from the native open call is wrapped without inspection, so callers must
        /// judge whether the session is valid, for example through GetLastError.
        /// </summary>
        internal override SessionHandle OpenSession(ResourceHandle resource, uint flags, nint selectCode, int firmCode, int userCode, nint context)
        {
            return new SessionHandle(NativeMethods.WkbOpen2(resource.Handle, flags, selectCode, firmCode, userCode, context));
        }
        internal override int QueryResource(ResourceHandle resource, uint flags, nint buffer, uint length)
        {
            return NativeMethods.WkbQueryInfo2(resource.Handle, flags, buffer, length);
        }
        internal override int SetLastError(int error)
        {
            return NativeMethods.WkbSetLastError(error);
        }
        /// <summary>
        /// As with OpenSession, the returned integer becomes a ResourceHandle without any check,
        /// and that handle is later passed back to ReleaseResource through its Handle value.
        /// </summary>
        internal override ResourceHandle AccessResource(uint flags, nint context)
        {
            return new ResourceHandle(NativeMethods.WkbAccess2(flags, context));
        }
        internal override int ReleaseResource(ResourceHandle resource)
        {
            return NativeMethods.WkbRelease2(resource.Handle);
        }
    }
}
