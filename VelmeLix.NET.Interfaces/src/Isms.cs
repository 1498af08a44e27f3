using System;

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Types of SMS
	/// </summary>
	public enum SmsType
	{
		/// <summary>
		/// Received but not read
		/// </summary>
		ReceivedUnread = 0,
		/// <summary>
		/// Received and read
		/// </summary>
		ReceivedRead = 1,
		/// <summary>
		/// Stored but not sent
		/// </summary>
		StoredUnsent = 2,
		/// <summary>
		/// Stored and sent
		/// </summary>
		StoredSent = 3,
	}
	
	/// <summary>
	/// Interface to SMS
	/// </summary>
	public interface ISms
	{
		/// <summary>
		/// Caller Name
		/// </summary>
		string Name {get; set;}
		
		/// <summary>
		/// Caller Number
		/// </summary>
		string Number {get; set;}
		
		/// <summary>
		/// Date of SMS received or TimeStamp of SMS sent
		/// </summary>
		string Date {get; set;}
		
		/// <summary>
		/// Time of SMS received or stored 
		/// </summary>
		string Time {get; set;}
		
		/// <summary>
		/// Messagetext
		/// </summary>
		string Message {get; set;}
		
		/// <summary>
		/// Index of SMS
		/// </summary>
		int[] Index {get; set;}

		/// <summary>
		/// Indicates if the SMS is read
		/// </summary>
		SmsType Type {get; set;}	
	}
}
