using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;


using Win32;

namespace ProcessHelperTools
{
    /// <summary>
    /// Class that implements helper functions to work
    /// with processes.
    /// </summary>
    /// <remarks>
    /// The exposed methods can find a window based
    /// on its window caption, window class or the process
    /// name. These methods return the window handle which
    /// can be later passed to SetForegroundWindow to bring
    /// it to the top of the Z order.
    /// </remarks>
    public class ProcessHelper
    {
        /// <summary>
        /// Find a window/process based on it's process name.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <returns>The window handle of the process (if found).</returns>
        public static IntPtr FindProcessByName(string processName)
        {
            /* Find process which does have a window handle. */
            return FindProcessByName(processName, null);
        }

        /// <summary>
        /// Find a window/process based on it's process name and window caption.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <param name="windowCaption">Caption of window, to check if the window
        /// of the process has this name</param>
        /// <returns>The window handle of the process (if found).</returns>
        public static IntPtr FindProcessByName(string processName, string windowCaption)
        {
            Process process = null;
            return FindProcessByName(processName, windowCaption, ref process);
        }

        /// <summary>
        /// Find a window/process based on it's process name and window caption.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <param name="windowCaption">Caption of window, to check if the window
        /// of the process has this name</param>
        /// <param name="process">When not null, receives the found process and
        /// the search by window caption is skipped.</param>
        /// <returns>The window handle of the process (if found).</returns>
        public static IntPtr FindProcessByName(string processName, string windowCaption, ref Process process)
        {
            // Window-lookup helpers return the handle as an int and cast it to IntPtr; zero means
            // not found.
            int hWnd = 0;

            /* Find process which has the given main window title. */
            if (windowCaption != null && windowCaption != "" && process == null)
            {
                hWnd = User.FindWindow(null, windowCaption);
                if (hWnd != 0) return (IntPtr)hWnd;
            }

            if (processName != null && processName != "")
            {
                string strTmpProcessName = processName.ToLower();
                /* Find process by the given process name. */
                Process[] processes = Process.GetProcesses();

                for (int i = 0; i < processes.Length; i++)
                {
                    // The name match ignores case, and the first matching process wins, even if it
                    // has no main window.
                    string name;
                    try
                    {
                        name = processes[i].ProcessName;
                    }
                    catch (InvalidOperationException)
                    {
                        // Mono reads a process's name only when it is asked for, and a process
                        // that has exited since GetProcesses has none; it is passed over.
                        continue;
                    }
                    if (name.ToLower().Equals(strTmpProcessName))
                    {
                        // When the process has no main window, MainWindowTitle is empty, and
                        // another window may share the title, so a window found that does not
                        // belong to this process gives way to the process's main window handle
                        // (zero when it has none, and always under Mono).
                        hWnd = User.FindWindow(null, processes[i].MainWindowTitle);
                        int pid = 0;
                        User.GetWindowThreadProcessId((IntPtr)hWnd, ref pid);
                        if (pid != processes[i].Id) hWnd = (int)processes[i].MainWindowHandle;
                        // Because of the null check, a caller who passes a null process never gets
                        // the match back; only a caller who passes a non-null process has it
                        // replaced.
                        if (process != null) process = processes[i];
                        return (IntPtr)hWnd;
                    }
                }
            }

            return IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        static extern bool AllowSetForegroundWindow(int processId);

        private const int ASFW_ANY = -1;

        [DllImport("user32.dll")]
        static extern void SwitchToThisWindow(IntPtr hWnd, int fAltTab);

        /// <summary>
        /// Find a window based on it's window class.
        /// </summary>
        /// <param name="className">Name of the window class.</param>
        /// <returns>The window handle of the window class (if found).</returns>
        public static IntPtr FindProcessByClass(string className)
        {
            /* Find process which does have a window handle. */
            return FindProcessByClass(className, null);
        }

        /// <summary>
        /// Find a window based on it's window class and window caption.
        /// </summary>
        /// <param name="className">Class name of the window.</param>
        /// <param name="windowCaption">Caption of window, to check if the window
        /// hsa this name.</param>
        /// <returns>The window handle of the window (if found).</returns>
        public static IntPtr FindProcessByClass(string className, string windowCaption)
        {
            int hWnd = 0;

            // A null caption is passed through to FindWindow, so only the class has to match.
            if (className != null)
            {
                hWnd = User.FindWindow(className, windowCaption);
                return (IntPtr)hWnd;
            }

            return IntPtr.Zero;
        }

        public static void PutInForeground(IntPtr handle, IntPtr parentHandle)
        {
            if (handle != IntPtr.Zero)
            {
                /* If window is minimized, restore it. */
                if (User.IsIconic(handle) == 1)
                {
                    // SW_RESTORE restores a minimized window before it is brought forward.
                    User.ShowWindow(handle, ShowCommands.SW_RESTORE);
                }
                int pidOwnTop = 0;

                int topOfMyWin = User.GetForegroundWindow();
                int current = Kernel.GetCurrentThreadId();
                int topThread = User.GetWindowThreadProcessId((IntPtr)topOfMyWin, ref pidOwnTop);

                // Attaching this thread's input to the thread that owns the current foreground
                // window lets SetForegroundWindow and SetFocus take effect, which Windows would
                // otherwise refuse from a background thread; the attach is undone after the calls.
                User.AttachThreadInput(current, topThread, 1);

                /* Put process in the foreground. */
                User.SetForegroundWindow(handle);
                User.SetFocus(handle);
                User.BringWindowToTop(handle);
                User.AttachThreadInput(current, topThread, 0);
            }
        }

        /// <summary>
        /// Converts a string (hex/decimal/integer) value to a uint value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>The uint value.</returns>
        public static uint ConvertValue(string value)
        {
            try /* Try to convert to a uint value. */
            {
                // "0x1F" gives 31; the prefix check ignores case.
                if (value.ToLower().StartsWith("0x")) /* Value is hex. */
                {
                    return Convert.ToUInt32(value.Substring(2), 16);
                }
                else if (value.StartsWith("\'")) /* Value is ascii char. */
                {
                    // All quote characters are removed before encoding, so "'A'" gives 65, the
                    // ASCII code of A; a value of just quotes yields no bytes, and the index error
                    // is caught and gives 0.
                    byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(value.Replace("\'", ""));
                    return asciiBytes[0];
                }
                else
                {
                    // A plain decimal string; a negative value, text, or a value above
                    // uint.MaxValue throws and gives 0.
                    return Convert.ToUInt32(value);
                }
            }
            catch (Exception)
            {
                // A null value also ends up here, so 0 stands both for a real zero and for any
                // input that could not be converted.
                return 0;
            }
        }
    }
}
