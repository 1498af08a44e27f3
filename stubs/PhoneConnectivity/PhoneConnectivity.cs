// Stand-in for the phone connectivity layer (the ValteVanBAL COM server, which drives real phones
// and is not here). It implements the ValteVanBAL interfaces that ValteVanor calls: phones that a
// run attaches and detaches, each offering the PC connection adapter service "ectcpadapter";
// behind the adapter a phone's contacts service "PhoCoPbk" speaks the contacts protocol, its
// contacts read from a file the run gives (one contact a line after a header line:
// First;Last;Mobile;Home;Work;Fax;Other;Email). Point ValteVanor at it with the environment
// variable VALTEVANBAL_APPLICATION="PhoneConnectivity.BALApplication, PhoneConnectivity".
using System;
using System.Collections;
using System.IO;
using System.Text;
using ValteVanBAL;

namespace PhoneConnectivity
{
	/// <summary>
	/// The BAL application: all instances share the attached phones, as the one server does.
	/// </summary>
	public class BALApplication : ValteVanBAL.BALApplication
	{
		static ArrayList s_oPhones = new ArrayList();
		static ISCBALEvents_OnDeviceListChangedEventHandler s_oDeviceListChanged;

		/// <summary>
		/// Attaches a phone; a null contacts file means the phone has no contacts service.
		/// </summary>
		public static Phone Attach(string pi_sId, string pi_sManufacturer, string pi_sModel, string pi_sContactsFile)
		{
			Phone oPhone = new Phone(pi_sId, pi_sManufacturer, pi_sModel, pi_sContactsFile);
			lock (s_oPhones)
				s_oPhones.Add(oPhone);
			DeviceListChanged();
			return oPhone;
		}

		public static void Detach(string pi_sId)
		{
			lock (s_oPhones)
			{
				foreach (Phone oPhone in s_oPhones)
				{
					if (oPhone.Id == pi_sId)
					{
						s_oPhones.Remove(oPhone);
						break;
					}
				}
			}
			DeviceListChanged();
		}

		static void DeviceListChanged()
		{
			ISCBALEvents_OnDeviceListChangedEventHandler oHandler = s_oDeviceListChanged;
			if (oHandler != null)
				oHandler();
		}

		public ISCBALDeviceCollection ConnectedDevices
		{
			get
			{
				lock (s_oPhones)
					return new DeviceCollection(s_oPhones);
			}
		}

		public event ISCBALEvents_OnDeviceListChangedEventHandler OnDeviceListChanged
		{
			add { s_oDeviceListChanged += value; }
			remove { s_oDeviceListChanged -= value; }
		}
	}

	class DeviceCollection : ArrayList, ISCBALDeviceCollection
	{
		public DeviceCollection(ICollection pi_oPhones) : base(pi_oPhones)
		{
		}
	}

	public class Phone : ISCBALDevice, ISCBALDeviceServiceCollection, ISCBALDeviceService
	{
		string m_sId, m_sManufacturer, m_sModel;
		internal string ContactsFile;

		public Phone(string pi_sId, string pi_sManufacturer, string pi_sModel, string pi_sContactsFile)
		{
			m_sId = pi_sId;
			m_sManufacturer = pi_sManufacturer;
			m_sModel = pi_sModel;
			ContactsFile = pi_sContactsFile;
		}

		public string Id { get { return m_sId; } }
		public string Manufacturer { get { return m_sManufacturer; } }
		public string Model { get { return m_sModel; } }
		public string ConnectionBearer { get { return "USB"; } }
		public ISCBALDeviceServiceCollection Services { get { return this; } }

		/// <summary>
		/// The phone offers one service to the PC, the connection adapter.
		/// </summary>
		public ISCBALDeviceService this[string Name]
		{
			get
			{
				if (Name != "ectcpadapter")
					throw new ArgumentException("no service " + Name + " on " + m_sId);
				return this;
			}
		}

		public ISCBALSequentialStream StartServiceOnStream()
		{
			return new AdapterStream(this);
		}
	}

