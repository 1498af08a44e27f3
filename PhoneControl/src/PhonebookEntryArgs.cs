/*
 * Event data for one entry: phonebook name, entry name, number and number type, all strings stored
 * unchanged by the constructor.
 */
using System;
namespace PhoneControl
{
  public class PhonebookEntryArgs : EventArgs 
  {
    public string PhoneBook = null;
    public string Name = null;
    public string Number = null;
    public string NumberType = null;
    public PhonebookEntryArgs(string _PhoneBook, string _Name,
      string _Number, string _NumberType)
    {
      PhoneBook = _PhoneBook;
      Name = _Name;
      Number = _Number;
      NumberType = _NumberType;
    }
  }
}
