/*
 * Reads a phone's contacts over its contacts service into a DataTable. OpenContacts starts the
 * service on a device and sends an open request, and GetContacts then asks for all contacts. Each
 * request is a ConnTools frame of command code, message reference and payload, after which
 * readLength is set and a 4-byte length is read. m_oStream_OnRead takes that length, reads the
 * body and hands it to ServiceRead by command code. Both public methods pump the Windows message
 * loop until a callback sets isDatabaseOpen, m_iLastError or readComplete.
 */
using System;
using System.Collections;
using ValteVanBAL;
using System.Data;

namespace ValteVanor
{
	public class FendetiaContacts: ValteVanorBase
	{
		public delegate void AddContactHandler(object sender, Contact NewContact);
		/// <summary>
		/// Raised once per parsed contact and once with null to mark the end of a read; GetContacts
		/// replaces any handlers with FendetiaContacts_AddContact.
		/// </summary>
		public event AddContactHandler AddContact;

		public event EventHandler DBIsOpen;

		public event EventHandler DoEvents;

		private const string	m_sCONTACTSVC			  = "PhoCoPbk";

		/// <summary>
		/// Command codes sent to and received from the contacts service; replies are dispatched on
		/// them in ServiceRead.
		/// </summary>
		private const int		m_cCmdNone				  = 100;
		private const int		m_cCmdQueryVersion		  = 101;
		private const int		m_cCmdVersionReply		  = 102;
		private const int		m_cCmdOpenDatabase		  = 103;
		private const int		m_cCmdOpenDatabaseReply   = 104;
		private const int		m_cCmdFetchAllContacts	  = 111;
		private const int		m_cCmdFindContacts		  = 112;
		private const int		m_cCmdFetchMoreContacts	  = 113;
		private const int		m_cCmdContactsReply		  = 114;
		private const int		m_cCmdFetchContactsCount  = 115;
		private const int		m_cCmdContactsCountReply  = 116;
		private const int		m_cCmdFetchContactSet	  = 117;
		private const int		m_cCmdFetchAllGroups	  = 121;
		private const int		m_cCmdFetchMoreGroups	  = 122;
		private const int		m_cCmdGroupsReply		  = 123;
		private const int		m_cCmdFetchContactsInGroup= 124;
		private const int		m_cCmdContactsInGroupReply= 125;
		private const int		m_cCmdDeleteContact		  = 131;
		private const int		m_cCmdDeleteGroup		  = 132;
		private const int		m_cCmdDeleteReply		  = 133;
		private const int		m_cCmdFetchTemplateFieldInfo = 140;
		private const int		m_cCmdTemplateFieldInfoReply = 141;
		private const int		m_cCmdFetchOwnCardId	  = 142;
		private const int		m_cCmdOwnCardIdReply	  = 143;
		private const int		m_cCmdSetOwnCardId		  = 144;
		private const int		m_cCmdSetOwnCardIdReply	  = 145;
		private const int		m_cCmdCreateContact		  = 150;
		private const int		m_cCmdCreateContactReply  = 151;
		private const int		m_cCmdCreateGroup		  = 152;
		private const int		m_cCmdCreateGroupReply	  = 153;
		private const int		m_cCmdEditContact		  = 160;
		private const int		m_cCmdEditContactReply	  = 161;
		private const int		m_cCmdEditGroup			  = 162;
		private const int		m_cCmdEditGroupReply	  = 163;
		private const int		m_cCmdEditContactInGroup  = 164;
		private const int		m_cCmdEditContactInGroupReply = 165;
		private const int		m_cCmdError				  = 170;

		/// <summary>
		/// Ends the field-type list sent by OpenDatabase and the entry list of each contact in a
		/// reply.
		/// </summary>
		private const int		m_cLastMessage			  = -1;

		/// <summary>
		/// Storage type of a contact field; ReadContact reads a payload only for text.
		/// </summary>
		private	const int		KStorageTypeText			= 0;
		private	const int		KStorageTypeStore			= 1;
		private	const int		KStorageTypeContactItemId	= 2;
		private const int		KStorageTypeDateTime		= 3;

		private	const int		KFirstNameType				= 0x1000137C;
		private	const int		KLastNameType				= 0x1000137D;

		private	const int		KPhoneNumbers				= 0x1000130E;
		private	const int		KEMail						= 0x1000178E;
		private	const int		KFaxNumbers					= 0x10001791;

