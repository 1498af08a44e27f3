using System;
using System.Collections;
using ValteVanBAL;
using System.Text;

namespace ValteVanor
{

	/// <summary>
	/// Wraps one attached phone; all instances share a static table keyed by device id, rebuilt on
	/// each device-list change.
	/// </summary>
	public class FendetiaDevice : System.Collections.IEnumerable
	{
		public const Int32 KErrNone				= 0;
		public const Int32 KErrNotFound			= -1;
		public const Int32 KErrGeneral			= -2;
		public const Int32 KErrNotSupported		= -5;

		static Hashtable m_oDevices = new Hashtable();

		private ISCBALDevice m_oDevice;

		//
		//	Properties
		//
		public string Id
		{
			get
			{
				return(m_oDevice.Id);
			}
		}

		public string Manufacturer
		{
			get
			{
				return(m_oDevice.Manufacturer);
			}
		}

		public string Model
		{
			get
			{
				return(m_oDevice.Model);
			}
		}

		public string Name
		{
			get
			{
				return(Manufacturer + " " + Model);
			}
		}
		
		public string Bearer
		{
			get
			{
				return(m_oDevice.ConnectionBearer);
			}
		}

		public ISCBALDeviceServiceCollection Services
		{
			get
			{
				return(m_oDevice.Services);
			}
		}

		public FendetiaDevice(ISCBALDevice pi_oDevice)
		{
			m_oDevice = pi_oDevice;
		}

		/// <summary>
		/// Looks up the stored instance for the same id, not the argument itself.
		/// </summary>
		public static FendetiaDevice Get(FendetiaDevice pi_oDevice)
		{
			if (m_oDevices.Contains(pi_oDevice.Id))
				return (FendetiaDevice)m_oDevices[pi_oDevice.Id];
			return null;
		}

		/// <summary>
		/// Matches on "Manufacturer Model", so two identical phones return the first found.
		/// </summary>
		public static FendetiaDevice Get(string pi_sName)
		{
			foreach (FendetiaDevice oDev in Devices().Values)
			{
				if (oDev.Name == pi_sName)
					return(oDev);
			}
			return(null);
		}

		public static FendetiaDevice GetFromId(string pi_sId)
		{
			foreach (FendetiaDevice oDev in Devices().Values)
			{
				if (oDev.Id == pi_sId)
					return(oDev);
			}
			return(null);
		}

		public static Hashtable Devices()
		{
			return(m_oDevices);
		}

		//
		//	Methods
		//

		/// <summary>
		/// Starts the given service through the ECTCPADAPTER (PC Connection Service)
		/// on the device. This is necessary for us to be able to read something out of,
		/// for instance, Contacts.
		/// </summary>
		/// <param name="pi_sServiceName"></param>
		/// <param name="po_oAsyncStream"></param>
		/// <returns>KErrNone or the error code of the service</returns>
		public Int32 StartService(string pi_sServiceName, out BALApplicationAsyncStream po_oAsyncStream)
		{
			Int32 lRet = KErrNone;
			po_oAsyncStream = null;
			try
			{
				// Services are always reached through the connection adapter, which then starts
				// the named service.
				ISCBALDeviceService IService = m_oDevice.Services["ectcpadapter"];
				ISCBALSequentialStream IStream = IService.StartServiceOnStream();

				//We must write the payload to the service, even buffer with zeroes if we
				// don't have a service name to write - ECT CPADAPTER uses a 32-byte buffer here.
				byte[] payload = new byte[40];
				// The name starts after a 4-byte leading field and is cut to 31 bytes, leaving a
				// zero byte after it.
				byte[] bytes = Encoding.ASCII.GetBytes(pi_sServiceName);
				System.Array.Copy(bytes, 0, payload, sizeof(Int32), bytes.Length>31 ? 31 : bytes.Length);

				int bytesWritten = IStream.Write(payload);

				// The service will respond with an error-code if anything is wrong
				payload = new byte[sizeof(Int32)];
				
				object pBufferOut = payload;
				// The adapter replies with a 4-byte status; only zero hands the stream back.
				bytesWritten = IStream.Read(sizeof(Int32), out pBufferOut);
				payload	= (Byte[])pBufferOut;

				int iReadPos = 0;
				int iRes = ConnTools.ReadInt32(ref payload, ref iReadPos);
				if (iRes == KErrNone)
				{
					po_oAsyncStream = (BALApplicationAsyncStream)IStream;
				}
				else
				{
					lRet = iRes;
				}
			}
			catch (Exception)
			{
                        // Any exception is reported as a general error and the stream stays null.
                        lRet = KErrGeneral;
			}
			
			return(lRet);
		}

		override public string ToString()
		{
			return(Manufacturer + "." + Model + "  (" + Bearer + ")");
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return(m_oDevices.GetEnumerator());
		}

		/// <summary>
		/// Equal when ids match; a non-device argument throws.
		/// </summary>
		override public bool Equals(object pi_oThis)
		{
			return(((FendetiaDevice)pi_oThis).Id.Equals(Id));
		}

		override public int GetHashCode()
		{
			return(Id.GetHashCode());
		}
	}
}
