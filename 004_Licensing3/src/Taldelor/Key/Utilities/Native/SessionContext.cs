using System;

namespace Taldelor.Key.Utilities.Native
{
    /// <summary>
    /// Context pointer handed to the key driver with a session (the context argument of
    /// NativeApiBase.OpenSession), kept in NativeSessionData.
    /// </summary>
    internal struct SessionContext
    {
        public IntPtr Context;
    }
}
