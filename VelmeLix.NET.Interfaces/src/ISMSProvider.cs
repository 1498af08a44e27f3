using System;
using System.Collections;

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to SMSProvider
	/// </summary>
	public interface ISMSProvider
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
		/// Returns the SMS at the specified index
		/// </summary>
		/// <param name="index">The index</param>
		/// <returns>An SMS return</returns>
		ISms GetSms(int index);

		/// <summary>
		/// Returns all SMS
		/// </summary>
		/// <returns>An array holding the SMS</returns>
		ISms[] GetSmsList();

		/// <summary>
		/// Deletes an SMS from storage
		/// </summary>
		/// <param name="index">The Index of the SMS to Delete</param>
		/// <returns>Returns true if successful</returns>
		bool DeleteSms(int index);

		/// <summary>
		/// Sends an SMS message
		/// </summary>
		/// <param name="message">An Sms object holding message</param>
		/// <returns>Returns True if successful</returns>
		bool SendSms(ISms message);

		/// <summary>
		/// The provider sends commands through these events, so the host must subscribe before
		/// calling GetSms, GetSmsList, DeleteSms or SendSms. Both delegates return the response and
		/// a timeout flag as out parameters, and a timeout must be checked before the response is
		/// used.
		/// </summary>
		event EventHandlerSendAtCommand SendAtCommand;
		event EventHandlerSendCommData SendCommData;
		/// <summary>
		/// This event is a plain EventHandler. Subscribers get no message in the event arguments
		/// and have to fetch new messages through GetSms or GetSmsList.
		/// </summary>
		event EventHandler SmsReceived;
	}
}
