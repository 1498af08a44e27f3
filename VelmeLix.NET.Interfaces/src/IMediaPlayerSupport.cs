namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// MediaPlayer states
	/// </summary>
	public enum MediaPlayerState
	{
		/// <summary>
		/// Stopped
		/// </summary>
		IsStopped = 0,
		/// <summary>
		/// Playing
		/// </summary>
		IsPlaying = 1,
		/// <summary>
		/// Pausing (Aka Halting)
		/// </summary>
		IsPausing = 3,
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = 99,
		/// <summary>
		/// Stopped, the name the providers use
		/// </summary>
		Stopped = IsStopped,
		/// <summary>
		/// Stopped, the name the providers use
		/// </summary>
		MEDIA_STOPED = IsStopped,
		/// <summary>
		/// Playing, the name the providers use
		/// </summary>
		Playing = IsPlaying,
		/// <summary>
		/// Playing, the name the providers use
		/// </summary>
		MEDIA_PLAYING = IsPlaying,
		/// <summary>
		/// Paused, the name the providers use
		/// </summary>
		Paused = IsPausing
	}

	/// <summary>
	/// Interface to MediaPlayerSupport
	/// </summary>
	public interface IMediaPlayerSupport
	{
		/// <summary>
		/// Initializes the Provider
		/// </summary>
		bool InitializeProvider(System.Collections.Hashtable options);

		/// <summary>
		/// Logger
		/// </summary>
		ILogger Logger { set; }

		/// <summary>
		/// SplashScreen
		/// </summary>
		ISplashStatus SplashScreen { set; }

		/// <summary>
		/// System.Windows.MessageBox
		/// </summary>
		IMessageBox MessageBox { set; }

		/// <summary>
		/// Returns the state of the MediaPlayer
		/// </summary>
		MediaPlayerState GetPlayerState();

		/// <summary>
		/// Pauses playback
		/// </summary>
		void Pause();

		/// <summary>
		/// Starts playback
		/// </summary>
		void Play();

		/// <summary>
		/// Stops playback
		/// </summary>
		void Stop();

		/// <summary>
		/// Notifies the Player
		/// </summary>
		void Notify(System.Collections.Hashtable notifyOptions);
	}
}
