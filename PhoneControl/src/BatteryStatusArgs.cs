/*
 * Event data pairing an integer Value with a Charging flag, both set by the constructor.
 */
using System;
namespace PhoneControl
{
  public class BatteryStatusArgs : EventArgs 
  {
    public int Value = 0;
    public bool Charging = false;
    public BatteryStatusArgs(int _Value, bool _Charging)
    {
      Value = _Value;
      Charging = _Charging;
    }
  }
}
