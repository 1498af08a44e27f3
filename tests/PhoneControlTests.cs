/*
 * Drives PhoCoInterface over loopback TCP and checks the events it raises. The other end is either
 * an in-process PhoneServer loaded from a small XML phone description, or a bare socket to which
 * the test writes hand-built frames, each ending in a carriage return. PhoCoRun attaches a handler
 * to every event the tests use and turns each event into one short text line in a blocking queue.
 * A test makes a call and then reads the expected line with Next. In the constructor the handlers
 * are attached first, then Init runs, then, with a server, one AT round trip.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PhoneControl;
using PhoneControlServer;
using Xunit;

namespace Suite.Tests
{
	/// <summary>A PhoCoInterface on loopback whose events are queued as short lines.</summary>
	class PhoCoRun : IDisposable
	{
		/// <summary>
		/// Phone state the server loads: two phonebooks, one stored SMS at index 1, two Bluetooth
		/// devices of which only the first is paired and has a service, and two profiles with
		/// General active. Expected strings come from these attributes, e.g. 'books
		/// SM:False:True:False:False' is SM's static, sorted, showTime and showDate.
		/// </summary>
		const string Phone = @"<Phone operator='Net' signal='20' bars='3' battery='80' charging='0'>
			<PhoneBook id='SM' static='false' sorted='true' showTime='false' showDate='false'>
				<PhoneBookEntry><Name>Bob</Name><Number>+4930123</Number><Type>145</Type></PhoneBookEntry></PhoneBook>
			<PhoneBook id='ME' static='false' sorted='false' showTime='false' showDate='false'/>
			<SMS index='1' name='Bob' number='+4930123' date='01.02.05' time='10:00'>Hi</SMS>
			<BTDevice name='Laptop' BDA='00:11:22:33:44:55' class='5a020c' isPaired='true'>
				<BTService guid='{00001101-0000-1000-8000-00805F9B34FB}' state='Available' connectedPort='0' port='5'>Serial Port</BTService></BTDevice>
			<BTDevice name='Headset' BDA='00:AA:BB:CC:DD:EE' class='200404' isPaired='false'/>
			<Profile id='General' active='true'/><Profile id='Outdoor' active='false'/></Phone>";
		/// <summary>
		/// The client under test; Dispose calls Deinit on it.
		/// </summary>
		public readonly PhoCoInterface Pc = new PhoCoInterface();
		/// <summary>
		/// Stays null when the caller passes a port, and then the constructor and Dispose skip
		/// every server step.
		/// </summary>
		public PhoneServer Server;
		/// <summary>
		/// Filled by handlers on whatever thread raises the events and drained by Next on the test
		/// thread, which blocks until one arrives.
		/// </summary>
		readonly BlockingCollection<string> events = new BlockingCollection<string>();

		/// <summary>Connects to the stand-in, or to the given port.</summary>
		public PhoCoRun(int port = 0)
		{
			// Port 0 means: write the XML into a new test folder, start a PhoneServer on port 0,
			// and connect to the port it reports afterwards.
			if (port == 0)
			{
				string data = Path.Combine(TestFolder.Make(), "phone.xml");
				File.WriteAllText(data, Phone);
				Server = new PhoneServer(data, 0);
				Server.Start();
				port = Server.Port;
			}
			// Handlers are attached before Init so that events raised while connecting are queued
			// too. Each line begins with a kind word that Next can filter on; list items are
			// joined by spaces and their fields by colons.
			Pc.Phonebooks += (s, a) => events.Add("books " + string.Join(" ", a.Select(b => b.Name + ":" + b.IsStatic + ":" + b.IsSorted + ":" + b.ShowTime + ":" + b.ShowDate)));
			// A null entry ends a phonebook listing and is queued as 'entry end'.
			Pc.PhonebookEntry += (s, e) => events.Add(e == null ? "entry end" : "entry " + e.PhoneBook + " " + e.Name + " " + e.Number + " " + e.NumberType);
			Pc.InCall += (s, e) => events.Add("incall " + e.State);
			Pc.SMSSent += (s, e) => events.Add("sent " + e.State);
			Pc.AllSMS += (s, a) => events.Add("allsms " + string.Join(" ", a.Select(m => m.Index + ":" + m.Sender + ":" + m.Message)));
			Pc.ATResponse += (s, r) => events.Add("at " + r);
			Pc.BTDevices += (s, a) => events.Add("devices " + string.Join(" ", a.Select(d => d.Name + ":" + d.Paired + ":" + d.ServiceCnt)));
			Pc.BTServices += (s, d, a) => events.Add("services " + d + " " + string.Join(" ", a.Select(v => v.Name + ":" + v.State + ":" + v.ConnectedPort)));
			Pc.BTServiceStateChange += (s, t, d, c) => events.Add("bt " + t + " " + d + " " + c);
			Pc.Profiles += (s, a) => events.Add("profiles " + string.Join(" ", a.Select(p => p.Name + ":" + p.IsActive)));
			Pc.IncomingCall += (s, e) => events.Add("call " + e.Name + " " + e.Number);
			Pc.IncomingSMS += (s, e) => events.Add("sms " + e.Name + " " + e.Message);
			Pc.SignalQuality += (s, e) => events.Add("signal " + e.Value + " " + e.Bars);
			Pc.BatteryStatus += (s, e) => events.Add("battery " + e.Value + " " + e.Charging);
			Pc.RemoteKey += (s, e) => events.Add("key " + e.Key + " " + e.Pressed);
			Pc.Operator += (s, o) => events.Add("operator " + o);
			Pc.ConnectionLost += (s, e) => events.Add("lost");
			Pc.InitDone += (s, e) => events.Add("initdone " + e.Stage + " " + e.Timedout);
			Pc.Connected += (s, e) => events.Add("connected");
			Pc.Disconnected += (s, e) => events.Add("disconnected");
			Pc.Init(port, "127.0.0.1");
			// One round trip, so that the stand-in has taken the client on before anything is pushed.
			if (Server != null) { Pc.SendATCommand("AT"); Next(); }
		}

		/// <summary>The next event, or with kind, the next one of that kind (others are passed over).</summary>
		public string Next(string kind = null)
		{
			// Waits up to 5 s for each event and fails with the wanted kind in the message if none
			// comes. With a kind, other events are dropped; a match is the kind followed by a
			// space or the bare kind, as for 'lost'.
			string e;
			do Assert.True(events.TryTake(out e, 5000), "no event " + kind);
			while (kind != null && !e.StartsWith(kind + " ") && e != kind);
			return e;
		}

		public void Dispose()
		{
			// The client is shut down before the server is stopped.
			Pc.Deinit();
			if (Server != null) Server.Stop();
		}
	}

	public class PhoneControlTests
	{
		[Fact]
		public void PhonebooksAndTheirEntriesArrive()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				run.Pc.GetPhonebooks();
				Assert.Equal("books SM:False:True:False:False ME:False:False:False:False", run.Next("books"));
				// SM holds one entry, so its listing is that entry followed by the end marker.
				run.Pc.GetPhonebook("SM");
				Assert.Equal("entry SM Bob +4930123 145", run.Next("entry"));
				Assert.Equal("entry end", run.Next());
				// ME has no entries, so refreshing it yields only the end marker.
				run.Pc.RefreshPhonebook("ME");
				Assert.Equal("entry end", run.Next());
			}
		}

		[Fact]
		public void DialAcceptAndHangupChangeTheCallStateAndAnEmptyNumberSendsNothing()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				// If the empty Dial had raised InCall, Next would return that event instead of
				// Accept's 'incall False'.
				run.Pc.Dial("");
				run.Pc.Accept();
				Assert.Equal("incall False", run.Next());
				run.Pc.Dial("+4930123");
				Assert.Equal("incall True", run.Next());
				run.Pc.Hangup();
				Assert.Equal("incall False", run.Next());
				// Pushes an unsolicited incoming call; the event carries the SM phonebook name
				// matching the number.
				run.Server.Command("call +4930123");
				Assert.Equal("call Bob +4930123", run.Next());
				run.Pc.Accept();
				Assert.Equal("incall True", run.Next());
			}
		}

		[Fact]
		public void SentSmsIsConfirmedAndIncomingSmsJoinsTheList()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				// Only the second SendSMS may produce the 'sent True' that is read next.
				run.Pc.SendSMS("", "lost");
				run.Pc.SendSMS("+4930123", "Hello");
				Assert.Equal("sent True", run.Next());
				// The pushed SMS is stored after the one from the XML, as index 2, so GetAllSMS
				// lists both in index order.
				run.Server.Command("sms +4930123 Back soon");
				Assert.Equal("sms Bob Back soon", run.Next());
				run.Pc.GetAllSMS();
				Assert.Equal("allsms 1:Bob:Hi 2:Bob:Back soon", run.Next());
			}
		}

		[Fact]
		public void AtCommandGetsItsReply()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				run.Pc.SendATCommand("AT+CSQ");
				// The reply lines are joined by a newline; 20 is the signal attribute from the
				// XML.
				Assert.Equal("at +CSQ: 20,99\nOK", run.Next());
			}
		}

		[Fact]
		public void BluetoothDevicesServicesAndConnect()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				run.Pc.GetBTDevices();
				// Only the paired Laptop is listed; the inquiry adds the unpaired Headset with
				// zero services.
				Assert.Equal("devices Laptop:True:1", run.Next());
				run.Pc.InquireBTDevices();
				Assert.Equal("devices Laptop:True:1 Headset:False:0", run.Next());
				run.Pc.BTConnectSPP("Laptop", true);
				// The event carries service kind, device and success; Laptop offers the serial
				// service.
				Assert.Equal("bt Serial Laptop True", run.Next());
				run.Pc.GetBTServices("Laptop");
				// Next('services') skips other events; the serial service now shows Connected on
				// its port 5.
				Assert.Equal("services Laptop Serial Port:Connected:5", run.Next("services"));
				run.Pc.BTConnectDUN("Laptop", true);
				// Laptop offers no dial-up service, so this connect reports False.
				Assert.Equal("bt DialUp Laptop False", run.Next());
			}
		}

		[Fact]
		public void SwitchingTheProfileMovesTheActiveOne()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				run.Pc.SetProfile("Outdoor");
				// Activating Outdoor clears General.
				Assert.Equal("profiles General:False Outdoor:True", run.Next());
			}
		}

		[Fact]
		public void UnsolicitedEventsArrive()
		{
			using (PhoCoRun run = new PhoCoRun())
			{
				// Each Server.Command pushes one unsolicited frame; '1' turns into Charging True
				// and 'released' into Pressed False.
				run.Server.Command("signal 25 4");
				Assert.Equal("signal 25 4", run.Next());
				run.Server.Command("battery 95 1");
				Assert.Equal("battery 95 True", run.Next());
				run.Server.Command("key 5 released");
				Assert.Equal("key 5 False", run.Next());
				run.Server.Command("operator Other Net");
				Assert.Equal("operator Other Net", run.Next());
				run.Server.Command("lost");
				Assert.Equal("lost", run.Next());
			}
		}

		[Fact]
		public void ReInitForceDisconnectAndDeinit()
		{
			// Not in a using block: the test calls Deinit itself and then stops the server
			// directly.
			PhoCoRun run = new PhoCoRun();
			run.Pc.ReInit();
			// ReInit reports stage 2 without a timeout, and then Connected.
			Assert.Equal("initdone 2 False", run.Next());
			Assert.Equal("connected", run.Next());
			run.Pc.ForceDisconnect();
			Assert.Equal("disconnected", run.Next());
			run.Pc.Deinit();
			// Server.Command answers with a text starting 'sent to 0 ' once no client is attached;
			// polls up to 50 times at 100 ms for the disconnect to reach the server.
			for (int i = 0; i < 50 && !run.Server.Command("lost").StartsWith("sent to 0 "); i++) Thread.Sleep(100);
			Assert.StartsWith("sent to 0 ", run.Server.Command("lost"));
			run.Server.Stop();
		}

		/// <summary>A PhoCoInterface connected to a bare socket that the test writes frames to.</summary>
		static PhoCoRun Raw(out Socket server)
		{
			// Port 0 lets the system pick a free port. PhoCoRun connects to it without the AT
			// round trip, because Server is null. The one accepted socket then plays the phone,
			// and the listener is stopped.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			PhoCoRun run = new PhoCoRun(((IPEndPoint)l.LocalEndpoint).Port);
			server = l.AcceptSocket();
			l.Stop();
			return run;
		}

		/// <summary>
		/// Sends the encoded text, then waits 200 ms before the next step.
		/// </summary>
		static void Write(Socket s, Encoding enc, string text)
		{
			s.Send(enc.GetBytes(text));
			Thread.Sleep(200);
		}

		[Fact]
		public void CharsetComesFromTheXmlDeclaration()
		{
			Socket s;
			using (PhoCoRun run = Raw(out s))
			{
				// The declaration names the encoding, so these Latin-1 bytes decode correctly; the
				// next frame has no declaration and is sent as UTF-8.
				Write(s, Encoding.GetEncoding("iso-8859-1"), "<?xml version=\"1.0\" encoding=\"8859-1\"?><R><Operator>Müller</Operator></R>\r");
				Assert.Equal("operator Müller", run.Next());
				Write(s, Encoding.UTF8, "<R><Operator>Jürgen</Operator></R>\r");
				Assert.Equal("operator Jürgen", run.Next());
			}
		}

		[Fact]
		public void BooleanAttributesTakeTrueInAnyCaseAndChargingOnlyOne()
		{
			Socket s;
			using (PhoCoRun run = Raw(out s))
			{
				Write(s, Encoding.UTF8, "<R><BatteryStatus value=\"5\" charging=\"true\"/>"
					+ "<PhoneBooks><PhoneBook id=\"X\" static=\"TRUE\" sorted=\"1\" showTime=\"false\" showDate=\"True\"/></PhoneBooks></R>\r");
				// charging='true' gives False because only '1' counts for charging. The phonebook
				// flags give True for 'TRUE' and 'True' and False for sorted='1'.
				Assert.Equal("battery 5 False", run.Next());
				Assert.Equal("books X:True:False:False:True", run.Next("books"));
				Write(s, Encoding.UTF8, "<R><BatteryStatus value=\"6\" charging=\"1\"/></R>\r");
				Assert.Equal("battery 6 True", run.Next());
			}
		}

		[Fact]
		public void FramesSplitOverReadsAndAfterAFullBufferArrive()
		{
			Socket s;
			using (PhoCoRun run = Raw(out s))
			{
				Write(s, Encoding.UTF8, "<R><Operator>Ne");
				Write(s, Encoding.UTF8, "t</Operator></R>\r");
				Assert.Equal("operator Net", run.Next());
				// The first frame and the start of the second fill the receive buffer (131072 bytes).
				string head = "<R><ATResponse>", tail = "</ATResponse></R>\r<R>", next = "<Operator>";
				// 131000 bytes here, then 72 more (21 of tail, 41 spaces, 10 of next) give exactly
				// 131072. The start of the second frame thus ends the buffer, and its rest comes
				// in the third write.
				Write(s, Encoding.UTF8, head + new string('x', 131000 - head.Length));
				Write(s, Encoding.UTF8, tail + new string(' ', 72 - tail.Length - next.Length) + next);
				Write(s, Encoding.UTF8, "Full</Operator></R>\r");
				// The ATResponse from the first frame is skipped by Next('operator').
				Assert.Equal("operator Full", run.Next("operator"));
			}
		}

		[Fact]
		public void TwoFramesInOneReadBothArriveAndAClosedConnectionRaisesOneError()
		{
			Socket s;
			using (PhoCoRun run = Raw(out s))
			{
				int errors = 0;
				// Counts Error events from the client.
				run.Pc.Error += (x, e) => errors++;
				Write(s, Encoding.UTF8, "<R><Operator>A</Operator></R>\r<R><Operator>B</Operator></R>\r");
				Assert.Equal("operator A", run.Next());
				Assert.Equal("operator B", run.Next());
				// Closing the socket ends the client's reading; after 500 ms exactly one Error
				// must have been counted.
				s.Close();
				Thread.Sleep(500);
				Assert.Equal(1, errors);
			}
		}
	}
}
