/*
 * Enumerates service kinds, with Unknown as zero, the default value.
 */
namespace PhoneControl
{
	public enum BTServiceType
  {
    Unknown = 0,
    Serial = 1,
    DialUp = 2,
    Headset = 3
  }
}
