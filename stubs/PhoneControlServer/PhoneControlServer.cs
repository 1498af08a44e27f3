// Stand-in for the main application's remote interface (the host program is not in this
// repository). It is no phone and drives none: it listens on loopback only, keeps a small phone
// in memory, loaded from the data file the run gives it, and answers PhoCoInterface's XML
// requests from that phone; a Quit request ends it. Unsolicited events are typed at its console
// ("help" lists them; "exit" ends it).
//
// Frames: one XML document + CR, UTF-8, one frame per write, spaced 50 ms apart.
// Data file (root element and children; attributes as in the replies):
//   <Phone operator="Net" signal="20" bars="3" battery="80" charging="1">
//     <PhoneBook id="SM" static="false" sorted="true" showTime="false" showDate="false">
//       <PhoneBookEntry><Name>Bob</Name><Number>+4930123</Number><Type>145</Type></PhoneBookEntry>
//     </PhoneBook>
//     <SMS index="1" name="Bob" number="+4930123" date="01.02.05" time="10:00">Hi</SMS>
//     <BTDevice name="MyPhone" BDA="00:11:22:33:44:55" class="5a020c" isPaired="true">
//       <BTService guid="{00001101-0000-1000-8000-00805F9B34FB}" state="Available" connectedPort="0" port="5">Serial Port</BTService>
//     </BTDevice>
//     <Profile id="General" active="true"/>
//     <AT command="AT+CGMI">Maker</AT>
//   </Phone>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PhoneControlServer
{
	public class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[1], out port))
			{
				Console.Error.WriteLine("usage: PhoneControlServer <phone data file> <port>");
				return 2;
			}
			PhoneServer server = new PhoneServer(args[0], port);
			server.Start();
			Console.WriteLine("listening on 127.0.0.1:" + server.Port + "; type help for the events");
			Thread console = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "exit")
					Console.WriteLine(server.Command(line));
				if (line != null) server.Stop();
			});
			console.IsBackground = true;
			console.Start();
			server.Stopped.WaitOne();
			return 0;
		}
	}

	/// <summary>The listener, the phone in memory and the requests and events on it.</summary>
	public class PhoneServer
	{
		const byte CR = 13;
		readonly XElement phone;
		readonly TcpListener listener;
		readonly List<Socket> clients = new List<Socket>();
		string call = "idle";   // idle, ringing, active
		public readonly ManualResetEvent Stopped = new ManualResetEvent(false);

		public PhoneServer(string dataFile, int port)
		{
			phone = XElement.Load(dataFile);
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public void Start()
		{
			listener.Start();
			Thread accept = new Thread(() =>
			{
				try
				{
					while (true)
					{
						Socket s = listener.AcceptSocket();
						s.NoDelay = true;
						lock (clients) clients.Add(s);
						Console.WriteLine("client connected");
						Thread t = new Thread(() => Serve(s));
						t.IsBackground = true;
						t.Start();
					}
				}
				catch (Exception) { }
			});
			accept.IsBackground = true;
			accept.Start();
		}

		public void Stop()
		{
			listener.Stop();
			lock (clients)
			{
				foreach (Socket s in clients) s.Close();
				clients.Clear();
			}
			Stopped.Set();
		}

		void Serve(Socket s)
		{
			List<byte> frame = new List<byte>();
			byte[] buf = new byte[4096];
			try
			{
				int n;
				while ((n = s.Receive(buf)) > 0)
					for (int i = 0; i < n; i++)
					{
						if (buf[i] != CR) { frame.Add(buf[i]); continue; }
						string xml = Encoding.UTF8.GetString(frame.ToArray());
						frame.Clear();
						foreach (XElement request in XElement.Parse(xml).Elements())
							foreach (XElement reply in Answer(request))
								Send(s, reply);
					}
			}
			catch (Exception e)
			{
				if (!(e is SocketException || e is ObjectDisposedException)) Console.WriteLine("bad request: " + e.Message);
			}
			lock (clients) clients.Remove(s);
			s.Close();
			Console.WriteLine("client gone");
		}

		void Send(Socket s, XElement body)
		{
			byte[] frame = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
				+ new XElement("PhoneControl.NET", body).ToString(SaveOptions.DisableFormatting) + "\r");
			lock (s)
			{
				try { s.Send(frame); }
				catch (Exception) { }
				Thread.Sleep(50);   // frames spaced apart
			}
		}

		/// <summary>Changes the phone as the request says and gives the reply frames.</summary>
		IEnumerable<XElement> Answer(XElement r)
		{
			Console.WriteLine("request: " + r.ToString(SaveOptions.DisableFormatting));
			lock (phone)
				switch (r.Name.LocalName)
				{
					case "GetPhoneBooks":
						return One(new XElement("PhoneBooks", phone.Elements("PhoneBook").Select(b => new XElement("PhoneBook", b.Attributes()))));
					case "GetPhoneBook":
					case "RefreshPhoneBook":
						string id = (string)r.Attribute("id");
						XElement book = phone.Elements("PhoneBook").FirstOrDefault(b => id == null || (string)b.Attribute("id") == id);
						return One(book != null ? new XElement(book) : new XElement("PhoneBook", new XAttribute("id", id)));
					case "Dial":
						call = "active";
						return InCall();
					case "Accept":
						if (call == "ringing") call = "active";
						return InCall();
					case "Hangup":
						call = "idle";
						return InCall();
					case "SendSMS":
						return One(new XElement("SMSSent", ((string)r.Attribute("number") ?? "") != "" ? "true" : "false"));
					case "SendATCommand":
						return One(new XElement("ATResponse", AT(r.Value.Trim())));
					case "RefreshSMS":
					case "GetAllSMS":
						return One(new XElement("AllSMS", phone.Elements("SMS")));
					case "ForceDisconnect":
						return One(new XElement("Disconnected"));
					case "ReInit":
						return new[] { new XElement("InitDone", new XAttribute("stage", 2), new XAttribute("timedOut", "false")), new XElement("Connected") };
					case "GetBTDevices":
					case "InquireBTDevices":
						// Known devices are the paired ones; an inquiry finds every device in range.
						return One(new XElement("BTDevices", phone.Elements("BTDevice")
							.Where(d => r.Name.LocalName == "InquireBTDevices" || (bool)d.Attribute("isPaired"))
							.Select(d => new XElement("BTDevice", d.Attribute("BDA"), d.Attribute("class"), d.Attribute("isPaired"),
								new XAttribute("services", d.Elements("BTService").Count()), (string)d.Attribute("name")))));
					case "GetBTServices":
						return One(new XElement("BTServices", r.Attribute("device"), Services((string)r.Attribute("device"))));
					case "BTConnectHSP":
					case "BTConnectSPP":
					case "BTConnectDUN":
						string type = r.Name.LocalName.Substring(9);
						string uuid = type == "SPP" ? "1101" : type == "DUN" ? "1103" : "1108";
						bool on = r.Value.Trim().ToLower() == "true";
						XElement svc = Services((string)r.Attribute("device")).FirstOrDefault(x => ((string)x.Attribute("guid")).Contains(uuid));
						if (svc != null)
						{
							svc.SetAttributeValue("state", on ? "Connected" : "Available");
							svc.SetAttributeValue("connectedPort", on ? (string)svc.Attribute("port") : "0");
						}
						return One(new XElement("BTService", new XAttribute("type", type), r.Attribute("device"),
							new XAttribute("connected", svc != null && on ? "true" : "false")));
					case "GetProfiles":
						return One(new XElement("Profiles", phone.Elements("Profile")));
					case "SwitchProfile":
						if (phone.Elements("Profile").Any(p => (string)p.Attribute("id") == r.Value))
							foreach (XElement p in phone.Elements("Profile"))
								p.SetAttributeValue("active", (string)p.Attribute("id") == r.Value ? "true" : "false");
						return One(new XElement("Profiles", phone.Elements("Profile")));
					case "Quit":
						new Thread(Stop).Start();
						return new XElement[0];
					default:
						// Hide, Show, SendKey, LockRemoteKeys, SwitchKeyMap, ReadText, GetConfig and
						// Authenticate have no reply.
						return new XElement[0];
				}
		}

		static XElement[] One(XElement e) { return new[] { e }; }

		IEnumerable<XElement> InCall()
		{
			return One(new XElement("InCall", call == "active" ? "true" : "false"));
		}

		IEnumerable<XElement> Services(string device)
		{
			return phone.Elements("BTDevice").Where(d => (string)d.Attribute("name") == device).Elements("BTService");
		}

		string AT(string command)
		{
			switch (command.ToUpper())
			{
				case "AT": return "OK";
				case "AT+CSQ": return "+CSQ: " + (string)phone.Attribute("signal") + ",99\nOK";
				case "AT+CBC": return "+CBC: " + (string)phone.Attribute("charging") + "," + (string)phone.Attribute("battery") + "\nOK";
				case "AT+COPS?": return "+COPS: 0,0,\"" + (string)phone.Attribute("operator") + "\"\nOK";
			}
			XElement at = phone.Elements("AT").FirstOrDefault(a => string.Equals((string)a.Attribute("command"), command, StringComparison.OrdinalIgnoreCase));
			return at != null ? at.Value + "\nOK" : "ERROR";
		}

		string NameOf(string number)
		{
			XElement entry = phone.Elements("PhoneBook").Elements("PhoneBookEntry").FirstOrDefault(e => (string)e.Element("Number") == number);
			return entry != null ? (string)entry.Element("Name") : "";
		}

		/// <summary>A console line: pushes the event it names to every client and says what it sent.</summary>
		public string Command(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			string a1 = w.Length > 1 ? w[1] : "", a2 = w.Length > 2 ? w[2] : "";
			XElement e;
			lock (phone)
				switch (w[0])
				{
					case "call":
						if (call == "idle") call = "ringing";
						e = new XElement("IncomingCall", new XAttribute("name", NameOf(a1)), new XAttribute("number", a1), new XAttribute("photo", a2));
						break;
					case "sms":
						DateTime now = DateTime.Now;
						phone.Add(new XElement("SMS", new XAttribute("index", phone.Elements("SMS").Count() + 1), new XAttribute("name", NameOf(a1)),
							new XAttribute("number", a1), new XAttribute("date", now.ToString("dd.MM.yy")), new XAttribute("time", now.ToString("HH:mm")), a2));
						e = new XElement("IncomingSMS", new XAttribute("name", NameOf(a1)), new XAttribute("number", a1), a2);
						break;
					case "signal":
						phone.SetAttributeValue("signal", a1);
						phone.SetAttributeValue("bars", a2);
						e = new XElement("SignalQuality", new XAttribute("value", a1), new XAttribute("bars", a2));
						break;
					case "battery":
						phone.SetAttributeValue("battery", a1);
						phone.SetAttributeValue("charging", a2 == "" ? "0" : a2);
						e = new XElement("BatteryStatus", new XAttribute("value", a1), new XAttribute("charging", a2 == "" ? "0" : a2));
						break;
					case "key":
						e = new XElement("RemoteKey", new XAttribute("key", a1), new XAttribute("state", a2 == "" ? "pressed" : a2));
						break;
					case "operator":
						if (a1 != "") phone.SetAttributeValue("operator", (a1 + " " + a2).Trim());
						e = new XElement("Operator", (string)phone.Attribute("operator"));
						break;
					case "lost":
						e = new XElement("ConnectionLost");
						break;
					case "recovered":
						e = new XElement("ConnectionRecovered");
						break;
					default:
						return "events: call <number> [photo] | sms <number> <text> | signal <value> <bars> | battery <value> [1|0]"
							+ " | key <key> [pressed|released] | operator [name] | lost | recovered; exit stops";
				}
			Socket[] all;
			lock (clients) all = clients.ToArray();
			foreach (Socket s in all) Send(s, e);
			return "sent to " + all.Length + " client(s): " + e.ToString(SaveOptions.DisableFormatting);
		}
	}
}
