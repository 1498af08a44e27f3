/*
 * Event data carrying integer Value and Bars, both set by the constructor.
 */
using System;

namespace PhoneControl
{
  public class SignalQualityArgs : EventArgs 
  {
    public int Value = 0;
    public int Bars = 0;
    public SignalQualityArgs(int _Value, int _Bars)
    {
      Value = _Value;
      Bars = _Bars;
    }
  }
}
