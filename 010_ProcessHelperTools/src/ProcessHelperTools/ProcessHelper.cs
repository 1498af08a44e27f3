using System;
using System.Diagnostics;

namespace ProcessHelperTools
{
	public class ProcessHelper
	{
		public ProcessHelper()
		{
		}

		

		/// <summary>
		/// Caption lookup is skipped; only the process scan is used.
		/// </summary>
		public static IntPtr FindProcessByName(string processName)
		{
			return FindProcessByName(processName, null);
		}

		public static IntPtr FindProcessByName(string processName, string windowCaption)
		{
			Process p = null;

			return FindProcessByName(processName, windowCaption, ref p);
		}

		public static IntPtr FindProcessByName(string processName, string windowCaption, ref Process process)
		{
			int hWnd = 0;

			// Look by window caption first; looking through the processes is slow!
			if(windowCaption != null && windowCaption != "" && process == null)
			{
				// The caption lookup is skipped when the caller passes a Process, so that path
				// always goes through the process scan.
				if( (hWnd = Win32.User.FindWindow(null, windowCaption)) != 0)
				{
					return (IntPtr) hWnd;
				}
			}

			// Look by process!
			if(processName != null && processName != "")
			{
				// Get the process!
				string pn = processName.ToLower();
				Process[] p = Process.GetProcesses();
				for(int i=0; i < p.Length; i++)
				{
					// The first process with a matching name wins, compared case-insensitively.
					// The handle comes from that process's main window title, so it is zero if no
					// window has that title.
					if(p[i].ProcessName.ToLower().Equals(pn))
					{
						// We have a process!
						hWnd = Win32.User.FindWindow(null, p[i].MainWindowTitle);
						if (process != null)
						{
							process = p[i];
						}
						return (IntPtr) hWnd;
					}
				}
			}

			return IntPtr.Zero;
		}

		public static IntPtr FindProcessByClass(string className)
		{
			return FindProcessByClass(className, null);
		}

		public static IntPtr FindProcessByClass(string className, string windowCaption)
		{
			int hWnd = 0;

			if(className != null)
			{
				hWnd = Win32.User.FindWindow(className, windowCaption);
				
				return (IntPtr) hWnd;
			}

			return IntPtr.Zero;
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool AllowSetForegroundWindow(int processId);

		private const int ASFW_ANY = -1;

		[System.Runtime.InteropServices.DllImport("user32.dll")] 
		private static extern void SwitchToThisWindow(IntPtr hWnd, int fAltTab); 

		
		public static void PutInForeground(IntPtr handle, IntPtr parentHandle)
		{
			if(handle != IntPtr.Zero)
			{
				// A minimized window is restored first so that bringing it forward makes it
				// visible.
				if(Win32.User.IsIconic(handle) == 1)
				{
					Win32.User.ShowWindow(handle, Win32.ShowCommands.SW_RESTORE);
				}

				int pId = 0;
				int fgHandle = Win32.User.GetForegroundWindow();
				int cThreadId = Win32.Kernel.GetCurrentThreadId();

				int tpId = Win32.User.GetWindowThreadProcessId((IntPtr) fgHandle, ref pId);

				// Joins this thread's input to the current foreground thread so the foreground
				// change below is permitted. The detach after it must always follow.
				Win32.User.AttachThreadInput(cThreadId, tpId, 1);

				Win32.User.SetForegroundWindow(handle);
				Win32.User.SetFocus(handle);
				Win32.User.BringWindowToTop(handle);

				Win32.User.AttachThreadInput(cThreadId, tpId, 0);
			}
		}

		/// <summary>
		/// Accepts hex ("0x1F" gives 31), a quoted character ("'A'" gives 65) or decimal. Any parse
		/// failure returns 0, so 0 is also the error value.
		/// </summary>
		public static uint ConvertValue(string value)
		{
			try
			{
				if (value.ToLower().StartsWith("0x"))
				{
					return Convert.ToUInt32(value.Substring(2), 16);
				}
				else if (value.StartsWith("'"))
				{
					byte[] c = System.Text.Encoding.ASCII.GetBytes(value.Replace("'", ""));
					return (uint)c[0];
				}
				else
				{
					return Convert.ToUInt32(value);
				}
			}
			catch (Exception)
			{
			}
			
			return 0;
		}
	}
}
