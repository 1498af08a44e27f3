/*
 * Models one remote Bluetooth device from its raw address, name and class-of-device buffers, and
 * keeps a process-wide table of devices keyed by address text. The constructor copies the raw
 * arrays into fixed buffers. It then derives the name string, the colon-separated address string
 * and the paired flag in that order, because the pairing lookup is keyed by the address string.
 * Static Add, Remove, FindDevice and Clear manage the shared table. Add hands back the stored
 * instance for a known address, so callers converge on one object per device.
 */
using System;
using System.Text;
using System.Collections;
using Microsoft.Win32;

namespace lanleVo
{
	public class BTDevice : IEnumerable 
	{
		/// <summary>
		/// Raw six-byte address; SetBDA formats it as text and GetBDA parses such text back into
		/// bytes.
		/// </summary>
		private byte[] bda = new byte[6];		
		private byte[] name = new byte[248];	
		private byte[] deviceClass = new byte[3];		
		/// <summary>
		/// Shared by all instances and keyed by the uppercase address text from BDAString.
		/// </summary>
		private static Hashtable devices = new Hashtable();		
		private string bdaString = null;
		private string nameString = null;		
		private bool isConnected = false;
		private BTServices services = new BTServices();
		private bool isPaired = false;
		private int deviceHandle = 0;

		public BTServices BTServices
		{
			get { return services; }
		}

		public Byte[] Name
		{
			get { return name; }
			// Clears first so a shorter new name leaves no trailing bytes of the old one; a value
			// longer than 248 bytes makes CopyTo throw.
			set { Array.Clear(name, 0, name.Length); value.CopyTo(name, 0); SetName(); }
		}

		public string NameString
		{
			get { return nameString; }
			// Writes the name into the 248-byte buffer in the code page that SetName reads.
			set { Name = Encoding.GetEncoding(1252).GetBytes(value); }
		}

		public Byte[] BDA
		{
			get { return bda; }
            set { value.CopyTo(bda, 0); }
		}

		public string BDAString
		{
			get 
			{
				// SetBDA stores lowercase hex, so table keys come out uppercase, for example
				// "00:1A:7D:DA:71:13".
				if(this.bdaString != null) return bdaString.ToUpper();
				return null;				
			}
		}

		public int BDADevClassInt
		{
			// The bytes are little-endian, so {0x0C, 0x02, 0x5A} gives 0x5A020C.
			get { return ((deviceClass[2] << 16) + (deviceClass[1] << 8) + deviceClass[0]); }
		}

		public BTMajorDevClass DevClassMajor
		{
			// The major class is the low five bits of byte 1, so 0x02 gives 2 and the range is 0
			// to 31.
			get { return (BTMajorDevClass)(deviceClass[1] & 31); }
		}


		public int DevClassMinor
		{
			// The minor class is the upper six bits of byte 0, so its values run from 0 to 63.
			get { return deviceClass[0] >> 2; }
		}

		public BTMinorDevClassComputer DevClassComputer
		{
			// The three minor-class views reinterpret the same number; which one fits depends on
			// DevClassMajor.
			get { return (BTMinorDevClassComputer)DevClassMinor; }
		}

		public BTMinorDevClassPhone DevClassPhone
		{
			get {return (BTMinorDevClassPhone)DevClassMinor; }
		}

		public BTMinorDevClassAudioVideo DevClassAudioVideo
		{
			get { return (BTMinorDevClassAudioVideo)DevClassMinor; }
		}

		public Byte[] BDADevClass
		{
			get { return deviceClass; }
			set { value.CopyTo(deviceClass, 0); }
		}

		public bool Connected
		{
			get { return isConnected; }
			set { isConnected = value; }
		}

		public bool IsPaired
		{
			get { return isPaired; }
		}

		public int Handle
		{
			get { return deviceHandle; }
			set { deviceHandle = value; }
		}

		/// <summary>
		/// The name buffer is all NUL bytes, so NameString becomes empty, and the class bytes are
		/// zero.
		/// </summary>
		public BTDevice(Byte[] bda) : this(bda, new Byte[248], new Byte[3], false, false)
		{}

		public BTDevice(Byte[] bda, Byte[] deviceName, Byte[] deviceClass) : this(bda, deviceName, deviceClass, false, false)
		{}

		public BTDevice(Byte[] bda, Byte[] deviceName, Byte[] deviceClass, bool isPaired) : this(bda, deviceName, deviceClass, false, isPaired)
		{}


