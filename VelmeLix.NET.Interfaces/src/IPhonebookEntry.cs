/*
 * Declares one phonebook contact as twelve readable and writable string properties, Id, Date and
 * Time included, so the type imposes no format or type check.
 */
namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to PhonebookEntry
	/// </summary>
	public interface IPhonebookEntry
	{
			string Id {get; set;}
			
			string Name {get; set;}
			
			string MobileNumber {get; set;}

			string HomeNumber {get; set;}
			
			string WorkNumber {get; set;}

			string FaxNumber {get; set;}

			string OtherNumber {get; set;}

			string Email {get; set;}

			string Address {get; set;}

			string Comment {get; set;}

			string Date {get; set;}

			string Time {get; set;}
	}
}
