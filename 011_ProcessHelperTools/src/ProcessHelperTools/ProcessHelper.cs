using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using Win32;

namespace ProcessHelperTools
{
	public class ProcessHelper
	{
		private const int ASFW_ANY = -1;

		[DllImport("user32.dll")]
		private static extern bool AllowSetForegroundWindow(int processId);

		[DllImport("user32.dll")]
		private static extern void SwitchToThisWindow(IntPtr hWnd, int fAltTab);

		#region "Constructor"
		public ProcessHelper()
		{
		}
		#endregion

		#region "Process Finder"

		static public IntPtr FindProcessByName(string processName)
		{
			return FindProcessByName(processName, null);
		}

		static public IntPtr FindProcessByName(string processName, string windowCaption)
		{
			Process process = null;
			return FindProcessByName(processName, windowCaption, ref process);
		}

		static public IntPtr FindProcessByName(string processName, string windowCaption, ref Process process)
		{
			int hWnd = 0;

			// The caption lookup is tried first, and only when no Process object was passed in.
			if (windowCaption != null && windowCaption != "" && process == null)
			{
				hWnd = User.FindWindow(null, windowCaption);

				if ( hWnd != 0 )
				{
					return (IntPtr)hWnd;
				}
			}

			if ( processName != null && processName != "" )
			{
				string lprocessName = processName.ToLower();

				// The first process whose name matches, ignoring case, wins, even if its window
				// lookup yields zero.
				Process[] ps = Process.GetProcesses();
				for(int i=0; i<ps.Length; i++)
				{
					if (ps[i].ProcessName.ToLower().Equals(lprocessName))
					{
						// The handle comes from a title search, so another window with the same
						// title can be returned, and zero if the process has no main window.
						hWnd = User.FindWindow(null, ps[i].MainWindowTitle);
						
						// The found process is written back only when the caller passed a non-null
						// process; a null reference stays null.
						if ( process != null )
						{
							process = ps[i];
						}

						return (IntPtr)hWnd;
					}
				}
			}

			return IntPtr.Zero;
		}

		static public IntPtr FindProcessByClass(string className)
		{
			return FindProcessByClass(className, null);
		}

		static public IntPtr FindProcessByClass(string className, string windowCaption)
		{
			int hWnd = 0;

			if (className != null)
			{
				hWnd = User.FindWindow(className, windowCaption);
				return (IntPtr)hWnd;
			}

			return IntPtr.Zero;
		}

		#endregion

		#region "Put In Foreground"
		static public void PutInForeground(IntPtr handle, IntPtr parentHandle)
		{
			if ( handle != IntPtr.Zero)
			{

				int pidForeground = 0;

				// can't bring an iconic window into focus so restore it.
				if ( User.IsIconic(handle) == 1 )
				{
					User.ShowWindow(handle, User.SW_RESTORE);
				}
					
					// Get the handle to the currently active window.
				int ctlForeground = User.GetForegroundWindow();

					// Get the thread ID for the currently active process window  
					// and the window we are trying to put into focus.
				int tidCurrent = Kernel.GetCurrentThreadId();
				// Input is attached to the foreground window's thread so the focus calls below are
				// allowed from this thread.
				int tidForeground = User.GetWindowThreadProcessId((IntPtr)ctlForeground, ref pidForeground);
					
					// attach the current window with the one in focus so that
					// we can put our process into forecus.
				User.AttachThreadInput(tidCurrent, tidForeground, 1);

					// set the window into focus
				User.SetForegroundWindow(handle);
					// focus on the window.
				User.SetFocus(handle);
					// bring the window to the top of the visible area as well.
				User.BringWindowToTop(handle);

					// Detach ourself so that input is directed to the orginal thread.
				User.AttachThreadInput(tidCurrent, tidForeground, 0);
			}
		}
		#endregion

		static public uint ConvertValue(string value)
		{
			try
			{
                
				// Hex values need the 0x prefix, e.g. "0x1F" gives 31. A quoted value gives the
				// code of its first character, e.g. "'A'" gives 65.
				if (value.ToLower().StartsWith("0x"))
				{
					return Convert.ToUInt32(value.Substring(2), 16);
				}
				else
				{
					if (value.StartsWith("'"))
					{
						Encoding ascii = Encoding.ASCII;
						byte[] encodedBytes = ascii.GetBytes(value.Replace("'", ""));
						return (uint)encodedBytes[0];
					}

					return Convert.ToUInt32(value);
				}
			}
			catch (Exception)
			{
			}
			
			// Null, empty, unparsable or out-of-range input all end here and return 0.
			return 0;
		}
	}
}