	/// <summary>
	/// The adapter's stream: first a blocking handshake that names the service on the phone,
	/// then asynchronous requests to that service, whose replies are read as length and body.
	/// Events are raised before Write and Read return.
	/// </summary>
	public class AdapterStream : ISCBALSequentialStream, ValteVanBAL.BALApplicationAsyncStream
	{
		const int KErrNone = 0, KErrNotFound = -1;

		Phone m_oPhone;
		ContactsService m_oService;
		MemoryStream m_oOut = new MemoryStream();
		int m_iOutPos = 0;

		public event ISCBALSequentialStreamSink_OnReadEventHandler OnRead;
		public event ISCBALSequentialStreamSink_OnWriteEventHandler OnWrite;

		public AdapterStream(Phone pi_oPhone)
		{
			m_oPhone = pi_oPhone;
		}

		/// <summary>
		/// The 40-byte handshake: 4 bytes, then the service name, zero-padded. The status follows.
		/// </summary>
		int ISCBALSequentialStream.Write(object ByteArray)
		{
			byte[] bData = (byte[])ByteArray;
			string sName = Encoding.ASCII.GetString(bData, 4, bData.Length - 4).TrimEnd('\0');
			int iStatus = KErrNotFound;
			if (sName == "PhoCoPbk" && m_oPhone.ContactsFile != null)
			{
				m_oService = new ContactsService(m_oPhone.ContactsFile);
				iStatus = KErrNone;
			}
			Queue(BitConverter.GetBytes(iStatus));
			return bData.Length;
		}

		int ISCBALSequentialStream.Read(int BytesToRead, out object Data)
		{
			byte[] bData = Take(BytesToRead);
			Data = bData;
			return bData.Length;
		}

		/// <summary>
		/// One request: int32 length, then the body that the service answers.
		/// </summary>
		public void Write(object ByteArray)
		{
			byte[] bData = (byte[])ByteArray;
			byte[] bRequest = new byte[BitConverter.ToInt32(bData, 0)];
			Array.Copy(bData, 4, bRequest, 0, bRequest.Length);
			byte[] bReply = m_oService.Answer(bRequest);
			Queue(BitConverter.GetBytes(bReply.Length));
			Queue(bReply);
			if (OnWrite != null)
				OnWrite(KErrNone);
		}

		public void Read(int BytesToRead)
		{
			byte[] bData = Take(BytesToRead);
			if (OnRead != null)
				OnRead(bData, KErrNone);
		}

		void Queue(byte[] pi_bData)
		{
			m_oOut.Seek(0, SeekOrigin.End);
			m_oOut.Write(pi_bData, 0, pi_bData.Length);
		}

		byte[] Take(int pi_iCount)
		{
			int iCount = Math.Min(pi_iCount, (int)m_oOut.Length - m_iOutPos);
			byte[] bData = new byte[iCount];
			Array.Copy(m_oOut.GetBuffer(), m_iOutPos, bData, 0, iCount);
			m_iOutPos += iCount;
			return bData;
		}
	}

	/// <summary>
	/// The phone's contacts service: opens the contacts database and sends the contacts in
	/// batches, with the fields whose main type the open asked for.
	/// </summary>
	public class ContactsService
	{
		const int KErrNotFound = -1, KErrGeneral = -2, KErrNotSupported = -5;
		const int BatchSize = 5;

		// The columns of the contacts file: label and field types of each.
		static readonly string[] s_sLabels = { "First name", "Last name", "Mobile", "Home", "Work", "Fax", "Other", "E-mail" };
		static readonly int[][] s_iTypes = {
			new int[] { 0x1000137C }, new int[] { 0x1000137D },
			new int[] { 0x1000130E, 0x10003E71 }, new int[] { 0x1000130E, 0x100039DB },
			new int[] { 0x1000130E, 0x100039DA }, new int[] { 0x10001791, 0x100039DE },
			new int[] { 0x1000130E, 0x10003E72 }, new int[] { 0x1000178E } };

		string m_sFile;
		string[][] m_sContacts;
		ArrayList m_oWantedTypes = new ArrayList();
		int m_iNext;

		public ContactsService(string pi_sFile)
		{
			m_sFile = pi_sFile;
		}

