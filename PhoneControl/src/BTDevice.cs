/*
 * Plain data record for one device: its strings, pairing flag and BTService array.
 */
namespace PhoneControl
{
	public class BTDevice
	{
		public BTService [] Services;
		public string Name = null;
		public string BDA = null;
		public string DevClass = null;
		public bool Paired = false;
		public int ServiceCnt = 0;
	}
}
