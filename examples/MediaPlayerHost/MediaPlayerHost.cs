using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelmeLix.NET.Interfaces;
using VelmeLixWizard;

namespace MediaPlayerHost
{
	/// <summary>
	/// Does the main application's part for a media-player plug-in: loads the plug-in assembly
	/// VelmeLix.MediaPlayer.&lt;name&gt;.dll beside this program, hands it a logger, a splash status
	/// and a message box, initializes it, then asks the player's state, plays, pauses and stops,
	/// printing the state after each; at the end it opens its main window and shows the state in a
	/// message box owned by the foreground window, as the application's dialogs are.
	/// </summary>
	public class Program
	{
		class ConsoleLogger : ILogger
		{
			public string LogFile { get; set; }
			public bool LogEnabled { get; set; }
			public void WriteLog(string logEntry) { Console.WriteLine("log: " + logEntry); }
			public void WriteLog(LogCategory entryType, string logEntry) { Console.WriteLine("log " + entryType + ": " + logEntry); }
		}

		class ConsoleSplash : ISplashStatus
		{
			public void SetStatus(string message) { Console.WriteLine("status: " + message); }
		}

		class ForegroundMessageBox : IMessageBox
		{
			public void ShowMessageBox(string message, MessageBoxIcon icon)
			{
				System.Windows.Forms.MessageBox.Show(ForegroundWindow.Instance, message, "MediaPlayerHost", MessageBoxButtons.OK, icon);
			}
		}

		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: MediaPlayerHost FrodoPlayer|iTunes|Winamp|WMPlayer");
				return 2;
			}
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelmeLix.MediaPlayer." + args[0] + ".dll");
			Type type = Array.Find(Assembly.LoadFrom(file).GetTypes(), t => typeof(IMediaPlayerSupport).IsAssignableFrom(t));
			IMediaPlayerSupport player = (IMediaPlayerSupport)Activator.CreateInstance(type);
			IMessageBox messageBox = new ForegroundMessageBox();
			player.Logger = new ConsoleLogger();
			player.SplashScreen = new ConsoleSplash();
			player.MessageBox = messageBox;
			Console.WriteLine("InitializeProvider: " + player.InitializeProvider(null));
			Console.WriteLine("state: " + Name(player.GetPlayerState()));
			player.Play();
			Console.WriteLine("after Play: " + Name(player.GetPlayerState()));
			player.Pause();
			Console.WriteLine("after Pause: " + Name(player.GetPlayerState()));
			player.Stop();
			MediaPlayerState state = player.GetPlayerState();
			Console.WriteLine("after Stop: " + Name(state));
			Form main = new Form();
			main.Text = "MediaPlayerHost";
			main.Shown += delegate
			{
				messageBox.ShowMessageBox(type.Name + " after Stop: " + Name(state), MessageBoxIcon.Information);
				main.Close();
			};
			Application.Run(main);
			return 0;
		}

		static string Name(MediaPlayerState state)
		{
			switch (state)
			{
				case MediaPlayerState.IsStopped: return "stopped";
				case MediaPlayerState.IsPlaying: return "playing";
				case MediaPlayerState.IsPausing: return "paused";
				case MediaPlayerState.Unknown: return "unknown";
				default: return ((int)state).ToString();
			}
		}
	}
}
