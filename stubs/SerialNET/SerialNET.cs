// Replacement for the commercial serial component SerialNET, which no registry serves: only the
// members PhoneTest calls. It does real serial I/O on the device that the setting SERIALNET_PORTS
// (a folder holding COM<n> device links) maps to COM<n>; without it COM<n> is /dev/ttyS<n-1>.
// A port opens only with a licence, and this replacement accepts no licence key.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SerialNET
{
	public delegate void OnRead(string Data);

	public enum StopBits { one, onePointFive, two }
	public enum Parity { none, odd, even, mark, space }
	public enum Handshake { none, xonXoff, rtsCts, dtrDsr }

	/// <summary>The component's licence. No key is accepted.</summary>
	public class License
	{
		private string key;

		public string LicenseKey
		{
			get { return key; }
			set { key = value; }
		}
	}

	public class Port : IDisposable
	{
		private int fd = -1;
		private Thread reader;
		private volatile bool running;
		private bool disposed;
		private static bool licensed;

		public int ComPort;
		public int BaudRate = 9600;
		public string EndTrigger = "\r\n";
		public int ByteSize = 8;
		public StopBits StopBits = StopBits.one;
		public Parity Parity = Parity.none;
		public Handshake Handshake = Handshake.none;
		/// <summary>Milliseconds after which received data without EndTrigger is handed on.</summary>
		public int Timeout = 1000;

		public event OnRead OnRead;

		/// <summary>Only a test's own call marks the ports licensed, or unlicensed again.</summary>
		internal static void MarkLicensed(bool on)
		{
			licensed = on;
		}

		public static string DeviceOf(int comPort)
		{
			string folder = Environment.GetEnvironmentVariable("SERIALNET_PORTS");
			if (folder == null || folder == "")
				return "/dev/ttyS" + (comPort - 1);
			return Path.Combine(folder, "COM" + comPort);
		}

		public bool Enabled
		{
			get { return fd >= 0; }
			set
			{
				if (value == (fd >= 0))
					return;
				if (!value)
				{
					Close();
					return;
				}
				if (disposed)
					throw new ObjectDisposedException("Port");
				if (!licensed)
					throw new Exception("No valid license key");
				int handle = open(DeviceOf(ComPort), O_RDWR | O_NOCTTY | O_NONBLOCK);
				if (handle < 0)
				{
					int errno = Marshal.GetLastWin32Error();
					throw new Exception(errno == ENOENT || errno == ENXIO ? "Port does not exist" : "Port in use");
				}
				fd = handle;
				running = true;
				reader = new Thread(Read);
				reader.IsBackground = true;
				reader.Start();
			}
		}

		public void Purge(bool rx, bool tx)
		{
			if (rx && fd >= 0)
			{
				byte[] drop = new byte[256];
				while (read(fd, drop, drop.Length) > 0) { }
			}
		}

		public void Write(string data)
		{
			if (fd < 0)
				throw new InvalidOperationException(licensed ? "Port is not open" : "No valid license key");
			byte[] bytes = Encoding.Default.GetBytes(data);
			int done = 0;
			while (done < bytes.Length)
			{
				byte[] rest = new byte[bytes.Length - done];
				Array.Copy(bytes, done, rest, 0, rest.Length);
				int n = write(fd, rest, rest.Length);
				if (n < 0 && Marshal.GetLastWin32Error() != EAGAIN)
					throw new IOException("Write failed on COM" + ComPort);
				if (n > 0)
					done += n;
				else
					Thread.Sleep(10);
			}
		}

		/// <summary>Hands each received chunk that ends in EndTrigger (or has waited Timeout ms) to OnRead.</summary>
		private void Read()
		{
			int handle = fd;
			StringBuilder pending = new StringBuilder();
			byte[] buffer = new byte[1024];
			DateTime last = DateTime.Now;
			while (running)
			{
				int n = read(handle, buffer, buffer.Length);
				if (n > 0)
				{
					pending.Append(Encoding.Default.GetString(buffer, 0, n));
					last = DateTime.Now;
					string text = pending.ToString();
					int end = text.LastIndexOf(EndTrigger);
					if (end > -1)
					{
						pending.Remove(0, end + EndTrigger.Length);
						Raise(text.Substring(0, end + EndTrigger.Length));
					}
				}
				else
				{
					if (pending.Length > 0 && (DateTime.Now - last).TotalMilliseconds >= Timeout)
					{
						string text = pending.ToString();
						pending.Length = 0;
						Raise(text);
					}
					Thread.Sleep(20);
				}
			}
			close(handle);
		}

		private void Raise(string data)
		{
			OnRead handler = OnRead;
			if (handler != null)
				handler(data);
		}

		private void Close()
		{
			running = false;
			if (reader != null && reader != Thread.CurrentThread)
				reader.Join();
			reader = null;
			fd = -1;
		}

		public void Dispose()
		{
			Close();
			disposed = true;
		}

		private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
		private const int ENOENT = 2, ENXIO = 6, EAGAIN = 11;

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);
		[DllImport("libc", SetLastError = true)]
		private static extern int read(int fd, byte[] buffer, int count);
		[DllImport("libc", SetLastError = true)]
		private static extern int write(int fd, byte[] buffer, int count);
		[DllImport("libc")]
		private static extern int close(int fd);
	}
}
