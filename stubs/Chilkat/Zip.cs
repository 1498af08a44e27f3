// Stand-in for the commercial Chilkat Zip component (no package is served): the members the skin
// designer calls, handing the packing to System.IO.Compression. Like the component it reports
// failure by returning false. Its licence check stays in force: UnlockComponent refuses every code,
// and a locked Zip writes no archive; only a test may unlock it (Unlocked, internal).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security;

namespace Chilkat
{
	public class FileAddedEventArgs : EventArgs
	{
		public string FileName { get; internal set; }
		public long FileSize { get; internal set; }
	}

	public class ToBeAddedEventArgs : EventArgs
	{
		public string FileName { get; internal set; }
	}

	public class Zip
	{
		public delegate void FileAddedEventHandler(object sender, FileAddedEventArgs args);
		public delegate void ToBeAddedEventHandler(object sender, ToBeAddedEventArgs args);

		/// <summary>Set by tests only; no unlock code opens the component.</summary>
		internal static bool Unlocked;

		private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
		private string zipPath;
		private bool unlocked;
		private string lastError = "";

		public event FileAddedEventHandler OnFileAdded;
		public event ToBeAddedEventHandler OnToBeAdded;

		/// <summary>Folder that relative patterns and entry names start from.</summary>
		public string AppendFromDir { get; set; }

		public bool UnlockComponent(string unlockCode)
		{
			unlocked = Unlocked;
			if (!unlocked)
				lastError = "UnlockComponent: the unlock code is not valid; the component stays locked.";
			return unlocked;
		}

		public bool NewZip(string zipPath)
		{
			this.zipPath = zipPath;
			entries.Clear();
			return true;
		}

		public bool AppendFilesEx(string pattern, bool recurse, bool saveExtraPath, bool archiveOnly, bool includeHidden, bool includeSystem)
		{
			string baseDir = AppendFromDir ?? Directory.GetCurrentDirectory();
			string full = Path.Combine(baseDir, pattern);
			string dir = Path.GetDirectoryName(full);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full), recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly) : new string[0];
			if (files.Length == 0)
			{
				lastError = "AppendFilesEx: no file matches " + pattern;
				return false;
			}
			string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			foreach (string file in files)
			{
				FileAttributes attributes = File.GetAttributes(file);
				if ((!includeHidden && (attributes & FileAttributes.Hidden) != 0) || (!includeSystem && (attributes & FileAttributes.System) != 0) || (archiveOnly && (attributes & FileAttributes.Archive) == 0))
					continue;
				string path = Path.GetFullPath(file);
				string name = saveExtraPath && path.StartsWith(root) ? path.Substring(root.Length) : Path.GetFileName(path);
				if (OnToBeAdded != null)
					OnToBeAdded(this, new ToBeAddedEventArgs { FileName = name });
				entries.Add(new KeyValuePair<string, string>(path, name.Replace(Path.DirectorySeparatorChar, '/')));
			}
			return true;
		}

		public bool WriteZipAndClose()
		{
			if (!unlocked)
			{
				lastError = "WriteZipAndClose: the component is locked (UnlockComponent failed); no archive was written.";
				return false;
			}
			try
			{
				if (File.Exists(zipPath))
					File.Delete(zipPath);
				using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
				{
					foreach (KeyValuePair<string, string> entry in entries)
					{
						archive.CreateEntryFromFile(entry.Key, entry.Value);
						if (OnFileAdded != null)
							OnFileAdded(this, new FileAddedEventArgs { FileName = entry.Value, FileSize = new FileInfo(entry.Key).Length });
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				lastError = "WriteZipAndClose: " + ex.Message;
				return false;
			}
		}

		/// <summary>Writes the last error as a small XML file.</summary>
		public bool SaveLastError(string path)
		{
			try
			{
				File.WriteAllText(path, "<?xml version=\"1.0\"?>\r\n<LastError>" + SecurityElement.Escape(lastError) + "</LastError>\r\n");
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
