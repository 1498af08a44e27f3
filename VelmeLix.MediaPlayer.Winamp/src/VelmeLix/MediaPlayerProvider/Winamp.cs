/*
 * Drives a running media player by sending it Windows messages: the state query and the play,
 * pause and stop calls each look up a window handle by process name and send one message, doing
 * nothing when no handle is found.
 */
using System;
using System.Collections;

using VelmeLix.NET.Interfaces;

using Win32;
using ProcessHelperTools;

namespace VelmeLix.MediaPlayerProvider
{
	public class Winamp : IMediaPlayerSupport
	{
		const int IPC_ISPLAYING  = 104;
		const int APPCOMMAND_WINAMP_PLAY = 40045;
		const int APPCOMMAND_WINAMP_PLAY_PAUSE = 40046;
		const int APPCOMMAND_WINAMP_STOP = 40047;

		ILogger logger = null;
		ISplashStatus splashScreen = null;
		IMessageBox messageBox = null;

		/// <summary>
		/// Passed to ProcessHelper.FindProcessByName by each playback and state call, so every call
		/// repeats the lookup.
		/// </summary>
		string mediaPlayerProcessName = "winamp";

		public Winamp()
		{
		}

		#region IOptionProcessing implementation
		
		public ILogger Logger { set { this.logger = value; } }

		public ISplashStatus SplashScreen { set { splashScreen = value; } }

		public IMessageBox MessageBox { set { messageBox = value; } }

		#endregion

		#region IMediaPlayerSupport implementation

		public bool InitializeProvider(Hashtable options)
		{
			return true;
		}

		public MediaPlayerState GetPlayerState()
		{
			// Stopped is what the caller gets when no window handle is found.
			MediaPlayerState state = MediaPlayerState.Stopped;

			IntPtr hWnd = ProcessHelper.FindProcessByName(mediaPlayerProcessName);
			if (hWnd != IntPtr.Zero)
			{
				// IPC_ISPLAYING goes in lParam of WM_USER, and the reply is cast straight to
				// MediaPlayerState, so the enum values must match the player's numeric replies.
				state = (MediaPlayerState) User.SendMessage(hWnd, Messages.WM_USER, 0, new IntPtr(IPC_ISPLAYING));
			}			
			return state;
		}

		public void Pause()
		{
			IntPtr hWnd = ProcessHelper.FindProcessByName(mediaPlayerProcessName);
			if (hWnd != IntPtr.Zero)
			{
				// The command ID travels in wParam of WM_COMMAND, with lParam zero.
				User.SendMessage(hWnd, Messages.WM_COMMAND, APPCOMMAND_WINAMP_PLAY_PAUSE, IntPtr.Zero);
			}	
		}

		public void Play()
		{
			IntPtr hWnd = ProcessHelper.FindProcessByName(mediaPlayerProcessName);
			if (hWnd != IntPtr.Zero)
			{
				User.SendMessage(hWnd, Messages.WM_COMMAND, APPCOMMAND_WINAMP_PLAY, IntPtr.Zero);
			}	
		}

		public void Stop()
		{
			IntPtr hWnd = ProcessHelper.FindProcessByName(mediaPlayerProcessName);
			if (hWnd != IntPtr.Zero)
			{
				User.SendMessage(hWnd, Messages.WM_COMMAND, APPCOMMAND_WINAMP_STOP, IntPtr.Zero);
			}	
		}

		public void Notify(System.Collections.Hashtable notifyOptions)
		{
		}			

		#endregion
	}
}
