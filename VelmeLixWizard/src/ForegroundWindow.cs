/*
 * Exposes one shared IWin32Window whose handle is whatever window is in the foreground at the
 * moment Handle is read.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VelmeLixWizard
{
    public class ForegroundWindow : IWin32Window
    {
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        static extern IntPtr GetForegroundWindow();

        ForegroundWindow() { }

        static ForegroundWindow _window = new ForegroundWindow();

        public static IWin32Window Instance
        {
            get { return _window; }
        }

        IntPtr IWin32Window.Handle
        {
            // Queried on every read rather than stored, so the single instance follows foreground
            // changes.
            get { return GetForegroundWindow(); }
        }
    }
}
