/*
 * Event data carrying an integer Stage and a Timedout flag, both set by the constructor.
 */
using System;
namespace PhoneControl
{
  public class InitDoneArgs : EventArgs 
  {
    public int Stage = 0;
    public bool Timedout = false;
    public InitDoneArgs(int _Stage, bool _Timedout)
    {
      Stage = _Stage;
      Timedout = _Timedout;
    }
  }
}
