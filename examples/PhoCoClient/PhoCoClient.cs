using System;
using System.Linq;
using PhoneControl;

namespace PhoCoClient
{
	/// <summary>
	/// Does the part of a program that uses PhoneControl.dll: connects to the main application's
	/// remote interface on this machine, prints every event, and turns each typed line into one
	/// PhoCoInterface call ("help" lists them). "quit" or the end of input ends it with Deinit.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			int port;
			// A missing, extra or non-numeric argument gives exit code 2.
			if (args.Length != 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: PhoCoClient <port>");
				return 2;
			}
			PhoCoInterface pc = new PhoCoInterface();
			pc.Phonebooks += (s, books) => Console.WriteLine("Phonebooks: " + string.Join(", ", books.Select(b => b.Name
				+ (b.IsStatic ? " static" : "") + (b.IsSorted ? " sorted" : "") + (b.ShowTime ? " time" : "") + (b.ShowDate ? " date" : ""))));
			// The handler treats a null entry as the end of the entries and prints "end".
			pc.PhonebookEntry += (s, e) => Console.WriteLine(e == null ? "PhonebookEntry: end" : "PhonebookEntry: " + e.PhoneBook + " " + e.Name + " " + e.Number + " (" + e.NumberType + ")");
			pc.BatteryStatus += (s, e) => Console.WriteLine("BatteryStatus: " + e.Value + (e.Charging ? " charging" : ""));
			pc.SignalQuality += (s, e) => Console.WriteLine("SignalQuality: " + e.Value + ", " + e.Bars + " bars");
			pc.InCall += (s, e) => Console.WriteLine("InCall: " + e.State);
			pc.ConnectionLost += (s, e) => Console.WriteLine("ConnectionLost");
			pc.ConnectionRecovered += (s, e) => Console.WriteLine("ConnectionRecovered");
			pc.IncomingCall += (s, e) => Console.WriteLine("IncomingCall: " + e.Name + " " + e.Number + " " + e.Photo);
			pc.IncomingSMS += (s, e) => Console.WriteLine("IncomingSMS: " + e.Name + " " + e.Number + ": " + e.Message);
			pc.InitDone += (s, e) => Console.WriteLine("InitDone: stage " + e.Stage + (e.Timedout ? " timed out" : ""));
			pc.SMSSent += (s, e) => Console.WriteLine("SMSSent: " + e.State);
			pc.RemoteKey += (s, e) => Console.WriteLine("RemoteKey: " + e.Key + (e.Pressed ? " pressed" : " released"));
			pc.Connected += (s, e) => Console.WriteLine("Connected");
			pc.Disconnected += (s, e) => Console.WriteLine("Disconnected");
			pc.Error += (s, e) => Console.WriteLine("Error: " + e.Message);
			pc.ATResponse += (s, r) => Console.WriteLine("ATResponse: " + r);
			// A null list prints " none" instead of messages.
			pc.AllSMS += (s, all) => Console.WriteLine("AllSMS:" + (all == null ? " none" : string.Concat(all.Select(m =>
				"\n  " + m.Index + " " + m.SMSDate + " " + m.SMSTime + " " + m.Sender + " " + m.Number + ": " + m.Message))));
			pc.BTDevices += (s, all) => Console.WriteLine("BTDevices:" + string.Concat(all.Select(d =>
				"\n  " + d.Name + " " + d.BDA + " class " + d.DevClass + (d.Paired ? " paired" : "") + ", " + d.ServiceCnt + " services")));
			pc.BTServices += (s, device, all) => Console.WriteLine("BTServices of " + device + ":" + string.Concat(all.Select(v =>
				"\n  " + v.Name + " " + v.Guid + " " + v.State + " port " + v.ConnectedPort)));
			pc.BTServiceStateChange += (s, type, device, connected) => Console.WriteLine("BTServiceStateChange: " + type + " " + device + (connected ? " connected" : " not connected"));
			pc.Operator += (s, name) => Console.WriteLine("Operator: " + name);
			pc.Profiles += (s, all) => Console.WriteLine("Profiles: " + string.Join(", ", all.Select(p => p.Name + (p.IsActive ? " (active)" : ""))));

			// All handlers are attached before this call, so events raised while connecting are
			// printed too.
			pc.Init(port, "127.0.0.1");
			Console.WriteLine("connected to 127.0.0.1:" + port + "; type help for the commands");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Trims the line and splits it at the first space into at most two parts. For
				// example, "sms <number> <text>" gives "sms" and "<number> <text>". A blank line
				// gives zero parts and is skipped.
				string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				// arg is null when the command has no argument. Commands such as book, refresh,
				// key and services pass that null on unchanged, while dial passes "" instead.
				string arg = w.Length > 1 ? w[1] : null;
				// Splits the argument once more for commands with two parts, such as "sms <number>
				// <text>". With no argument, two is a single "".
				string[] two = (arg ?? "").Split(new[] { ' ' }, 2);
				switch (w[0])
				{
					case "books": pc.GetPhonebooks(); break;
					case "book": pc.GetPhonebook(arg); break;
					case "refresh": pc.RefreshPhonebook(arg); break;
					case "dial": pc.Dial(arg ?? ""); break;
					case "accept": pc.Accept(); break;
					case "hangup": pc.Hangup(); break;
					case "key": pc.SendKey(arg); break;
					case "sms": pc.SendSMS(two[0], two.Length > 1 ? two[1] : ""); break;
					case "at": pc.SendATCommand(arg); break;
					case "allsms": pc.GetAllSMS(); break;
					case "refreshsms": pc.RefreshSMS(); break;
					case "bt": pc.GetBTDevices(); break;
					case "inquire": pc.InquireBTDevices(); break;
					case "services": pc.GetBTServices(arg); break;
					case "connect":
					case "disconnect":
						// connect|disconnect spp|dun|hsp <device>
						bool on = w[0] == "connect";
						// Without a device name, "" is passed. Any type word other than spp or
						// dun, including none, selects HSP.
						string device = two.Length > 1 ? two[1] : "";
						if (two[0] == "spp") pc.BTConnectSPP(device, on);
						else if (two[0] == "dun") pc.BTConnectDUN(device, on);
						else pc.BTConnectHSP(device, on);
						break;
					case "profiles": pc.GetProfiles(); break;
					case "profile": pc.SetProfile(arg); break;
					// Any argument other than exactly "off", including no argument, locks the
					// keys.
					case "lock": pc.LockRemoteKeys(arg != "off"); break;
					// Without an argument, the handle passed is 0.
					case "show": pc.Show(arg == null ? 0 : int.Parse(arg), true, true); break;
					case "hide": pc.Hide(); break;
					case "reinit": pc.ReInit(); break;
					case "drop": pc.ForceDisconnect(); break;
					case "quit": pc.Quit(); break;
					default:
						Console.WriteLine("commands: books | book [id] | refresh [id] | dial <number> | accept | hangup | key <keys>"
							+ " | sms <number> <text> | at <command> | allsms | refreshsms | bt | inquire | services <device>"
							+ " | connect|disconnect spp|dun|hsp <device> | profiles | profile <name> | lock on|off"
							+ " | show [handle] | hide | reinit | drop | quit");
						break;
				}
				// quit is checked again here because the break inside the switch leaves only the
				// switch, not the loop.
				if (w[0] == "quit") break;
			}
			// Reached after quit or at the end of input, when ReadLine returns null, for example
			// after Ctrl+Z or when a piped input is exhausted.
			pc.Deinit();
			Console.WriteLine("disconnected");
			return 0;
		}
	}
}
