using System;
using System.Collections;
using System.Data;
using VelmeLix.NET.Interfaces;

namespace PhonebookProviderHost
{
	/// <summary>
	/// Does the main application's part for the Outlook phonebook provider: hands it a logger,
	/// initializes it with the "UsesComm" option, then has it read the phonebook whose FolderPath
	/// ("Store\Folder") is given on the command line, and prints the rows.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			IPhonebookProvider provider = new VelmeLix.PhonebookProvider.Outlook();
			provider.Logger = new Logger();
			Hashtable options = new Hashtable();
			options["UsesComm"] = true;
			provider.InitializeProvider(options);
			Console.WriteLine("UsesComm: " + options["UsesComm"]);

			Phonebook phoneBook = new Phonebook();
			phoneBook.FolderPath = args.Length > 0 ? args[0] : null;
			bool read = provider.GetPhoneBook(phoneBook);
			Console.WriteLine("GetPhoneBook: " + read);
			if (read)
				foreach (DataRow row in phoneBook.PbEntries.Rows)
					Console.WriteLine(row["Type"] + "\t" + row["Name"] + "\t" + row["Number"]);
			return read ? 0 : 1;
		}
	}

	/// <summary>The host's logger: writes each entry to the console.</summary>
	public class Logger : ILogger
	{
		public string LogFile { get; set; }
		public bool LogEnabled { get; set; } = true;

		public void WriteLog(string logEntry)
		{
			WriteLog(LogCategory.Debug, logEntry);
		}

		public void WriteLog(LogCategory entryType, string logEntry)
		{
			if (LogEnabled)
				Console.WriteLine("log " + entryType + ": " + logEntry);
		}
	}

	/// <summary>The host's phonebook: its entries are the table PhoneBookEntry (Name, Number, Type) of the DataSet PhoneBook.</summary>
	public class Phonebook : IPhoneControlPhonebook
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Location { get; set; }
		public int Timeout { get; set; }
		public string Filename { get; set; }
		public DataTable PbEntries { get; set; }
		public bool InUse { get; set; }
		public bool Static { get; set; }
		public bool ShowDate { get; set; }
		public bool ShowTime { get; set; }
		public string Encoding { get; set; }
		public bool Shortcut { get; set; }
		public bool Sorted { get; set; }
		public string FolderPath { get; set; }
		public string PbRead { get; set; }
		public string PbSelect { get; set; }
		public bool SwapNames { get; set; }
		public int EntryDelay { get; set; }
		public string Provider { get; set; }

		public string GetFilename()
		{
			return Filename;
		}

		public void InitializePBEntries()
		{
			DataSet phoneBook = new DataSet("PhoneBook");
			PbEntries = phoneBook.Tables.Add("PhoneBookEntry");
			PbEntries.Columns.Add("Name");
			PbEntries.Columns.Add("Number");
			PbEntries.Columns.Add("Type");
		}
	}
}
