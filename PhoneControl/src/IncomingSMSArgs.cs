/*
 * Event data holding sender name, number, message text and receive date and time, all strings
 * stored unchanged by the constructor.
 */
using System;
namespace PhoneControl
{
  public class IncomingSMSArgs : EventArgs 
  {
    public string Name = null;
    public string Number = null;
    public string Message = null;
    public string RecvDate = null;
    public string RecvTime = null;
    public IncomingSMSArgs(string _Name, string _Number,
      string _Message, string _RecvDate, string _RecvTime)
    {
      Name = _Name;
      Number = _Number;
      Message = _Message;
      RecvDate = _RecvDate;
      RecvTime = _RecvTime;
    }
  }
}
