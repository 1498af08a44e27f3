using System;

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Phonebook Entry Types
	/// </summary>
	public class PhonebookEntryTypes
	{
		/// <summary>
		/// Mobile / Cell Phone Number
		/// </summary>
		public const string Mobile  = "/M";
		/// <summary>
		/// Household / Home Phone Number
		/// </summary>
		public const string Home    = "/H";
		/// <summary>
		/// Office / Work Phone Number
		/// </summary>
		public const string Work    = "/W";
		/// <summary>
		/// Fax Number
		/// </summary>
		public const string Fax     = "/F";
		/// <summary>
		/// Other Phone Number
		/// </summary>
		public const string Other   = "/O";
		/// <summary>
		/// EMail address
		/// </summary>
		public const string EMail   = "/@";
		/// <summary>
		/// Date and time
		/// </summary>
		public const string DateTime = "/DT";
	}
}