		private	const int		KNumberMobile				= 0x10003E71;
		private	const int		KNumberHome					= 0x100039DB;
		private	const int		KNumberWork					= 0x100039DA;
		private	const int		KNumberFax					= 0x100039DE;
		private	const int		KNumberOther				= 0x10003E72;


		/// <summary>
		/// Message reference for the next request; each send uses the current value and then
		/// increments it, so the first request carries 1.
		/// </summary>
		private int				m_iMsgRef					= 1;
		private BALApplicationAsyncStream stream			= null;

		/// <summary>
		/// True while the next read is a 4-byte length header, false while it is a message body;
		/// each request sets it before asking for the header.
		/// </summary>
		private bool			readLength					= false;

		private ArrayList		m_oFieldTemplates			= new ArrayList();
		private int				m_iLastError				= 0;

		/// <summary>
		/// Set when a read of contacts ends, either by a null AddContact or by an exception while
		/// adding rows; GetContacts waits on it.
		/// </summary>
		private bool			readComplete				= false;

		private DataTable		dataTable					= null;

		private bool			isDatabaseOpen				= false;

		private string			m_sNameField				= "Name";
		private string			m_sNumberField				= "Number";
		private string			m_sTypeField				= "Type";

		public				FendetiaContacts()
		{
			// The base constructor runs first and fills the device list; subscribing to its own
			// DBIsOpen here is what lets an open-database reply set isDatabaseOpen.
			DBIsOpen += new EventHandler(FendetiaContacts_DbIsOpen);
		}

		/// <summary>
		/// Opens the contacts database of the named phone ("Manufacturer Model") through its
		/// contacts service and waits for the phone's reply; GetContacts then reads from it.
		/// </summary>
		public OpenContactsResult OpenContacts(string pi_sDeviceName)
		{
			if (FendetiaDevice.Devices().Count == 0)
				return OpenContactsResult.NoDevices;
			// Devices are matched by Name, so a device missing from the list gives
			// DeviceNotConnected.
			FendetiaDevice oDevice = FendetiaDevice.Get(pi_sDeviceName);
			if (oDevice == null)
				return OpenContactsResult.DeviceNotConnected;
			BALApplicationAsyncStream oStream;
			if (oDevice.StartService(m_sCONTACTSVC, out oStream) != FendetiaDevice.KErrNone)
				return OpenContactsResult.NoService;

			// The stream is kept for GetContacts and for the follow-up requests sent from the read
			// callback.
			stream = oStream;
			stream.OnRead += new ISCBALSequentialStreamSink_OnReadEventHandler(m_oStream_OnRead);
			stream.OnWrite += new ISCBALSequentialStreamSink_OnWriteEventHandler(m_oStream_OnWrite);
			isDatabaseOpen = false;
			m_iLastError = 0;
			OpenDatabase(stream, ref m_iMsgRef);

			// The reply comes through the read callback: DBIsOpen on success, an error code
			// otherwise.
			while (!isDatabaseOpen && m_iLastError == 0)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			// On failure the stream is dropped, so a later GetContacts returns null.
			if (!isDatabaseOpen)
				stream = null;
			return isDatabaseOpen ? OpenContactsResult.DBOpened : OpenContactsResult.NoService;
		}

		public string GetContacts(ref System.Data.DataTable tableDestination)
		{
			if (stream == null)
				return null;

			// Assignment rather than += replaces any earlier handler, and it must be in place
			// before a contacts reply arrives, because ServiceRead raises AddContact there without
			// a null check.
			AddContact = new AddContactHandler(FendetiaContacts_AddContact);

			dataTable = tableDestination;
			// Cleared before sending so a value left from an earlier read cannot end the wait
			// below.
			readComplete = false;
			ReadAllContacts(stream, ref m_iMsgRef);

			while (!readComplete)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}

			// The table must belong to a DataSet, since the result is that DataSet's XML.
			return dataTable.DataSet.GetXml();
		}

		private void OpenDatabase(BALApplicationAsyncStream pi_oStream, ref int messageReference)
		{
			ArrayList oBuffer = new ArrayList();
			// Body: command code and reference, then the field types to open with, ended by -1.
			ConnTools.WriteInt32(m_cCmdOpenDatabase, ref oBuffer);
			ConnTools.WriteInt32(messageReference++, ref oBuffer);

			ConnTools.WriteInt32(KLastNameType, ref oBuffer);
			ConnTools.WriteInt32(KFirstNameType, ref oBuffer);
			ConnTools.WriteInt32(KPhoneNumbers, ref oBuffer);
			ConnTools.WriteInt32(KEMail, ref oBuffer);
			ConnTools.WriteInt32(KFaxNumbers, ref oBuffer);
			ConnTools.WriteInt32(m_cLastMessage, ref oBuffer);

			pi_oStream.Write(ConnTools.ToByteArr(ref oBuffer));

			// The reply is read in two steps; readLength tells the read callback that these 4
			// bytes are the body length.
			readLength = true;
			pi_oStream.Read(4);
		}

