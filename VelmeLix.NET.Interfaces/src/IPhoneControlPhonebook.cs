using System.Data;

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to PhoneControlPhonebook
	/// </summary>
	public interface IPhoneControlPhonebook
	{
			/// <summary>
			/// Identifier
			/// </summary>
			int Id {get; set;}
			
			/// <summary>
			/// Name of Phonebook
			/// </summary>
			string Name {get; set;}
			
			/// <summary>
			/// Location of Phonebook
			/// </summary>
			string Location {get; set;}
			
			/// <summary>
			/// Timeout for openening phonebook
			/// </summary>
			int Timeout {get; set;}
			
			/// <summary>
			/// Filename of local phonebook
			/// </summary>
			string Filename {get; set;}

			/// <summary>
			/// Filename of local phonebook
			/// </summary>
			string GetFilename();
			
			/// <summary>
			/// DataTable holding phonebook entries
			/// </summary>
			DataTable PbEntries {get; set;}
			
			/// <summary>
			/// Indicates if the phonebook is currently in use
			/// </summary>
			bool InUse {get; set;}
			
			/// <summary>
			/// Indicates if this is a static or dynamic phonebook
			/// </summary>
			bool Static {get; set;}
			
			/// <summary>
			/// Indicates if the phonebook entries should display the date
			/// </summary>
			bool ShowDate {get; set;}
			
			/// <summary>
			/// Indicates if the phonebook entries should display the time
			/// </summary>
			bool ShowTime {get; set;}
			
			/// <summary>
			/// Indicates what character set to use
			/// </summary>
			string Encoding {get; set;}
			
			/// <summary>
			/// Indicates if the phonebook is shortcut
			/// </summary>
			bool Shortcut {get; set;}
			
			/// <summary>
			/// Indicates if the phonebook is sorted
			/// </summary>
			bool Sorted {get; set;}
			
			/// <summary>
			/// Set or Get the foldername where the phonebook is stored
			/// </summary>
			string FolderPath {get; set;}
			
			/// <summary>
			/// AT Command for Reading phonebook
			/// </summary>
			string PbRead {get; set;}
			
			/// <summary>
			/// AT Command for Selecting phonebook
			/// </summary>
			string PbSelect {get; set;}
			
			/// <summary>
			/// When true, the parts of each entry's name are swapped as the phonebook is read.
			/// </summary>
			bool SwapNames {get; set;}
			
			/// <summary>
			/// This delay between entries is an int with no unit given here. Providers and settings
			/// must use the same unit.
			/// </summary>
			int EntryDelay {get; set;}
			
			/// <summary>
			/// This names the provider for this phonebook as a free string, so the value is not
			/// checked by this contract.
			/// </summary>
			string Provider {get; set;}

			/// <summary>
			/// Initializes the phonebookentries
			/// </summary>
			void InitializePBEntries();

	}
}
