/*
 * Keeps one process-wide pending exception built from a native error code and an ANSI message
 * pointer. A code of 0 clears it, and ThrowPendingError throws whatever is stored.
 */
using System;
using System.Runtime.InteropServices;

namespace com.wibu.cps.Runtime
{
    internal static class NativeErrorHolder
    {
        internal static Exception pendingError;

        internal static void SetError(int errorCode, IntPtr message)
        {
            if (errorCode == 0)
            {
                NativeErrorHolder.pendingError = null;
                return;
            }
            string text = Marshal.PtrToStringAnsi(message);
            // For example, code 5 with text "bad" produces "Error 5:", a newline, then "bad".
            NativeErrorHolder.pendingError = new InvalidProgramException(string.Format("Error {0}:{1}{2}", errorCode, Environment.NewLine, text));
        }

        internal static void ThrowPendingError()
        {
            throw NativeErrorHolder.pendingError;
        }
    }
}
