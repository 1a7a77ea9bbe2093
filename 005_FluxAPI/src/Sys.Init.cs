using System.Windows;

namespace Flux.API
{
    partial class Sys
    {
        /// <summary>
        /// Keeps the main window, bridges the engine's selection, configuration and workflow
        /// events to the script events, hands the engine's output to the output printer, then
        /// starts the engine.
        /// </summary>
        internal static void Init(Window win, ELib flags, string datapath)
        {
            sWin = win;
            Hub.SelectionChanged += OnSelectionChanged;
            Hub.ConfigChanged += OnConfigChanged;
            Hub.TriggerExternal += TriggerExternal;
            FX.Printed += OutPrint;
            FX.Init(flags, datapath);
        }
    }
}
