using System;
using System.Collections;

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to PhonebookProvider
	/// </summary>
	public interface IPhonebookProvider
	{
		/// <summary>
		/// Initializes the Provider
		/// </summary>
		bool InitializeProvider(System.Collections.Hashtable options);
		
		/// <summary>
		/// AT Command Helper
		/// </summary>
		IAtCommandHelper AtCommandHelper { set; }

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
		/// Each of these calls returns false on failure instead of throwing, as this contract
		/// declares. Callers must check the result.
		/// </summary>
		bool GetPhoneBook(IPhoneControlPhonebook phoneBook);

		bool AddPhonebookEntry(IPhoneControlPhonebook phoneBook, IPhonebookEntry newEntry);

		bool WritePhonebook(IPhoneControlPhonebook phoneBook);

		/// <summary>
		/// The provider raises these events to talk to the phone. The host must subscribe before
		/// any call that sends data, or the send has no handler.
		/// </summary>
		event EventHandlerSendAtCommand SendAtCommand;
		event EventHandlerSendCommData SendCommData;
		event EventHandler PhonebookChanged;
	}
}
