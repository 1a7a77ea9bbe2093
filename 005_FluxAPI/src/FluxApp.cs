using Flux;
using System;
using System.IO.Pipes;
using System.Windows;


namespace Flux.API
{
    public static class FluxApp
    {
        public static bool IsRunning
        {
            get
            {
                // An existing mutex with this name is taken to mean that an instance is running.
                // The handle is closed again so that it does not keep the mutex alive.
                if (!System.Threading.Mutex.TryOpenExisting(sAppId, out var mutex))
                    return false;
                mutex.Dispose();
                return true;
            }
        }

        static readonly string sAppId = "meta-" + nameof(Flux).ToLower();

        /// <summary>
        /// Throws TimeoutException when no instance accepts the connection within timeoutMS.
        /// </summary>
        public static void SubmitScriptFile(string file, int timeoutMS)
        {
            using (var pipe = new NamedPipeClientStream(".", sAppId, PipeDirection.Out))
            {
                pipe.Connect(timeoutMS);
                // The running instance splits the payload on the "[<sep>]" token to separate the
                // command from the path.
                pipe.Write("-script[<sep>]" + file);
            }
        }
    }
}
