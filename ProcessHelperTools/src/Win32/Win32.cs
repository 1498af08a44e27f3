using System;
using System.Runtime.InteropServices;

namespace Win32
{
	/// <summary>
	/// user32 functions used by ProcessHelper and the media player providers. Window handles are
	/// returned as int (only the low 32 bits of an HWND are significant); 0 means none.
	/// </summary>
	public class User
	{
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern int SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int BringWindowToTop(IntPtr hWnd);

		/// <summary>Returns 1 when the window is minimized.</summary>
		[DllImport("user32.dll")]
		public static extern int IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern int GetWindowThreadProcessId(IntPtr hWnd, ref int lpdwProcessId);

		[DllImport("user32.dll")]
		public static extern int AttachThreadInput(int idAttach, int idAttachTo, int fAttach);
	}

	/// <summary>
	/// kernel32 functions used by ProcessHelper.
	/// </summary>
	public class Kernel
	{
		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();
	}

	/// <summary>
	/// Window message numbers.
	/// </summary>
	public class Messages
	{
		public const int WM_COMMAND = 0x0111;
		public const int WM_USER = 0x0400;
	}

	/// <summary>
	/// ShowWindow commands.
	/// </summary>
	public class ShowCommands
	{
		public const int SW_RESTORE = 9;
	}
}
