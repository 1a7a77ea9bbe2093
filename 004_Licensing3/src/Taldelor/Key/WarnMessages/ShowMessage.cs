using System;

namespace Taldelor.Key.WarnMessages
{
    /// <summary>
    /// Shows a warning to the interactive user when constructed.
    /// </summary>
    public class ShowMessage
    {
        public ShowMessage(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
