namespace iTunesLib
{
	// Stand-in for Interop.iTunesLib, the COM interop of iTunes' type library, and for the iTunes
	// player behind it: iTunes and COM are not here. Holds the members the iTunes provider
	// calls. The player's state is shared by all iTunesAppClass objects of the process, as all
	// COM clients share the one running iTunes.

	/// <summary>
	/// Play state of the player.
	/// </summary>
	public enum ITPlayerState
	{
		ITPlayerStateStopped = 0,
		ITPlayerStatePlaying = 1
	}

	/// <summary>
	/// The iTunes application. iTunes has no paused state: after Pause it reports Stopped.
	/// </summary>
	public class iTunesAppClass
	{
		static ITPlayerState playerState = ITPlayerState.ITPlayerStateStopped;

		public ITPlayerState PlayerState
		{
			get { return playerState; }
		}

		public void Play()
		{
			playerState = ITPlayerState.ITPlayerStatePlaying;
		}

		public void Pause()
		{
			playerState = ITPlayerState.ITPlayerStateStopped;
		}

		public void Stop()
		{
			playerState = ITPlayerState.ITPlayerStateStopped;
		}
	}
}
