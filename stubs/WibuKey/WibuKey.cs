// Stand-in for the WibuKey dongle: the native driver API (WkWin64) that Licensing3.NativeMethods
// binds to behind NativeApiBase, and the WIBUKEYLib type library. No dongle is attached here, so
// every call fails and leaves NoKeyError for GetLastError.
using Licensing;

namespace WIBUKEYLib
{
    internal sealed class WibuKey : NativeApiBase
    {
        /// <summary>
        /// Error code of every call: no key is attached.
        /// </summary>
        internal const int NoKeyError = 1;

        private int lastError;

        internal override SessionHandle OpenSession(ResourceHandle resource, uint flags, nint selectCode, int firmCode, int userCode, nint context)
        {
            lastError = NoKeyError;
            return new SessionHandle(0);
        }

        internal override int CloseSession(SessionHandle session)
        {
            lastError = NoKeyError;
            return 0;
        }

        internal override int CryptSession(SessionHandle session, uint flags, nint input, nint output, uint length, nint context)
        {
            lastError = NoKeyError;
            return 0;
        }

        internal override int GetLastError()
        {
            return lastError;
        }

        internal override int SetLastError(int error)
        {
            lastError = error;
            return error;
        }

        internal override int QueryResource(ResourceHandle resource, uint flags, nint buffer, uint length)
        {
            lastError = NoKeyError;
            return 0;
        }

        internal override ResourceHandle AccessResource(uint flags, nint context)
        {
            lastError = NoKeyError;
            return new ResourceHandle(0);
        }

        internal override int ReleaseResource(ResourceHandle resource)
        {
            lastError = NoKeyError;
            return 0;
        }
    }
}
