using System;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace ProcessHelperTools
{
	public class ProcessHelper
	{
		private const int ASFW_ANY = -1;

		[DllImport("user32.dll")]
		private static extern bool AllowSetForegroundWindow( int processId );
		[DllImport("user32.dll")]
		private static extern void SwitchToThisWindow(IntPtr hWnd, int fAltTab);

		#region Public Methods

		public ProcessHelper()
		{
		}

		static public IntPtr FindProcessByName( string processName )
		{
			return FindProcessByName( processName, null );
		}

		static public IntPtr FindProcessByName( string processName, string windowCaption )
		{
			Process process = null;

			return FindProcessByName( processName, windowCaption, ref process );
		}
		
		static public IntPtr FindProcessByName( string processName, string windowCaption, ref Process process )
		{
			int hwnd = 0;

			// A non-null process means the caller wants the Process back, so the caption shortcut
			// is skipped to reach the scan that fills it.
			if( ( windowCaption != null && windowCaption != "" ) && process == null )
			{
				if( (hwnd = Win32.User.FindWindow( null, windowCaption )) != 0 )
				{
					return (IntPtr) hwnd;
				}
			}

			if( processName != null && processName != "" )
			{
				string procName = processName.ToLower();
				Process[] proc = Process.GetProcesses();

				for( int i=0; i < proc.Length; i++ )
				{
					if( proc[i].ProcessName.ToLower().Equals( procName ) )
					{
						// Looks up the first matching process by its main window title; an empty
						// title can give a handle of zero.
						hwnd = Win32.User.FindWindow( null, proc[i].MainWindowTitle );
						// Only an already-set reference is overwritten; a null one is left null
						// even when a match is found.
						if( process != null )
						{
							process = proc[i];
						}
						return (IntPtr) hwnd;
					}			
				}
			}

			return (IntPtr) 0;
		}

		static public IntPtr FindProcessByClass( string className )
		{
			return FindProcessByClass( className, null );
		}

		static public IntPtr FindProcessByClass( string className, string windowCaption )
		{
			int hwnd = 0;

			if( className != null )
			{
				hwnd = Win32.User.FindWindow( className, windowCaption );

				return (IntPtr) hwnd;
			}

			return (IntPtr) 0;
		}

		static public void PutInForeground( IntPtr handle, IntPtr parentHandle )
		{
			if( handle != (IntPtr) 0 )
			{
				// Restores a minimized window first; bringing an iconic window forward would leave
				// it minimized.
				if( Win32.User.IsIconic( handle ) == 1 )
				{
					Win32.User.ShowWindow( handle, Win32.User.SW_RESTORE );
				}

				//
				// grab the fortground process id
				//
				int procId			= 0;
				int foreGroundWindow= Win32.User.GetForegroundWindow();
				int thisThreadId	= Win32.Kernel.GetCurrentThreadId();
				int otherThreadId	= Win32.User.GetWindowThreadProcessId( (IntPtr) foreGroundWindow, ref procId );

				//
				// make our thread and the foregound window one so we will not
				// be denied rights to bring our window to the front.
				//
				Win32.User.AttachThreadInput( thisThreadId, otherThreadId, 1 );

				//
				// do ou stuff
				//
				Win32.User.SetForegroundWindow( handle );
				Win32.User.SetFocus( handle ); 
				Win32.User.BringWindowToTop( handle );

				//
				// detact tread inputs
				//
				Win32.User.AttachThreadInput( thisThreadId, otherThreadId, 0 );
			}
		}


		static public uint ConvertValue( string value )
		{
			try
			{
				// "0x1F" gives 31, "'A'" gives the ASCII code 65, "42" gives 42. Null, empty, "''"
				// or bad text all land in the catch and return 0.
				if( value.ToLower().StartsWith( "0x" ) == true )
				{
					return Convert.ToUInt32( value.Substring( 2 ), 16 ); 
				}
				else if( value.StartsWith( "'" ) == true )
				{
					byte[]	byteValue	= System.Text.Encoding.ASCII.GetBytes( value.Replace( "'", "" ) );
					return byteValue[0];
				}
				else
				{
					return Convert.ToUInt32( value );
				}
			}
			catch( Exception )
			{
			}

			return 0;
		}

		#endregion
	}
}
