/*
 * Adapts an iTunes automation object to the media player provider interface. InitializeProvider
 * must run first; until then, state reads as stopped and Play, Pause and Stop do nothing. The
 * option tables are not read.
 */
using System.Collections;
using VelmeLix.NET.Interfaces;
using ProcessHelperTools;
using iTunesLib;


namespace VelmeLix.MediaPlayerProvider
{
	public class iTunes : IMediaPlayerSupport
	{
		/// <summary>
		/// Stays null until InitializeProvider runs, which is what each null check below relies on.
		/// </summary>
		private iTunesAppClass	iTunesApp				= null;

		private ILogger			logger					= null;
		private ISplashStatus	splashScreen			= null;
		private IMessageBox		messageBox				= null;

		
		
		public iTunes()	{}

		public ILogger Logger				{ set { this.logger = value;			} }
		public ISplashStatus SplashScreen	{ set { this.splashScreen = value;		} }
		public IMessageBox MessageBox		{ set { this.messageBox	= value;		} }

		public bool InitializeProvider( Hashtable options )
		{	
			// Each call replaces any earlier app object, and the method returns true without
			// reading options.
			this.iTunesApp = new iTunesAppClass();

			return true;
		}

		public MediaPlayerState GetPlayerState()
		{
			// Stopped is the default, so a missing app object and any state other than playing
			// both report as stopped.
			MediaPlayerState	playerState = MediaPlayerState.MEDIA_STOPED;

			if( this.iTunesApp != null )
			{
				ITPlayerState	appPlayerState = this.iTunesApp.PlayerState;

				switch( appPlayerState )
				{
					case ITPlayerState.ITPlayerStateStopped:
						playerState = MediaPlayerState.MEDIA_STOPED;
						break;
					case ITPlayerState.ITPlayerStatePlaying:
						playerState = MediaPlayerState.MEDIA_PLAYING;
						break;
					default:
						break;  
				}
			}

			return playerState;
		}

		public void Pause()
		{	
			if( this.iTunesApp != null )
			{
				this.iTunesApp.Pause();
			}
		}
		
		public void Play()
		{
			if( this.iTunesApp != null )
			{
				this.iTunesApp.Play();
			}
		}

		public void Stop()
		{	
			if( this.iTunesApp != null )
			{
				this.iTunesApp.Stop();				
			}
		}
			
		public void Notify( Hashtable notifyOptions )
		{
		}
		
	}
}
