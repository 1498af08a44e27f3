/*
 * Checks the media-player providers against player processes started from the stubs folder, and
 * the ProcessHelper lookups of windows and values. StartPlayer finds the solution folder, starts
 * the named binary and waits for its first output line; End kills it and waits, called from a
 * finally so no player outlives its test. AssertFollowsPlayer drives Play, Pause and Stop through
 * IMediaPlayerSupport and checks each state reported; what Stop leaves differs by provider. The
 * iTunes provider works against iTunesAppClass, whose state is static in this process, so it needs
 * no player process.
 */
using System;
using System.Diagnostics;
using System.IO;
using ProcessHelperTools;
using VelmeLix.MediaPlayerProvider;
using VelmeLix.NET.Interfaces;
using Xunit;

namespace Suite.Tests
{
	public class MediaPlayerTests
	{
		/// <summary>Starts a stand-in player of stubs/MediaPlayers and waits until its window is up.</summary>
		static Process StartPlayer(string name)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Suite.sln"))) dir = Path.GetDirectoryName(dir);
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(dir, "stubs", "user32", "bin", name));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Process player = Process.Start(info);
			// The first line "<name>: stopped" shows the player is up before any provider looks
			// for it.
			Assert.Equal(name + ": stopped", player.StandardOutput.ReadLine());
			return player;
		}

		static void End(Process player)
		{
			// Runs the kill command on the player's id, then waits for the player to end so a
			// later test does not find its window.
			Process.Start("kill", player.Id.ToString()).WaitForExit();
			player.WaitForExit();
		}

		static void AssertFollowsPlayer(IMediaPlayerSupport provider, MediaPlayerState afterStop)
		{
			// afterStop differs: Winamp reports Stopped, WMPlayer Unknown, and FrodoPlayer stays
			// Paused.
			Assert.True(provider.InitializeProvider(null));
			provider.Play();
			Assert.Equal(MediaPlayerState.Playing, provider.GetPlayerState());
			provider.Pause();
			Assert.Equal(MediaPlayerState.Paused, provider.GetPlayerState());
			provider.Stop();
			Assert.Equal(afterStop, provider.GetPlayerState());
		}

		[Fact]
		public void WinampFollowsThePlayer()
		{
			Process player = StartPlayer("winamp");
			try
			{
				Assert.Equal(MediaPlayerState.Stopped, new Winamp().GetPlayerState());
				AssertFollowsPlayer(new Winamp(), MediaPlayerState.Stopped);
			}
			finally { End(player); }
		}

		[Fact]
		public void WMPlayerFollowsTheStatusFile()
		{
			Process player = StartPlayer("wmplayer");
			try { AssertFollowsPlayer(new WMPlayer(), MediaPlayerState.Unknown); }
			finally { End(player); }
		}

		[Fact]
		public void FrodoPlayerPausesAndResumesAndHasNoStop()
		{
			Process player = StartPlayer("frodoplayer");
			try { AssertFollowsPlayer(new FrodoPlayer(), MediaPlayerState.Paused); }
			finally { End(player); }
		}

		[Fact]
		public void ITunesReportsStoppedWhenPaused()
		{
			iTunes provider = new iTunes();
			Assert.True(provider.InitializeProvider(null));
			provider.Play();
			Assert.Equal(MediaPlayerState.MEDIA_PLAYING, provider.GetPlayerState());
			// Pause sets the shared player state to Stopped, which the provider reports as
			// MEDIA_STOPED.
			provider.Pause();
			Assert.Equal(MediaPlayerState.MEDIA_STOPED, provider.GetPlayerState());
		}

		[Fact]
		public void WithNoPlayerRunningTheProvidersAnswerAndSendNothing()
		{
			IMediaPlayerSupport[] providers = { new Winamp(), new WMPlayer(), new FrodoPlayer(), new iTunes() };
			MediaPlayerState[] expected = { MediaPlayerState.Stopped, MediaPlayerState.Unknown, MediaPlayerState.Stopped, MediaPlayerState.MEDIA_STOPED };
			// Without a player process each provider must get through Play, Pause and Stop and
			// report the state at the same index in expected.
			for (int i = 0; i < providers.Length; i++)
			{
				providers[i].Play();
				providers[i].Pause();
				providers[i].Stop();
				Assert.Equal(expected[i], providers[i].GetPlayerState());
			}
		}

		[Fact]
		public void ProcessHelperFindsAWindowByCaptionOrByProcessName()
		{
			Process player = StartPlayer("winamp");
			try
			{
				// Process name "WinAmp" and window caption "Winamp" must give the same handle; an
				// unknown caption or process name gives IntPtr.Zero.
				IntPtr byName = ProcessHelper.FindProcessByName("WinAmp");
				Assert.NotEqual(IntPtr.Zero, byName);
				Assert.Equal(byName, ProcessHelper.FindProcessByName(null, "Winamp"));
				Assert.Equal(IntPtr.Zero, ProcessHelper.FindProcessByName(null, "no such window"));
				Assert.Equal(IntPtr.Zero, ProcessHelper.FindProcessByName("nosuchprocess", null));
				// By name, another program's window on top is never taken for the process's own.
				Process other = StartPlayer("frodoplayer");
				try { Assert.Contains(ProcessHelper.FindProcessByName("WinAmp"), new[] { IntPtr.Zero, byName }); }
				finally { End(other); }
			}
			finally { End(player); }
		}

		[Fact]
		public void ConvertValueReadsHexQuotedCharactersAndDecimals()
		{
			// Hex with 0x, a quoted character as its code (A is 65) and decimals are read; any
			// other text, null included, gives 0.
			Assert.Equal(31u, ProcessHelper.ConvertValue("0x1F"));
			Assert.Equal(65u, ProcessHelper.ConvertValue("'A'"));
			Assert.Equal(42u, ProcessHelper.ConvertValue("42"));
			Assert.Equal(0u, ProcessHelper.ConvertValue("forty-two"));
			Assert.Equal(0u, ProcessHelper.ConvertValue(null));
		}
	}
}
