/*
 * Exposes native Windows functions as static extern methods in two classes; callers hold raw
 * handles and must free what they get: a window DC through ReleaseDC, a compatible DC through
 * DeleteDC and a bitmap through DeleteObject.
 */
using System;
using System.Runtime.InteropServices;

namespace zControls
{
	/// <summary>
	/// Win32 calls of the controls: PlaySound from winmm for the click and focus sounds, and the
	/// window DC calls of zTools.MakeScreenshot.
	/// </summary>
	public class User32
	{
		/// <summary>
		/// Sequential layout keeps the field order GetWindowRect writes; right and bottom are
		/// edges, so a window 10 pixels wide at left 5 has right 15.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("winmm.dll")]
		public static extern bool PlaySound(string pszSound, IntPtr hmod, int fdwSound);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
	}

	/// <summary>
	/// GDI calls of zTools.MakeScreenshot.
	/// </summary>
	public class GDI32
	{
		public enum TernaryRasterOperations
		{
			SRCCOPY = 0x00CC0020
		}

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

		/// <summary>
		/// Returns the object it replaces, which should go back into the DC before DeleteDC.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		/// <summary>
		/// rop is an int, so TernaryRasterOperations.SRCCOPY must be cast when passed.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
	}
}
