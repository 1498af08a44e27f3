/*
 * Controls an external player through its window. Each call looks up the window titled
 * mediaPlayerCaptionName through ProcessHelper.FindProcessByName with no process name, so only the
 * caption search runs. It then sends a private window message with zero arguments. When no such
 * window exists, the calls do nothing and GetPlayerState reports Stopped. The logger, splash and
 * message box handlers are only stored.
 */
using System;
using System.Collections;
using VelmeLix.NET.Interfaces;
using Win32;
using ProcessHelperTools;

namespace VelmeLix.MediaPlayerProvider
{
	public class FrodoPlayer : VelmeLix.NET.Interfaces.IMediaPlayerSupport
	{
		#region Constants
		/// <summary>
		/// The status message's reply is cast straight to MediaPlayerState, so the player's reply
		/// codes must match that enum's values.
		/// </summary>
		private const int WM_USER_PLAYSTATE_STATUS = 3072;
		private const int WM_USER_PLAYSTATE_PAUSE = 3073;
		private const int WM_USER_PLAYSTATE_RESUME = 3074;
		#endregion
		
		#region Local Variables
		/// <summary>
		/// Every command looks up this caption, so changing it changes which window all of them
		/// reach.
		/// </summary>
		string mediaPlayerCaptionName = "FPPLUG-PHOCO";
		ILogger logger = null;
		ISplashStatus splashScreen = null;
		IMessageBox messageBox = null;
		#endregion


		public FrodoPlayer()
		{
		}

		/// <summary>
		/// Set the Logger provider used by the assembly.
		/// </summary>

		public ILogger Logger
		{
			set
			{
				logger = value;
			}
		}

		/// <summary>
		/// Sets the Splash Status handler used by the assembly.
		/// </summary>

		public ISplashStatus SplashScreen
		{
			set
			{
				splashScreen = value;
			}
		}

		/// <summary>
		/// Set the MessageBox handler used by the assembly.
		/// </summary>

		public IMessageBox MessageBox
		{
			set
			{
				messageBox = value;
			}
		}
		
		/// <summary>
		/// Returns true without reading options, so initialization never reports failure.
		/// </summary>
		public bool InitializeProvider(Hashtable options)
		{
			return true;
		}

		public MediaPlayerState GetPlayerState()
		{
			MediaPlayerState playerState = MediaPlayerState.Stopped;
			IntPtr windowHandle = ProcessHelper.FindProcessByName(null, mediaPlayerCaptionName);
			if (windowHandle != IntPtr.Zero)
			{
				// A reply outside the enum's defined values still passes through unchecked.
				playerState = (MediaPlayerState)User.SendMessage(windowHandle, WM_USER_PLAYSTATE_STATUS, 0, IntPtr.Zero);
			}
			return playerState;
		}

		public void Pause()
		{
			IntPtr windowHandle = ProcessHelper.FindProcessByName(null, mediaPlayerCaptionName);
			if (windowHandle != IntPtr.Zero)
			{
				User.SendMessage(windowHandle, WM_USER_PLAYSTATE_PAUSE, 0, IntPtr.Zero);
			}
		}

		public void Play()
		{
			IntPtr windowHandle = ProcessHelper.FindProcessByName(null, mediaPlayerCaptionName);
			if (windowHandle != IntPtr.Zero)
			{
				User.SendMessage(windowHandle, WM_USER_PLAYSTATE_RESUME, 0, IntPtr.Zero);
			}
		}

		public void Stop()
		{
			IntPtr windowHandle = ProcessHelper.FindProcessByName(null, mediaPlayerCaptionName);
			/* FrodoPlayer does not support stopping playback. */
		}

		public void Notify(Hashtable notifyOptions)
		{
		}
	}
}