		/// <summary>
		/// Read all contacts on the phone.
		/// pi_oStream - the stream to read on
		/// pi_iMsgRef - the message reference which is a unique number the helps us distinguish between
		///				different messages
		/// </summary>
		/// <param name="pi_oStream"></param>
		/// <param name="pi_iMsgRef"></param>
		private void ReadAllContacts(BALApplicationAsyncStream pi_oStream, ref int pi_iMsgRef)
		{
			ArrayList oBuffer = new ArrayList();
			ConnTools.WriteInt32(m_cCmdFetchAllContacts, ref oBuffer);
			ConnTools.WriteInt32(pi_iMsgRef++, ref oBuffer);
			// Asks for text storage only; WriteInt8 writes the single byte 0.
			ConnTools.WriteInt8(KStorageTypeText, ref oBuffer);

			pi_oStream.Write(ConnTools.ToByteArr(ref oBuffer));

			readLength = true;
			pi_oStream.Read(4);
		}		


		/// <summary>
		/// Read MORE contacts on the phone.
		/// pi_oStream - the stream to read on
		/// pi_iMsgRef - the message reference which is a unique number the helps us distinguish between
		///				different messages
		/// </summary>
		/// <param name="pi_oStream"></param>
		/// <param name="pi_iMsgRef"></param>
		private void ReadMoreContacts(BALApplicationAsyncStream pi_oStream, ref int pi_iMsgRef)
		{
			ArrayList oBuffer = new ArrayList();
			// Same body as ReadAllContacts with the follow-up command; sent after each non-empty
			// batch until one comes back empty.
			ConnTools.WriteInt32(m_cCmdFetchMoreContacts, ref oBuffer);
			ConnTools.WriteInt32(pi_iMsgRef++, ref oBuffer);
			ConnTools.WriteInt8(KStorageTypeText, ref oBuffer);

			pi_oStream.Write(ConnTools.ToByteArr(ref oBuffer));

			readLength = true;
			pi_oStream.Read(4);
		}		

		/// <summary>
		/// Reads all the fiends (names, numbers etc)
		/// pi_oStream - the stream to read on
		/// pi_iMsgRef - the message reference which is a unique number the helps us distinguish between
		///				different messages
		/// </summary>
		/// <param name="pi_oStream"></param>
		/// <param name="pi_iMsgRef"></param>
		public void ReadFieldTemplates(BALApplicationAsyncStream pi_oStream,
			ref int pi_iMsgRef)
		{
			ArrayList oBuffer = new ArrayList();
			ConnTools.WriteInt32(m_cCmdFetchTemplateFieldInfo, ref oBuffer);
			ConnTools.WriteInt32(pi_iMsgRef++, ref oBuffer);

			pi_oStream.Write(ConnTools.ToByteArr(ref oBuffer));

			readLength = true;
			pi_oStream.Read(4);
		}

