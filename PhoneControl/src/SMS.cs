/*
 * Plain message record with no constructor: callers fill the fields, which default to null, and
 * Index to zero.
 */
using System;
namespace PhoneControl
{
  public class SMS
  {
    public string Sender = null;
    public string Number = null;
    public string SMSDate = null;
    public string SMSTime = null;
    public string Message = null;
    public int Index = 0;
  }
}
