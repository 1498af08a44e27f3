/*
 * Event data pairing a Key string with a Pressed flag, both set by the constructor.
 */
using System;

namespace PhoneControl
{
  public class RemoteKeyArgs : EventArgs
  {
    public string Key = null;
    public bool Pressed = false;
    public RemoteKeyArgs(string _Key, bool _Pressed)
    {
      Key = _Key;
      Pressed = _Pressed;
    }
  }
}