		private void ServiceRead(int pi_iCode, int pi_iMsgRef, ref byte [] pio_bBuffer, ref int pio_iReadPos)
		{
			// pio_iReadPos arrives already past the command code and message reference.
			switch (pi_iCode)
			{
				case m_cCmdVersionReply:
					break;
				case m_cCmdOpenDatabaseReply:
					// Raising DBIsOpen sets isDatabaseOpen through the handler added in the
					// constructor, which ends the wait in OpenContacts.
					if (DBIsOpen != null)
						DBIsOpen(this, new EventArgs());
					break;
				case m_cCmdContactsReply:
					bool anyContactsFound = true;
					int contactIndex = 0;

					// Contacts are read until ReadContact meets a negative id; each one found goes
					// to AddContact, which adds its rows.
					while(anyContactsFound)
					{
						Contact oContact = new Contact();
						anyContactsFound = ReadContact(ref pio_bBuffer, ref pio_iReadPos, ref m_oFieldTemplates, ref oContact);
						if (anyContactsFound)
						{
							AddContact(this, oContact);
							++contactIndex;
						}
					}
					// An empty batch means no more contacts: AddContact(null) sets readComplete
					// and no further request is sent.
					if (contactIndex < 1)
					{
						AddContact(this, null);
						return;
					}

					// Otherwise the next batch is requested, so a read spread over k batches ends
					// after k+1 replies, the last one empty.
					ReadMoreContacts(stream, ref m_iMsgRef);
							
					break;
				case m_cCmdTemplateFieldInfoReply:
					ReadFieldTemplates(ref pio_bBuffer, ref pio_iReadPos, ref m_oFieldTemplates);
					break;
				case m_cCmdError:
					// The first int of an error body is the error code; a non-zero code ends the
					// wait in OpenContacts.
					m_iLastError = ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iReadPos);
					// An error ends a pending read; OpenContacts sees it in m_iLastError.
					if (AddContact != null)
						AddContact(this, null);
					break;
				default:
					// Other replies are skipped one whole 4-byte word at a time while at least
					// four bytes remain.
					while((pio_iReadPos + 4) <= pio_bBuffer.Length)
						ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iReadPos);
					break;
			}
		}
				

		/// <summary>
		/// Reads one single contact
		/// </summary>
		/// <param name="pio_oBuff"></param>
		/// <param name="pio_iBuffOffs"></param>
		/// <param name="pio_oTemplateFields"></param>
		/// <param name="pio_oContact"></param>
		private bool ReadContact(ref byte [] pio_oBuff, ref int pio_iBuffOffs,
			ref ArrayList pio_oTemplateFields, ref Contact pio_oContact)
		{
			// Layout per contact: an id, then entries, each made of an id, type ids ended by a
			// negative value, a mapping and a storage type, with the entry list ended by -1. A
			// negative contact id marks the end of the batch and gives false.
			int iContactId = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs);
			if (iContactId < 0)
				return false;

			pio_oContact = new Contact(iContactId);

			for (int iEntryID = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs);
				iEntryID != m_cLastMessage; iEntryID = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs))
			{
				ContactField cf = new ContactField(iEntryID);

				for (int iType = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs);
					iType >= 0; iType = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs))
				{
					cf.Type.Add(iType);
				}

				cf.Mapping		= ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs);

				int iStorageType = ConnTools.ReadInt32(ref pio_oBuff, ref pio_iBuffOffs);

				bool gotField = false;
				switch (iStorageType)
				{
					case KStorageTypeText:
						// Load text, a union of 16-bit Unicode fields where first data
						// contains the label and the second contains the value
						System.Text.StringBuilder sb;

						ConnTools.ReadUNCData(ref pio_oBuff, ref pio_iBuffOffs, out sb);
						cf.Label = sb.ToString();
					
						ConnTools.ReadUNCData(ref pio_oBuff,ref pio_iBuffOffs, out sb );
						cf.Text = sb.ToString();
						gotField = true;
						break;
					default:
						break;
				}

				// only add text fields
				if (gotField)
					pio_oContact.Fields.Add(cf);
			}

			for (int fieldIndex = 0; fieldIndex < pio_oContact.Fields.Count; ++fieldIndex)
			{
				ContactField cf = (ContactField) pio_oContact.Fields[fieldIndex];
				if (cf.Label.Length < 1)
				{
					pio_oContact.Fields[fieldIndex] = cf;
				}
			}	

			return true;
		}

		public void ReadFieldTemplates(ref Byte [] pio_bBuffer,  ref int pio_iBuffOffs,
			ref ArrayList pio_oFields)
		{
			int iFieldId = 0;
			// Template records repeat until a negative id: id, type ids ended by a negative value,
			// mapping, then a label string; unlike contact entries they carry no storage type or
			// text.
			while ((iFieldId = ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iBuffOffs))
				>= 0)
			{
				ContactField cf = new ContactField(iFieldId);

				for (int iType = ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iBuffOffs);
					iType >= 0; iType = ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iBuffOffs))
				{
					cf.Type.Add(iType);
				}

				cf.Mapping = ConnTools.ReadInt32(ref pio_bBuffer, ref pio_iBuffOffs);

				System.Text.StringBuilder sb;
				ConnTools.ReadUNCData(ref pio_bBuffer, ref pio_iBuffOffs, out sb);
				cf.Label = sb.ToString();

				pio_oFields.Add(cf);
			}
		}

		/// <summary>
		/// Helper function that finds a given contact entry type of a contact.
		/// </summary>
		/// <param name="pi_iEntryType"></param>
		/// <param name="pi_iEntryType2"></param>
		/// <param name="pi_oContact"></param>
		/// <returns></returns>
		private string FindContactEntry(int pi_iEntryType, int pi_iEntryType2, Contact pi_oContact)
		{
			// Returns the trimmed Text of the first matching field, or null. With a second type,
			// the field's first two type ids must equal both; with 0, only the first is compared,
			// and a field with no types throws. E.g. (KPhoneNumbers, KNumberMobile) matches a
			// field whose types start with those two.
			foreach (ContactField ce in pi_oContact.Fields)
			{
				if (pi_iEntryType2 != 0)
				{
					if (ce.Type.Count > 1 && (int) ce.Type[0] == pi_iEntryType &&
						(int) ce.Type[1] == pi_iEntryType2)
						return ce.Text.Trim();
				}
				else
				{
					if ((int) ce.Type[0] == pi_iEntryType)
						return ce.Text.Trim();
				}
			}

			return null;
		}



		/// <summary>
		/// Callback when data has been read from the phone
		/// </summary>
		/// <param name="pi_oBuffer"></param>
		/// <param name="pi_iError"></param>
		private void m_oStream_OnRead(
								object pi_oBuffer,
								int pi_iError)
		{
			byte[] oReadBuffer = (byte[])pi_oBuffer;

			// readLength decides how the bytes are taken: as the length header of the next body,
			// or as the body itself; buffers shorter than 4 bytes are ignored.
			if (readLength && oReadBuffer.Length >= 4)
			{
				int iIndex = 0;
				int iLengthRead = ConnTools.ReadInt32(ref oReadBuffer, ref iIndex);
				// Only a positive length starts the body read and clears readLength.
				if (iLengthRead > 0)
				{
					readLength = false;
					stream.Read(iLengthRead);
				}
			}
			else if (!readLength && oReadBuffer.Length >= 4)
			{
				int iIndex = 0;
				// Each body starts with the command code and message reference, so ServiceRead
				// continues from iIndex = 8.
				int iRequest  = ConnTools.ReadInt32(ref oReadBuffer, ref iIndex);
				int iMessageRef = ConnTools.ReadInt32(ref oReadBuffer, ref iIndex);
				ServiceRead(iRequest, iMessageRef, ref oReadBuffer, ref iIndex);
			}
		}

		/// <summary>
		/// Callback when data has been writted to the phone
		/// </summary>
		/// <param name="pi_lError"></param>
		private void m_oStream_OnWrite(int pi_lError)
		{
		}

		private void FendetiaContacts_AddContact(object sender, Contact NewContact)
		{
			// A null contact is the end-of-read signal from ServiceRead.
			if (NewContact == null)
			{
				readComplete = true;
				return;
			}

			string name = null;
			string number = null;
			DataRow dr = null;

			try
			{
				// A missing name part comes back null and concatenates as empty, so a contact with
				// only a first name gives that name plus a space, trimmed away; a contact with
				// neither part is skipped.
				name = FindContactEntry(KFirstNameType, 0, NewContact) + " " + FindContactEntry(KLastNameType, 0, NewContact);
				name = name.Trim();
				if (name != "")
				{
					// Mobile
					if ((number = FindContactEntry(KPhoneNumbers, KNumberMobile, NewContact)) != null)
					{
						// One row is added per number type found, tagged in the Type column: /M
						// mobile, /H home, /W work, /F fax, /O other, /@ email.
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/M";
						dataTable.Rows.Add(dr);
					}

					// Home
					if ((number = FindContactEntry(KPhoneNumbers, KNumberHome, NewContact)) != null)
					{
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/H";
						dataTable.Rows.Add(dr);
					}

					// Work
					if ((number = FindContactEntry(KPhoneNumbers, KNumberWork, NewContact)) != null)
					{
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/W";
						dataTable.Rows.Add(dr);
					}

					// Fax
					if ((number = FindContactEntry(KFaxNumbers, KNumberFax, NewContact)) != null)
					{
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/F";
						dataTable.Rows.Add(dr);
					}

					// Other
					if ((number = FindContactEntry(KPhoneNumbers, KNumberOther, NewContact)) != null)
					{
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/O";
						dataTable.Rows.Add(dr);
					}

					// Email
					if ((number = FindContactEntry(KEMail, 0, NewContact)) != null)
					{
						dr = dataTable.NewRow();
						dr[m_sNameField] = name;
						dr[m_sNumberField] = number;
						dr[m_sTypeField] = "/@";
						dataTable.Rows.Add(dr);
					}
				}
			}
			catch (Exception)
			{
				// Any exception while adding rows, e.g. a missing column or a field with no types,
				// ends the read here as well.
				readComplete = true;
			}
		}

		private void FendetiaContacts_DbIsOpen(object sender, EventArgs e)
		{
			isDatabaseOpen = true;
		}

	}
}
