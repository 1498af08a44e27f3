/*
 * Controls a running wmplayer process and reports its playback state through IMediaPlayerSupport.
 * Play, Pause and Stop look up a handle by process name and send it a WM_COMMAND with a fixed
 * command id, doing nothing when no handle is found. The state is read from a WMPStat.xml file in
 * the temp folder and mapped to MediaPlayerState, not queried from the player.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using ProcessHelperTools;
using Win32;
using VelmeLix.NET.Interfaces;

namespace VelmeLix.MediaPlayerProvider
{
	public class WMPlayer : IMediaPlayerSupport
	{
		const int PLAYPAUSE = 0x4978;
		const int STOP = 0x4979;

		private string mediaPlayerProcessName = "wmplayer";
		private ILogger  logger = null;
		private ISplashStatus splashScreen = null;
		private IMessageBox messageBox = null;

		public WMPlayer()
		{
		}

		public ILogger Logger 
		{
			set { logger = value; }
		}

		public ISplashStatus SplashScreen 
		{
			set { splashScreen = value; }
		}

		public IMessageBox MessageBox
		{
			set { messageBox = value; }
		}

		/// <summary>
		/// Ignores the options and always reports success.
		/// </summary>
		public bool InitializeProvider(Hashtable options)
		{
			return true;
		}

		public MediaPlayerState GetPlayerState()
		{
			// Unknown is returned when loading fails and for any state text not listed below, such
			// as a stopped player.
			MediaPlayerState state = MediaPlayerState.Unknown;
			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.Load(Path.GetTempPath() + @"\WMPStat.xml");
			}
			catch
			{
				return state;
			}

			XmlNode node = xmlDoc.SelectSingleNode("//WMP/WMPState");
			if (node != null)
			{
				// Upper-casing makes the match case-insensitive, so "Pausing" maps to Paused.
				switch(node.InnerText.ToUpper())
				{
					case "PLAYING":
					case "SCAN FORWARD":
					case "SCAN REVERSE":
						state = MediaPlayerState.Playing;
						break;
					case "PAUSING":
						state = MediaPlayerState.Paused;
						break;
				}
			}

			return state;
		}

        public void Pause()
        {
            IntPtr handle = ProcessHelper.FindProcessByName(mediaPlayerProcessName, null);
            // A zero handle means no matching process was found, so nothing is sent.
            if ( handle != IntPtr.Zero )
            {
                User.SendMessage( handle, Messages.WM_COMMAND, PLAYPAUSE, IntPtr.Zero );
            }
        }

        public void Play()
        {
            IntPtr handle = ProcessHelper.FindProcessByName(mediaPlayerProcessName, null);
            if ( handle != IntPtr.Zero )
            {
                // Sends the same command id as Pause.
                User.SendMessage( handle, Messages.WM_COMMAND, PLAYPAUSE, IntPtr.Zero );
            }
        }


        public void Stop()
        {
            IntPtr handle = ProcessHelper.FindProcessByName(mediaPlayerProcessName, null);
            if ( handle != IntPtr.Zero )
            {
                User.SendMessage( handle, Messages.WM_COMMAND, STOP, IntPtr.Zero );
            }
        }

        public void Notify(Hashtable notifyOptions)
        {
        }
    }
}
