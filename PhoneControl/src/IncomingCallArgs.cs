/*
 * Event data holding name, number and photo strings, stored as given by the constructor, nulls
 * included.
 */
using System;
namespace PhoneControl
{
  public class IncomingCallArgs : EventArgs 
  {
    public string Name = null;
    public string Number = null;
    public string Photo = null;
    public IncomingCallArgs(string _Name, string _Number, string _Photo)
    {
      Name = _Name;
      Number = _Number;
      Photo = _Photo;
    }
  }
}
