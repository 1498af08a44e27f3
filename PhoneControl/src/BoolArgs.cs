/*
 * Event data carrying a single boolean State, set by the constructor.
 */
using System;
namespace PhoneControl
{
  public class BoolArgs : EventArgs 
  {
    public bool State = false;
    public BoolArgs(bool _State)
    {
      State = _State;
    }
  }
}