		/// <summary>
		/// Answers one request (int32 command, int32 message reference, arguments) with the reply
		/// (int32 reply code, the same reference, payload).
		/// </summary>
		public byte[] Answer(byte[] pi_bRequest)
		{
			BinaryReader oIn = new BinaryReader(new MemoryStream(pi_bRequest));
			int iCommand = oIn.ReadInt32();
			int iMsgRef = oIn.ReadInt32();
			MemoryStream oBody = new MemoryStream();
			BinaryWriter oOut = new BinaryWriter(oBody);

			int iReply;
			int iError = 0;
			if (iCommand == 103)
			{
				for (int iType = oIn.ReadInt32(); iType != -1; iType = oIn.ReadInt32())
					m_oWantedTypes.Add(iType);
				iReply = 104;
				if (File.Exists(m_sFile))
					m_sContacts = ReadContacts(m_sFile);
				else
					iError = KErrNotFound;
			}
			else if (iCommand == 111 || iCommand == 113)
			{
				iReply = 114;
				if (m_sContacts == null)
					iError = KErrGeneral;
				else
				{
					if (iCommand == 111)
						m_iNext = 0;
					int iEnd = Math.Min(m_iNext + BatchSize, m_sContacts.Length);
					for (; m_iNext < iEnd; m_iNext++)
						WriteContact(oOut, m_iNext + 1, m_sContacts[m_iNext]);
					oOut.Write(-1);
				}
			}
			else if (iCommand == 140)
			{
				iReply = 141;
				for (int i = 0; i < s_sLabels.Length; i++)
				{
					oOut.Write(i + 1);
					WriteTypes(oOut, s_iTypes[i]);
					oOut.Write(0);
					WriteText(oOut, s_sLabels[i]);
				}
				oOut.Write(-1);
			}
			else
			{
				iReply = 0;
				iError = KErrNotSupported;
			}

			MemoryStream oReply = new MemoryStream();
			BinaryWriter oHead = new BinaryWriter(oReply);
			oHead.Write(iError == 0 ? iReply : 170);
			oHead.Write(iMsgRef);
			if (iError == 0)
				oHead.Write(oBody.ToArray());
			else
				oHead.Write(iError);
			return oReply.ToArray();
		}

		static string[][] ReadContacts(string pi_sFile)
		{
			ArrayList oContacts = new ArrayList();
			string[] sLines = File.ReadAllLines(pi_sFile);
			for (int i = 1; i < sLines.Length; i++)
			{
				if (sLines[i].Trim().Length > 0)
					oContacts.Add(sLines[i].Split(';'));
			}
			return (string[][])oContacts.ToArray(typeof(string[]));
		}

		/// <summary>
		/// Contact id, then per field: entry id, types ended by -1, mapping, storage type 0 (text),
		/// label and text; -1 ends the contact.
		/// </summary>
		void WriteContact(BinaryWriter pi_oOut, int pi_iId, string[] pi_sValues)
		{
			pi_oOut.Write(pi_iId);
			for (int i = 0; i < pi_sValues.Length && i < s_sLabels.Length; i++)
			{
				string sValue = pi_sValues[i].Trim();
				if (sValue.Length == 0 || !m_oWantedTypes.Contains(s_iTypes[i][0]))
					continue;
				pi_oOut.Write(i + 1);
				WriteTypes(pi_oOut, s_iTypes[i]);
				pi_oOut.Write(0);
				pi_oOut.Write(0);
				WriteText(pi_oOut, s_sLabels[i]);
				WriteText(pi_oOut, sValue);
			}
			pi_oOut.Write(-1);
		}

		static void WriteTypes(BinaryWriter pi_oOut, int[] pi_iTypes)
		{
			foreach (int iType in pi_iTypes)
				pi_oOut.Write(iType);
			pi_oOut.Write(-1);
		}

		/// <summary>
		/// uint16 character count, then UTF-16LE.
		/// </summary>
		static void WriteText(BinaryWriter pi_oOut, string pi_sText)
		{
			pi_oOut.Write((ushort)pi_sText.Length);
			pi_oOut.Write(Encoding.Unicode.GetBytes(pi_sText));
		}
	}
}
