/*
 * Connects over TCP to a server that speaks an XML message protocol and acts as its client. Each
 * public command method rebuilds the shared XmlOut document as an XML declaration plus a
 * PhoneControl.NET root holding one command element, then SendXML flattens it to one line and
 * sends it UTF-8 encoded with a trailing CR byte. Init must run first: it opens the socket and
 * starts ReceiverThread, which splits incoming bytes at CR, works out each message's text encoding
 * and passes the text to ParseXML. ParseXML looks for every known element and raises the matching
 * event with parsed arguments. Deinit stops the receiver and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Xml;
using System.Threading;

namespace PhoneControl
{
	public class PhoCoInterface
	{
		#region Private Declarations
		/// <summary>
		/// Used only to size the receive buffer in ReceiverThread.
		/// </summary>
		private const int CHARSIZE = 64;
		/// <summary>
		/// Message terminator in both directions: SendXML appends "\r" and ReceiverThread splits at
		/// this byte.
		/// </summary>
		private const byte CR = 13;
		/// <summary>
		/// Single outgoing document shared by every command method; each call resets it through
		/// InitDOM, so commands issued from several threads at once would share and overwrite it.
		/// </summary>
		private XmlDocument XmlOut = null;
		private Socket client = null;
		/// <summary>
		/// Set by Init and aborted by Deinit; it runs ReceiverThread.
		/// </summary>
		private Thread clientThread = null;
		#endregion

		#region Event Handler Declarations
		/// <summary>
		/// Handlers run inside ParseXML; an exception thrown by a handler is caught there and ends
		/// the handling of that message, so later branches in ParseXML raise nothing for it.
		/// </summary>
		public delegate void PhonebookEntryHandler(object sender, PhonebookEntryArgs e);
		public delegate void PhonebooksHandler(object sender, Phonebook[] Phonebooks);
		public delegate void BatteryStatusHandler(object sender, BatteryStatusArgs e);
		public delegate void SignalQualityHandler(object sender, SignalQualityArgs e);
		public delegate void InCallHandler(object sender, BoolArgs e);
		public delegate void IncomingCallHandler(object sender, IncomingCallArgs e);
		public delegate void IncomingSMSHandler(object sender, IncomingSMSArgs e);
		public delegate void RemoteKeyHandler(object sender, RemoteKeyArgs e);
		public delegate void SMSSentHandler(object sender, BoolArgs e);
		public delegate void InitDoneHandler(object sender, InitDoneArgs e);
		public delegate void ErrorHandler(object sender, SocketException e);
		public delegate void ATResponseHandler(object sender, string ATResponse);
		public delegate void AllSMSHandler(object sender, SMS[] AllSMS);
		public delegate void BTDevicesHandler(object sender, BTDevice[] BTDevices);
		public delegate void BTServicesHandler(object sender, string BTDevice, BTService[] BTServices);
		public delegate void BTServiceStateChangeHandler(object sender, BTServiceType ServiceType, string BTDeviceName, bool Connected);
		public delegate void OperatorHandler(object sender, string Operator);
		public delegate void ProfilesHandler(object sender, Profile[] Profiles);
		#endregion

		#region Event Handler Definitions
		public event          PhonebookEntryHandler PhonebookEntry;
		public event          PhonebooksHandler     Phonebooks;
		public event          BatteryStatusHandler  BatteryStatus;
		public event          SignalQualityHandler  SignalQuality;
		public event          InCallHandler         InCall;
		public event          EventHandler          ConnectionLost;
		public event          EventHandler          ConnectionRecovered;
		public event          IncomingCallHandler   IncomingCall;
		public event          IncomingSMSHandler    IncomingSMS;
		public event          InitDoneHandler       InitDone;
		public event          SMSSentHandler        SMSSent;
		public event          RemoteKeyHandler      RemoteKey;
		public event          EventHandler          Connected;
		public event          EventHandler          Disconnected;
		public event          ErrorHandler          Error;
		public event          ATResponseHandler     ATResponse;
		public event          AllSMSHandler         AllSMS;
		public event          BTDevicesHandler      BTDevices;
		public event          BTServicesHandler     BTServices;
		public event          BTServiceStateChangeHandler BTServiceStateChange;
		public event          OperatorHandler	    Operator;
		public event          ProfilesHandler       Profiles;
		#endregion

		#region Constructor
		public PhoCoInterface()
		{
			XmlOut = new XmlDocument();
		}
		#endregion

		#region Networking Methods
		/// <summary>
		/// IPAddress.Parse takes only a numeric address string, so a host name throws
		/// FormatException. Connect blocks and its SocketException reaches the caller. The receiver
		/// starts only after the connection exists, because it reads from client straight away.
		/// </summary>
		public void Init(int portNumber, string hostAddress)
		{
			client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			IPEndPoint server = new IPEndPoint(IPAddress.Parse(hostAddress), portNumber); 

			client.Connect(server);
			clientThread = new Thread(new ThreadStart(ReceiverThread));
			clientThread.Start();
		}

		/// <summary>
		/// The receiver is stopped before the socket is closed, and both fields are cleared.
		/// Calling this without a prior Init throws NullReferenceException on clientThread.
		/// </summary>
		public void Deinit()
		{
			clientThread.Abort();
			clientThread = null;
			client.Shutdown(SocketShutdown.Both);
			client.Close();
			client = null;
		}
		#endregion

		#region Phoneinterface Methods
		public void GetPhonebooks()
		{
			InitDOM();
			// ChildNodes[1] is the PhoneControl.NET root, because MakeRoot puts the XML
			// declaration at index 0. Every command method appends to this node.
			AddNode("GetPhoneBooks", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void GetPhonebook()
		{
			GetPhonebook(null);
		}

		/// <summary>
		/// With a null name the element carries no id attribute, which is how the parameterless
		/// overload asks without naming a phonebook.
		/// </summary>
		public void GetPhonebook(string phonebookName)
		{
			InitDOM();
			XmlNode GetPhonebook;
			GetPhonebook = AddNode("GetPhoneBook", null, XmlOut.ChildNodes[1], XmlOut);
			if(phonebookName != null)
			{
				AddAttribute("id", phonebookName, GetPhonebook, XmlOut);
			}
			SendXML();
		}

		public void Hide()
		{
			InitDOM();
			AddNode("Hide", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		/// <summary>
		/// The three attributes are added only for a non-zero handle; bool.ToString writes "True"
		/// or "False".
		/// </summary>
		public void Show(int handle, bool copyBackground, bool resize)
		{
			InitDOM();
			XmlNode Show;
			Show = AddNode("Show", null, XmlOut.ChildNodes[1], XmlOut);
			if(handle != 0)
			{
				AddAttribute("handle", handle.ToString(), Show, XmlOut);
				AddAttribute("copyBackground", copyBackground.ToString(), Show, XmlOut);
				AddAttribute("resize", resize.ToString(), Show, XmlOut);
			}
			SendXML();
		}

		public void Quit()
		{
			InitDOM();
			AddNode("Quit", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void Accept()
		{
			InitDOM();
			AddNode("Accept", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		/// <summary>
		/// A null or empty number returns without sending anything.
		/// </summary>
		public void Dial(string phoneNumber)
		{
			if(phoneNumber == null || phoneNumber == "") return;
			InitDOM();
			XmlNode Dial;
			Dial = AddNode("Dial", null, XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("number", phoneNumber, Dial, XmlOut);
			SendXML();
		}

		public void Hangup()
		{
			InitDOM();
			AddNode("Hangup", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void RefreshPhonebook()
		{
			RefreshPhonebook(null);
		}

		/// <summary>
		/// As in GetPhonebook, a null name leaves out the id attribute.
		/// </summary>
		public void RefreshPhonebook(string phonebookName)
		{
			InitDOM();
			XmlNode RefreshPhonebook;
			RefreshPhonebook = AddNode("RefreshPhoneBook", null, XmlOut.ChildNodes[1], XmlOut);
			if(phonebookName != null)
			{
				AddAttribute("id", phonebookName, RefreshPhonebook, XmlOut);
			}
			SendXML();
		}

		/// <summary>
		/// The key string is sent as the element's text.
		/// </summary>
		public void SendKey(string keys)
		{
			InitDOM();
			XmlNode SendKey;
			SendKey = AddNode("SendKey", keys, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		/// <summary>
		/// A null or empty number returns without sending. The message is element text, and SendXML
		/// removes CR and LF from the whole document, so line breaks in the message are not sent.
		/// </summary>
		public void SendSMS(string phoneNumber, string message)
		{
			if(phoneNumber == null || phoneNumber == "") return;
			InitDOM();
			XmlNode SendSMS;
			SendSMS = AddNode("SendSMS", message, XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("number", phoneNumber, SendSMS, XmlOut);
			SendXML();
		}

		public void SendATCommand(string atCommand)
		{
			InitDOM();
			AddNode("SendATCommand", atCommand, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void ForceDisconnect()
		{
			InitDOM();
			AddNode("ForceDisconnect", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void RefreshSMS()
		{
			InitDOM();
			AddNode("RefreshSMS", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		/// <summary>
		/// The state travels as the text "True" or "False".
		/// </summary>
		public void LockRemoteKeys(bool state)
		{
			InitDOM();
			AddNode("LockRemoteKeys", state.ToString(), XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void ReInit()
		{
			InitDOM();
			AddNode("ReInit", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void GetAllSMS()
		{
			InitDOM();
			AddNode("GetAllSMS", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void GetConfig()
		{
			InitDOM();
			AddNode("GetConfig", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void GetBTDevices()
		{
			InitDOM();
			AddNode("GetBTDevices", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		public void InquireBTDevices()
		{
			InitDOM();
			AddNode("InquireBTDevices", "", XmlOut.ChildNodes[1], XmlOut);
			SendXML();		
		}

		public void GetBTServices(string bluetoothDevice)
		{
			InitDOM();
			XmlNode GetBTServices;
			GetBTServices = AddNode("GetBTServices", "", XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("device", bluetoothDevice, GetBTServices, XmlOut);
			SendXML();
		}

		/// <summary>
		/// The state becomes the element text ("True" or "False") and the device name the "device"
		/// attribute; the SPP and DUN variants below build the same shape.
		/// </summary>
		public void BTConnectHSP(string bluetoothDevice, bool state)
		{
			InitDOM();
			XmlNode BTConnectHSP;
			BTConnectHSP = AddNode("BTConnectHSP", state.ToString(), XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("device", bluetoothDevice, BTConnectHSP, XmlOut);
			SendXML();	
		}

		public void BTConnectSPP(string bluetoothDevice, bool state)
		{
			InitDOM();
			XmlNode BTConnectSPP;
			BTConnectSPP = AddNode("BTConnectSPP", state.ToString(), XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("device", bluetoothDevice, BTConnectSPP, XmlOut);
			SendXML();
		}
		
		public void BTConnectDUN(string bluetoothDevice, bool state)
		{
			InitDOM();
			XmlNode BTConnectDUN;
			BTConnectDUN = AddNode("BTConnectDUN", state.ToString(), XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("device", bluetoothDevice, BTConnectDUN, XmlOut);
			SendXML();
		}

		public void ReadText(string text)
		{
			InitDOM();
			AddNode("ReadText", text, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}


		public void SwitchKeyMap(string keyMap)
		{
			InitDOM();
			AddNode("SwitchKeyMap", keyMap, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}
	
		/// <summary>
		/// The data goes out as element text and the application name as an attribute.
		/// </summary>
		public void Authenticate(string application, string data)
		{
			InitDOM();
			XmlNode Authenticate;
			Authenticate = AddNode("Authenticate", data, XmlOut.ChildNodes[1], XmlOut);
			AddAttribute("application", application, Authenticate, XmlOut);
			SendXML();
		}

		public void GetProfiles()
		{
			InitDOM();
			AddNode("GetProfiles", null, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}

		/// <summary>
		/// Sent under the element name "SwitchProfile".
		/// </summary>
		public void SetProfile(string profile)
		{
			InitDOM();
			AddNode("SwitchProfile", profile, XmlOut.ChildNodes[1], XmlOut);
			SendXML();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Called at the start of every command so that each send carries exactly one command
		/// element.
		/// </summary>
		private void InitDOM()
		{
			this.MakeRoot(XmlOut);
		}

		/// <summary>
		/// InnerXml includes the declaration, e.g. &lt;?xml version="1.0" encoding="UTF-8"
		/// standalone="yes"?&gt;&lt;PhoneControl.NET&gt;&lt;Dial number="123"
		/// /&gt;&lt;/PhoneControl.NET&gt;. CR and LF are removed so that the only CR is the
		/// terminator appended below.
		/// </summary>
		private void SendXML()
		{
			String xmlOutString = null;

			xmlOutString = XmlOut.InnerXml.Replace("\r","");
			xmlOutString = xmlOutString.Replace("\n","");

			// Any exception is swallowed, including the NullReferenceException when Init has not
			// run, so a command that could not be sent gives the caller no sign.
			try
			{
				Byte[] byteDateLine = Encoding.UTF8.GetBytes(xmlOutString + "\r");
				client.Send(byteDateLine);
			}
			catch(Exception)
			{ 
			}
		}

		/// <summary>
		/// LoadXml replaces the whole document, which drops the previous command. The declaration
		/// is then inserted before the root, giving the index layout the command methods rely on.
		/// </summary>
		private void MakeRoot(XmlDocument xml)
		{
			xml.LoadXml("<PhoneControl.NET/>");
			XmlDeclaration xmldecl;
			xmldecl = xml.CreateXmlDeclaration("1.0", "UTF-8", "yes");
			xml.InsertBefore(xmldecl, xml.FirstChild);
		}

		/// <summary>
		/// Runs on its own thread, so every event is raised on this thread and not on the caller's.
		/// Messages are framed by a single CR byte (13). Every complete message in rcvBytes is
		/// parsed before the next Receive; the bytes after the last CR stay for the next pass.
		/// A closed or failed connection raises Error once and ends the receiver.
		/// </summary>
		private void ReceiverThread()
		{
			// maxBytes counts the bytes currently held at the start of rcvBytes; pos is the index
			// of the first CR in them, or -1 if there is none.
			int maxBytes = 0,rcv,pos=0;
			// 2048 * 64 = 131072 bytes, which is the most one unterminated message can occupy
			// before Receive is handed a zero-length window, which ends the receiver as below.
			byte[] rcvBytes = new Byte[2048*CHARSIZE];
			String xml = null;
			// Set when a message is detected as UTF-16; it decides the charset fix-up and how many
			// bytes follow the CR.
			bool utf16 = false;
			while(true)
			{
				try
				{
					utf16 = false;
					// Reads in behind any bytes kept from the previous pass, so a message split
					// across reads is joined in place.
					rcv = client.Receive(rcvBytes , maxBytes , rcvBytes.Length-maxBytes , SocketFlags.None);
					// Zero bytes: the server has closed the connection.
					if (rcv == 0)
						throw new SocketException((int)SocketError.ConnectionReset);
					// The scan covers the kept bytes and the new ones. The kept bytes held no CR
					// when the last pass ended, so the first CR found marks the end of the
					// earliest complete message.
					pos = -1;
					for (int i = 0; i < maxBytes + rcv; i++)
					{
						if (rcvBytes[i] == CR) 
						{
							pos = i;
							break;
						}
					}

					maxBytes += rcv;
					// Handles one complete message per iteration, starting at index 0, until no CR
					// is left.
					while(maxBytes > 0 && pos > -1)
					{
						string charset = "utf-8";
						// Decodes as UTF-8 first to check for an XML declaration and read its
						// encoding.
						string line = Encoding.UTF8.GetString(rcvBytes, 0, pos);
						if (line.StartsWith("<?"))
						{
							// Example: for <?xml version="1.0" encoding="UTF-8"?>, start + 10 is
							// the first character after encoding=", and the substring runs to the
							// next quote, giving "UTF-8".
							int start = line.IndexOf("encoding=\"");
							if (start > -1)
							{
								charset = line.Substring(start + 10, line.IndexOf("\"", start + 10) - (start + 10));
								charset = charset.Trim();
								// A bare value such as "8859-1" becomes "iso-8859-1" so that
								// Encoding.GetEncoding can resolve it.
								if (charset.StartsWith("8859"))
									charset = "iso-" + charset;
							}
						} 
						else 
						{
							// If the bytes are not a declaration as UTF-8, they are tried as
							// little-endian UTF-16, where "<?" would otherwise show up with zero
							// bytes between the characters.
							line = Encoding.Unicode.GetString(rcvBytes, 0, pos);
							if (line.StartsWith("<?")) 
							{
								charset = "utf-16";
								utf16 = true;
							}
						}

						// Encoding.GetEncoding throws ArgumentException on an unknown name; that
						// exception is not a SocketException, so it is not caught here.
						xml = Encoding.GetEncoding(charset).GetString(rcvBytes, 0, pos);
						// Also rewrites the same bare 8859-1 name inside the declaration text, so
						// the later LoadXml accepts it.
						if (!utf16)
							xml = xml.Replace("=\"8859-1", "=\"iso-8859-1");

						// A direct delegate call, so parsing and every event still run
						// synchronously on this thread.
						DelegateParseXML parser = new DelegateParseXML(this.ParseXML);
						parser(xml);

						// loc skips the message and its CR; in UTF-16 the CR code unit is two
						// bytes (13 then 0), so one more byte is skipped. Example: a 10-byte UTF-8
						// message with its CR at index 10 and maxBytes 25 gives loc 11, so 14
						// bytes move to the front and maxBytes becomes 14.
						if(maxBytes > pos+1)
						{
							int loc = pos+1 + (utf16 ? 1 :0);
							Array.Copy(rcvBytes, loc, rcvBytes, 0, maxBytes-loc);
							maxBytes -= loc;
						}
						else
						{
							// The CR was the last byte held, so nothing is kept.
							maxBytes = 0;
						}
						// The rest may already hold further complete messages.
						pos = Array.IndexOf(rcvBytes, CR, 0, maxBytes);
						utf16 = false;
					}
				}
				catch (SocketException se)
				{
					// Raised once, with the SocketException that ended the read.
					if(Error != null) 
					{
						Error(this, se);
					}
					// The connection is lost; Deinit still closes the socket.
					break;
				}

				// A short pause between reads.
				Thread.Sleep(10);
			}
		}

		private delegate void DelegateParseXML(string xml);

		/// <summary>
		/// Each section below checks independently for its element anywhere in the message, so one
		/// message can raise several events, in the order of the sections. A missing required
		/// attribute or a failed conversion throws, and the catch at the end swallows it, so the
		/// sections after it raise nothing for that message.
		/// </summary>
		private void ParseXML(string xml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external resources named in the message.
			xmlDoc.XmlResolver = null;
			XmlNode ItemNode = null;
			try
			{
				xmlDoc.LoadXml(xml);

				// signalquality
				ItemNode = xmlDoc.SelectSingleNode("descendant::SignalQuality");		
				if(ItemNode != null)
				{
					// Both attributes are required: GetNamedItem returns null for a missing one,
					// and .Value on it throws before the null checks below.
					string _bars = ItemNode.Attributes.GetNamedItem("bars").Value.ToString();
					string _value = ItemNode.Attributes.GetNamedItem("value").Value.ToString();
					int signalValue = ((_value != null) ? Convert.ToInt32(_value) : 0);
					int bars = ((_bars != null) ? Convert.ToInt32(_bars) : 0);
					if(SignalQuality != null) 
					{
						SignalQuality(this, new SignalQualityArgs(signalValue, bars));
					}
				}

				// batterystatus
				ItemNode = xmlDoc.SelectSingleNode("descendant::BatteryStatus");		
				if(ItemNode != null)
				{
					string _value = ItemNode.Attributes.GetNamedItem("value").Value.ToString();
					// "charging" is optional, and only the exact value "1" counts as charging.
					string _charging = ItemNode.Attributes.GetNamedItem("charging") != null ? ItemNode.Attributes.GetNamedItem("charging").Value.ToString() : null;
					int batteryValue = ((_value != null) ? Convert.ToInt32(_value) : 0);
					bool charging = ((_charging == "1") ? true : false);
					if(BatteryStatus != null) 
					{
						BatteryStatus(this, new BatteryStatusArgs(batteryValue, charging));
					}
				}

				// InCall
				ItemNode = xmlDoc.SelectSingleNode("descendant::InCall");		
				if(ItemNode != null)
				{
					if(InCall != null) 
					{
						// Compared case-insensitively; any text other than "true" reports false.
						if(ItemNode.InnerText.ToLower() == "true") InCall(this, new BoolArgs(true));
						else InCall(this, new BoolArgs(false));
					}
				}

				// SMSSent
				ItemNode = xmlDoc.SelectSingleNode("descendant::SMSSent");		
				if(ItemNode != null)
				{
					if(SMSSent != null) 
					{
						if(ItemNode.InnerText.ToLower() == "true") SMSSent(this, new BoolArgs(true));
						else SMSSent(this, new BoolArgs(false));
					}
				}

				// Connection-Lost
				ItemNode = xmlDoc.SelectSingleNode("descendant::ConnectionLost");		
				if(ItemNode != null)
				{
					if(ConnectionLost != null) 
					{
						ConnectionLost(this, new EventArgs());
					}

				}

				// Connection-Recovered
				ItemNode = xmlDoc.SelectSingleNode("descendant::ConnectionRecovered");		
				if(ItemNode != null)
				{
					if(ConnectionRecovered != null) 
					{
						ConnectionRecovered(this, new EventArgs());
					}
				}

				// Connected
				ItemNode = xmlDoc.SelectSingleNode("descendant::Connected");		
				if(ItemNode != null)
				{
					if(Connected != null) 
					{
						Connected(this, new EventArgs());
					}
				}

				// Disconnected
				ItemNode = xmlDoc.SelectSingleNode("descendant::Disconnected");		
				if(ItemNode != null)
				{
					if(Disconnected != null) 
					{
						Disconnected(this, new EventArgs());
					}
				}

				// InitDone
				ItemNode = xmlDoc.SelectSingleNode("descendant::InitDone");		
				if(ItemNode != null)
				{
					// "stage" is required and "timedOut" is optional; Convert.ToBoolean accepts
					// "true" or "false" in any case and throws on anything else.
					string _stage = ItemNode.Attributes.GetNamedItem("stage").Value.ToString();
					string _timedOut = ItemNode.Attributes.GetNamedItem("timedOut") != null ? ItemNode.Attributes.GetNamedItem("timedOut").Value.ToString() : null;
					int stage = _stage != null ? Convert.ToInt32(_stage) : 0;
					bool timedOut = _timedOut != null ? Convert.ToBoolean(_timedOut) : false;
					if(InitDone != null) 
					{
						InitDone(this, new InitDoneArgs(stage, timedOut));
					}
				}

				// IncomingCall
				ItemNode = xmlDoc.SelectSingleNode("descendant::IncomingCall");		
				if(ItemNode != null)
				{
					// All three attributes are required, "photo" included.
					string _name = ItemNode.Attributes.GetNamedItem("name").Value.ToString();
					string _number = ItemNode.Attributes.GetNamedItem("number").Value.ToString();
					string _photo = ItemNode.Attributes.GetNamedItem("photo").Value.ToString();
					if(IncomingCall != null) 
					{
						IncomingCall(this, new IncomingCallArgs(_name, _number, _photo));
					}
				}

				// RemoteKey
				ItemNode = xmlDoc.SelectSingleNode("descendant::RemoteKey");		
				if(ItemNode != null)
				{
					string _key = ItemNode.Attributes.GetNamedItem("key").Value.ToString();
					string _state = ItemNode.Attributes.GetNamedItem("state").Value.ToString();
					if(RemoteKey != null) 
					{
						// Only the exact state "pressed" gives true; any other value gives false.
						RemoteKey(this, new RemoteKeyArgs(_key, (_state == "pressed" ? true : false)));
					}
				}

				// IncomingSMS
				ItemNode = xmlDoc.SelectSingleNode("descendant::IncomingSMS");		
				if(ItemNode != null)
				{					
					// Literal backslash-n sequences in the text become real newlines.
					string _message = ItemNode.InnerText.ToString().Replace("\\n","\n");
					string _name = ItemNode.Attributes.GetNamedItem("name").Value.ToString();
					string _number = ItemNode.Attributes.GetNamedItem("number").Value.ToString();
					// Read from the same "name" and "number" attributes as above, so the original
					// values always equal _name and _number.
					string _origName = ItemNode.Attributes.GetNamedItem("name").Value.ToString();
					string _origNumber = ItemNode.Attributes.GetNamedItem("number").Value.ToString();

					if(IncomingSMS != null) 
					{
						IncomingSMS(this, new IncomingSMSArgs(_name, _number, _message, _origName, _origNumber));
					}
				}

				// PhonebookEntry
				ItemNode = xmlDoc.SelectSingleNode("descendant::PhoneBook");		
				// A PhoneBooks reply also contains PhoneBook elements, so it reaches this section
				// too, with its first PhoneBook.
				if(ItemNode != null)
				{
					if(PhonebookEntry != null) 
					{
						// Nothing is read unless a PhonebookEntry handler is attached. Each entry
						// must have Name, Number and Type children.
						string _id = ItemNode.Attributes.GetNamedItem("id").Value.ToString();
						XmlNodeList entries = ItemNode.SelectNodes("descendant::PhoneBookEntry");
						if(entries.Count > 0) 
						{
							string name = null;
							string number = null;
							string type = null;

							foreach(XmlNode entry in entries)
							{
								name = entry.SelectSingleNode("Name").InnerText.ToString();
								number = entry.SelectSingleNode("Number").InnerText.ToString();
								type = entry.SelectSingleNode("Type").InnerText.ToString();
								PhonebookEntry(this, new PhonebookEntryArgs(_id, name, number, type));
							}
						}
						// A final call with null arguments marks the end of the list; it is raised
						// even when the phonebook has no entries.
						PhonebookEntry(this, null);
					}
				}

				// ATResponse
				ItemNode = xmlDoc.SelectSingleNode("descendant::ATResponse");
				if(ItemNode != null)
				{
					if(ATResponse != null)
					{
						ATResponse(this, ItemNode.InnerText.ToString());
					}
				}

				// Phonebooks
				ItemNode = xmlDoc.SelectSingleNode("descendant::PhoneBooks");
				if(ItemNode != null)
				{
					// Selects PhoneBook elements anywhere in the message. All five attributes are
					// required, and the flags are true only for "true" in any case.
					XmlNodeList phonebooks = xmlDoc.SelectNodes("descendant::PhoneBook");
					if(phonebooks.Count > 0) 
					{
						Phonebook[] PhonebookArray = new Phonebook[phonebooks.Count];
						int i = 0;
						foreach(XmlNode pb in phonebooks)
						{
							PhonebookArray[i] = new Phonebook();
							PhonebookArray[i].Name = pb.Attributes.GetNamedItem("id").Value.ToString();			
							PhonebookArray[i].IsStatic = ToBool(pb.Attributes.GetNamedItem("static").Value.ToString());
							PhonebookArray[i].IsSorted = ToBool(pb.Attributes.GetNamedItem("sorted").Value.ToString());
							PhonebookArray[i].ShowTime = ToBool(pb.Attributes.GetNamedItem("showTime").Value.ToString());
							PhonebookArray[i].ShowDate = ToBool(pb.Attributes.GetNamedItem("showDate").Value.ToString());
							i++;
						}
						if(Phonebooks != null)
						{
							Phonebooks(this, PhonebookArray);
						}
					}
				}

				// AllSMS
				ItemNode = xmlDoc.SelectSingleNode("descendant::AllSMS");
				if(ItemNode != null)
				{
					XmlNodeList currentSMSs = xmlDoc.SelectNodes("descendant::SMS");
					// An empty list still raises AllSMS, with a null array, unlike the other list
					// sections, which raise nothing when empty.
					if(currentSMSs.Count > 0) 
					{
						SMS[] SMSArray = new SMS[currentSMSs.Count];
						int i = 0;
						foreach(XmlNode s in currentSMSs)
						{
							SMSArray[i] = new SMS();
							// Same backslash-n handling as IncomingSMS.
							SMSArray[i].Message = s.InnerText.Replace("\\n","\n");
							SMSArray[i].Index = Convert.ToInt32(s.Attributes.GetNamedItem("index").Value.ToString());
							SMSArray[i].Sender = s.Attributes.GetNamedItem("name").Value.ToString();
							SMSArray[i].Number = s.Attributes.GetNamedItem("number").Value.ToString();
							SMSArray[i].SMSDate = s.Attributes.GetNamedItem("date").Value.ToString();
							SMSArray[i].SMSTime = s.Attributes.GetNamedItem("time").Value.ToString();
							i++;
						}
						if(AllSMS != null)
						{
							AllSMS(this, SMSArray);
						}
					}
					else
					{
						if(AllSMS != null)
						{
							AllSMS(this, null);
						}
					}
				}

				// BTDevices
				ItemNode = xmlDoc.SelectSingleNode("descendant::BTDevices");
				if(ItemNode != null)
				{
					XmlNodeList currentBTDevices = xmlDoc.SelectNodes("descendant::BTDevice");
					// With no BTDevice elements no event is raised.
					if(currentBTDevices.Count > 0) 
					{
						BTDevice[] BTArray = new BTDevice[currentBTDevices.Count];
						int i = 0;
						foreach(XmlNode d in currentBTDevices)
						{
							BTArray[i] = new BTDevice();
							BTArray[i].Name = d.InnerText;
							BTArray[i].BDA = d.Attributes.GetNamedItem("BDA").Value.ToString();
							BTArray[i].DevClass = d.Attributes.GetNamedItem("class").Value.ToString();
							BTArray[i].Paired = ToBool(d.Attributes.GetNamedItem("isPaired").Value.ToString());
							BTArray[i].ServiceCnt = Convert.ToInt32(d.Attributes.GetNamedItem("services").Value.ToString());
							i++;
						}
						if(BTDevices != null)
						{
							BTDevices(this, BTArray);
						}
					}
				}

				// BTServices
				ItemNode = xmlDoc.SelectSingleNode("descendant::BTServices");
				if(ItemNode != null)
				{
					// "device" is required on the BTServices element; each BTService needs guid,
					// state and a numeric connectedPort.
					string device = ItemNode.Attributes.GetNamedItem("device").Value.ToString();

					XmlNodeList currentBTServices = xmlDoc.SelectNodes("descendant::BTService");
					if(currentBTServices.Count > 0) 
					{
						BTService[] BTArray = new BTService[currentBTServices.Count];
						int i = 0;
						foreach(XmlNode d in currentBTServices)
						{
							BTArray[i] = new BTService();
							BTArray[i].Name = d.InnerText;
							BTArray[i].Guid = d.Attributes.GetNamedItem("guid").Value.ToString();
							BTArray[i].State = d.Attributes.GetNamedItem("state").Value.ToString();
							BTArray[i].ConnectedPort = Convert.ToInt32(d.Attributes.GetNamedItem("connectedPort").Value.ToString());
							i++;
						}
						if(BTServices != null)
						{
							BTServices(this, device, BTArray);
						}
					}
				}

				// BTService
				ItemNode = xmlDoc.SelectSingleNode("descendant::BTService");		
				// Also matches the first BTService inside a BTServices reply; the type, device and
				// connected attributes it then needs throw if absent there, ending the parse
				// before Operator and Profiles.
				if(ItemNode != null)
				{
					BTServiceType _type = BTServiceType.Unknown;
					// Any type other than HSP, SPP or DUN maps to Unknown.
					switch(ItemNode.Attributes.GetNamedItem("type").Value.ToString())
					{
						case "HSP":
							_type = BTServiceType.Headset;
							break;
						case "SPP":
							_type = BTServiceType.Serial;
							break;
						case "DUN":
							_type = BTServiceType.DialUp;
							break;
						default:
							_type = BTServiceType.Unknown;
							break;
					}

					string _devicename = ItemNode.Attributes.GetNamedItem("device").Value.ToString();
					bool _connected = Convert.ToBoolean(ItemNode.Attributes.GetNamedItem("connected").Value.ToString());
					if(BTServiceStateChange != null) 
					{
						BTServiceStateChange(this, _type, _devicename, _connected);
					}
				}

				// Operator
				ItemNode = xmlDoc.SelectSingleNode("descendant::Operator");
				if(ItemNode != null)
				{
					if(Operator != null)
					{
						Operator(this, ItemNode.InnerText);
					}
				}

				// Profiles
				ItemNode = xmlDoc.SelectSingleNode("descendant::Profiles");
				if(ItemNode != null)
				{
					// With no Profile elements no event is raised; "active" uses the same
					// case-insensitive "true" test.
					XmlNodeList currentProfiles = xmlDoc.SelectNodes("descendant::Profile");
					if(currentProfiles.Count > 0) 
					{
						Profile[] ProfilesArray = new Profile[currentProfiles.Count];
						int i = 0;
						foreach(XmlNode s in currentProfiles)
						{
							ProfilesArray[i] = new Profile();
							ProfilesArray[i].Name = s.Attributes.GetNamedItem("id").Value.ToString();
							ProfilesArray[i].IsActive = ToBool(s.Attributes.GetNamedItem("active").Value.ToString());
							i++;
						}
						if(Profiles != null)
						{
							Profiles(this, ProfilesArray);
						}
					}
				}
			}
			catch(Exception)
			{  
			}
		}

		#endregion

		#region XML-Generation Helper-Methods
		/// <summary>
		/// Public helper used by the command methods. The node must be created by the document it
		/// joins, and SetNamedItem replaces an attribute of the same name.
		/// </summary>
		public XmlNode AddAttribute(string attribute, string value, XmlNode originalNode, XmlDocument document)
		{
			XmlNode nAttribute = document.CreateNode(XmlNodeType.Attribute, attribute, "");
			nAttribute.InnerText = value;
			originalNode.Attributes.SetNamedItem(nAttribute);

			return nAttribute;
		}

		/// <summary>
		/// A null value leaves the new element without text; the command methods pass null for
		/// commands that carry no content.
		/// </summary>
		public XmlNode AddNode(string nodeName, string value, XmlNode originalNode, XmlDocument document)
		{
			XmlNode node =	document.CreateNode(XmlNodeType.Element, nodeName, "");
			if (value != null) node.InnerText = value;

			originalNode.AppendChild(node);

			return node;
		}		

		/// <summary>
		/// True only for "true" in any letter case; any other text is false, and null throws.
		/// </summary>
		private bool ToBool(string value)
		{
			if(value.ToLower() == "true") 
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