		public BTDevice(Byte[] bda, Byte[] deviceName, Byte[] deviceClass, bool isConnected, bool isPaired)
		{
			// CopyTo throws if an argument is longer than its buffer; a shorter array leaves the
			// rest of the buffer zeroed.
			bda.CopyTo(this.bda, 0);
			deviceName.CopyTo(this.name, 0);
			deviceClass.CopyTo(this.deviceClass, 0);
			this.isConnected = isConnected;
			this.isPaired = isPaired;
			// SetBDA must run before SetPaired, which reads BDAString; when the registry key
			// exists, its result overrides the isPaired argument.
			SetName();
			SetBDA();
			SetPaired();
		}

		private void SetName()
		{
			// Decodes all 248 bytes and keeps the text up to the first NUL, so "Phone" followed by
			// zeros yields "Phone".
			Char[] charArray = Encoding.GetEncoding(1252).GetChars(this.name, 0, this.name.Length);
			string decodedName = new String(charArray);
			int location = decodedName.IndexOf("\0", 0);
			if(location > -1)
			{
				this.nameString = decodedName.Substring(0, location);
			}
			else
			{
				this.nameString = decodedName;
			}
		}

		private void SetBDA()
		{
			StringBuilder bdaBuilder = new StringBuilder();
			foreach(byte b in bda)
			{
				// Pads single-digit bytes, so 0x0A becomes "0a:"; the trailing colon is dropped
				// after the loop.
				if(b < 16) bdaBuilder.Append(String.Format("0{0:x}:", b));
				else bdaBuilder.Append(String.Format("{0:x}:", b));
			}
			if(bdaBuilder.Length > 0)	bdaBuilder.Remove(bdaBuilder.Length - 1, 1);
			this.bdaString = bdaBuilder.ToString();
		}

		internal void SetPaired(bool state)
		{
			this.isPaired = state;
		}

		public void SetPaired()
		{
			RegistryKey localMachineKey = Registry.LocalMachine;		
			// The key path uses the lowercase address. The device counts as paired when that key
			// holds any subkey, and a missing key leaves isPaired unchanged.
			RegistryKey deviceKey = localMachineKey.OpenSubKey(@"SOFTWARE\Widcomm\BTConfig\LinkKeys\" + BDAString.ToLower());
			if(deviceKey != null)
			{
				string[] linkKeys = deviceKey.GetSubKeyNames();
				deviceKey.Close();
				this.isPaired = (linkKeys.Length > 0);
			}
		}

		/// <summary>
		/// Returns the live shared table, not a copy.
		/// </summary>
		public static Hashtable BTDevices()
		{
			return BTDevice.devices;
		}

		public static void Clear()
		{
			BTDevice.devices.Clear();
		}

		public static BTDevice Add(BTDevice bluetoothDevice)
		{			
			// An existing entry wins: the passed object is dropped, and the stored instance is
			// returned with its earlier name and state.
			if(BTDevice.devices.Contains(bluetoothDevice.BDAString))
			{
				return (BTDevice)BTDevice.devices[bluetoothDevice.BDAString];
			}
			else
			{
				BTDevice.devices.Add(bluetoothDevice.BDAString, bluetoothDevice);
				return (BTDevice)BTDevice.devices[bluetoothDevice.BDAString];
			}
		}

		public static void Remove(BTDevice bluetoothDevice)
		{
			if(BTDevice.devices.Contains(bluetoothDevice.BDAString))
			{
				BTDevice.devices.Remove(bluetoothDevice.BDAString);
			}
		}

		public static BTDevice FindDevice(string name)
		{
			foreach(BTDevice device in devices.Values)
			{
				// The match is exact and case-sensitive; the first hit in table order is returned,
				// and Hashtable order is not defined.
				if(device.NameString.Equals(name))
				{
					return device;
				}
			}
			return null;
		}

		public BTService FindService(string serviceName)
		{
			return this.services.FindService(serviceName);
		}

		public BTService FindService(Guid guid)
		{
			return this.services.FindService(guid);
		}

		public static byte[] GetBDA(string bdaString)
		{
			string[] split = bdaString.Split(":".ToCharArray());
			byte[] bda = new byte[6];
			if(split.Length == 6)
			{
				for(int i = 0; i < 6; i++)
				{
					// Each part is parsed as hex, so "00:1A:7D:DA:71:13" yields {0x00, 0x1A, 0x7D,
					// 0xDA, 0x71, 0x13}. A non-hex part throws FormatException, and any count
					// other than six parts returns null.
					bda[i] = (byte)Convert.ToInt32(split[i], 16);
				}
				return bda;
			}

			return null;
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Enumerates the shared table, yielding DictionaryEntry pairs of address and device
			// whichever instance is iterated.
			return devices.GetEnumerator();
		}


		public override string ToString()
		{
			return String.Format("{0}  ({1})", NameString, BDAString);
		}

		public override int GetHashCode()
		{
			return BDA.GetHashCode();
		}
	} // end class
} // end namespace
