/*
 * Runs the PhoneTest window Form1 and the lanleVo Bluetooth types against helper processes. A
 * script plays a phone on COM77, reachable through the SERIALNET_PORTS folder and a Serialcomm
 * registry value. A tray process plays the Bluetooth stack, fed from a devices file. PhoneOnCom77
 * is a class fixture that starts both once for PhoneTestTests, and Received reads the AT commands
 * the script logs. Ui runs each form on its own STA thread with a 60 s limit, answers message
 * boxes and the wizard from a WinForms timer, and reaches private members by reflection. All test
 * classes share the 'PhoneTest' collection, so xUnit runs them one after another over the shared
 * registry, environment and processes.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using lanleVo;
using PhoneTest;
using SerialNET;
using Xunit;

namespace Suite.Tests
{
	/// <summary>
	/// The stand-in phone (stubs/Phone) on COM77, listed in the registry as a Bluetooth port, and
	/// the stand-in Bluetooth stack (stubs/BtStack) with its tray, holding the phone and a headset.
	/// </summary>
	public class PhoneOnCom77 : IDisposable
	{
		/// <summary>
		/// Registry key under LocalMachine whose values map device names to COM port names; the
		/// fixture adds one value and Dispose removes it.
		/// </summary>
		public const string SerialComm = @"Hardware\Devicemap\Serialcomm";
		public readonly string Dir = TestFolder.Make();
		public readonly string Log;
		private readonly Process phone;
		private readonly Process tray;

		public PhoneOnCom77()
		{
			Log = Path.Combine(Dir, "phone.log");
			// Set both here and in the child's environment, so this process and the phone script
			// use the same port folder.
			Environment.SetEnvironmentVariable("SERIALNET_PORTS", Dir);
			ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Ui.Repo("stubs/Phone/phone.py") + "\" 77 --log \"" + Log + "\"");
			info.UseShellExecute = false;
			info.EnvironmentVariables["SERIALNET_PORTS"] = Dir;
			// Gives the child a registry location inside the test folder.
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Dir, "registry");
			phone = Process.Start(info);
			// Waits up to 100 × 50 ms for the script to create COM77 in the folder, and goes on
			// without failing if it never does.
			for (int i = 0; i < 100 && !File.Exists(Path.Combine(Dir, "COM77")); i++)
				Thread.Sleep(50);
			// The value name is what the port list shows for COM77 (the 'BtPort76' assertion
			// checks it).
			using (RegistryKey ports = Registry.LocalMachine.CreateSubKey(SerialComm))
				ports.SetValue(@"\Device\BtPort76", "COM77");

			// One device per line: fields split by semicolons, each service written as three parts
			// split by '='. The phone's two services use 77, the headset's one uses 0.
			File.WriteAllLines(Path.Combine(Dir, "devices.txt"), new[] {
				"00:11:22:33:44:55;Phone;5a020c;Serial Port=1101=77;Dial-up Networking=1103=77",
				"00:0a:0b:0c:0d:0e;Headset;200404;Headset=1108=0" });
			Environment.SetEnvironmentVariable("BTSTACK_DEVICES", Path.Combine(Dir, "devices.txt"));
			Environment.SetEnvironmentVariable("BTSTACKSERVER", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BtStack.dll"));
			ProcessStartInfo start = new ProcessStartInfo("sh", "\"" + Ui.Repo("stubs/BtStack/bttray.sh") + "\" \"" + Dir + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			// The script prints the tray's process id; the whole output is read, trimmed and
			// parsed so Dispose can kill that process. Then waits up to 5 s for a BtTray process
			// to appear.
			tray = Process.GetProcessById(int.Parse(Process.Start(start).StandardOutput.ReadToEnd().Trim()));
			for (int i = 0; i < 100 && Process.GetProcessesByName("BtTray").Length == 0; i++)
				Thread.Sleep(50);
		}

		public string[] Received()
		{
			// Empty while the phone script has not written its log.
			return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
		}

		public void Dispose()
		{
			// DeleteValue with false does not throw if the value is already gone.
			phone.Kill();
			tray.Kill();
			using (RegistryKey ports = Registry.LocalMachine.CreateSubKey(SerialComm))
				ports.DeleteValue(@"\Device\BtPort76", false);
		}
	}

	/// <summary>Builds Form1 as Main does, on its own UI thread, answering its message boxes.</summary>
	static class Ui
	{
		public static string Repo(string path)
		{
			// Walks up from the test binary folder to the first ancestor that contains path;
			// throws if none does.
			for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
				if (File.Exists(Path.Combine(dir, path)))
					return Path.Combine(dir, path);
			throw new FileNotFoundException(path);
		}

		/// <summary>Points the startup folder at a new folder with the text file and the AT command list.</summary>
		public static void Folder(string atCommands)
		{
			// With null atCommands the new folder gets no command list.
			string dir = ProgramFolder.Make(Path.Combine("Localization", "PhoneTest", "en-EN.xml"));
			if (atCommands != null)
				File.WriteAllText(Path.Combine(dir, "AT-Commands.txt"), atCommands);
		}

		public static void Run(Action body)
		{
			Exception error = null;
			// WinForms needs an STA thread. An exception from body is kept and rethrown on the
			// caller with its full text, so its stack trace is kept in the message.
			Thread thread = new Thread(() => { try { body(); } catch (Exception ex) { error = ex; } });
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			// A hang longer than 60 s becomes a TimeoutException; the background thread does not
			// keep the process alive.
			if (!thread.Join(60000))
				throw new TimeoutException("The form hangs");
			if (error != null)
				throw new Exception(error.ToString());
		}

		/// <summary>The device picked in the Bluetooth wizard; null cancels.</summary>
		public static string Pick;

		/// <summary>Answers each message box with No (or OK) and keeps its text.</summary>
		public static System.Windows.Forms.Timer Answer(System.Collections.Generic.List<string> texts)
		{
			// The timer ticks on the UI thread while a modal loop pumps messages. That is how
			// boxes shown from the constructor or a click handler get answered without another
			// thread.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form box in Application.OpenForms)
				{
					// The wizard gets the item whose text starts with Pick and a space selected,
					// then Accept, or Cancel when Pick is null.
					if (box is frmBTManager && box.Visible)
					{
						foreach (ListViewItem device in box.Controls.OfType<ListView>().First().Items)
							device.Selected = device.Text.StartsWith(Pick + " ");
						(Pick == null ? box.CancelButton : box.AcceptButton).PerformClick();
						break;
					}
					// Any other open form with a private msgbox_text field is taken as a message
					// box; its text is recorded and it is closed with No. At most one form is
					// handled per tick.
					FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text == null)
						continue;
					texts.Add((string)text.GetValue(box));
					box.DialogResult = DialogResult.No;
					break;
				}
			};
			timer.Start();
			return timer;
		}

		public static object Field(object form, string name)
		{
			// Reads a private instance field of Form1 by name.
			return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		public static object Call(object form, string name, params object[] args)
		{
			try
			{
				return typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the handler's own exception, so Assert.Throws sees its real type and
				// not TargetInvocationException.
				throw ex.InnerException;
			}
		}

		public static void Click(Form1 form, string button)
		{
			// Calls the private <button>_Click handler directly, with the form as sender.
			Call(form, button + "_Click", form, EventArgs.Empty);
		}
	}

	[Collection("PhoneTest")]
	public class PhoneTestTests : IClassFixture<PhoneOnCom77>
	{
		private readonly PhoneOnCom77 phone;

		public PhoneTestTests(PhoneOnCom77 phone)
		{
			this.phone = phone;
		}

		private static int Count(string text, string part)
		{
			int n = 0;
			// Search resumes one character after each match, so overlaps count: in 'aaa', 'aa' is
			// found at 0 and 1, giving 2.
			for (int i = text.IndexOf(part); i > -1; i = text.IndexOf(part, i + 1))
				n++;
			return n;
		}

		internal static Form1 Start(System.Collections.Generic.List<string> boxes, string atCommands, params string[] args)
		{
			// The answering timer starts before the form is built, so boxes shown while it
			// constructs or loads are answered; DoEvents lets Show finish.
			Ui.Answer(boxes);
			Ui.Folder(atCommands);
			Form1 form = new Form1(args);
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static ListViewItem Item(ListView ports, string port)
		{
			foreach (ListViewItem item in ports.Items)
				if (item.Text == port)
					return item;
			throw new Exception(port + " is not listed");
		}

		private static void Select(Form1 form, string port)
		{
			// Selects the item whose text is exactly port; DoEvents lets the selection handlers
			// run.
			foreach (ListViewItem item in ((ListView)Ui.Field(form, "lvwPorts")).Items)
				item.Selected = item.Text == port;
			Application.DoEvents();
		}

		[Fact]
		public void PortListShowsNamesAndHintsAndRefreshRereadsIt()
		{
			// An application entry on COM79, from which the form labels that port.
			RegistryKey apps = Registry.LocalMachine.CreateSubKey(@"Software\Widcomm\BTConfig\Applications\PhoneTestDun");
			apps.SetValue("UUID", 4355);
			apps.SetValue("ComPortNumber", 79);
			apps.SetValue("Name", "Dial-up Networking");
			apps.Close();
			Ui.Run(() =>
			{
				var boxes = new System.Collections.Generic.List<string>();
				// The -baud argument is expected in status panel 2.
				Form1 form = Start(boxes, null, "-baud:230400");
				ListView ports = (ListView)Ui.Field(form, "lvwPorts");
				ListViewItem com77 = Item(ports, "COM77");
				Assert.Equal("BtPort76", com77.SubItems[1].Text);
				Assert.Equal(3, com77.ImageIndex);
				Assert.Equal("Dial-up Networking", Item(ports, "COM79").SubItems[1].Text);
				Assert.Equal("230400", ((StatusBar)Ui.Field(form, "stbMain")).Panels[2].Text);
				// The first box at start is a question; Ui.Answer answers it with No.
				Assert.Contains("FendetiaOS phone?", boxes[0]);

				// A second stand-in phone lists COM78 in the registry from its own process.
				ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Ui.Repo("stubs/Phone/phone.py") + "\" 78");
				info.UseShellExecute = false;
				Process second = Process.Start(info);
				try
				{
					// Refresh is clicked up to 50 times, every 100 ms, until COM78 shows up.
					for (int i = 0; i < 50 && !ports.Items.Cast<ListViewItem>().Any(p => p.Text == "COM78"); i++)
					{
						Thread.Sleep(100);
						Ui.Click(form, "btnRefresh");
					}
					Assert.Equal("Recommended for PhoneControl.NET", Item(ports, "COM78").SubItems[2].Text);
				}
				finally { second.Kill(); }
				form.Dispose();
			});
			// Removes the value the second phone left in the registry and the COM79 application
			// key.
			using (RegistryKey ports = Registry.LocalMachine.CreateSubKey(PhoneOnCom77.SerialComm))
				ports.DeleteValue(@"\Device\BtPort77", false);
			Registry.LocalMachine.DeleteSubKeyTree(@"Software\Widcomm\BTConfig\Applications\PhoneTestDun");
		}
	
		private static void Esc(Form form)
		{
			// Calls the protected OnKeyDown with Escape, as a key press on the form would.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
		}

		[Fact]
		public void TestRunsTheAtDialogueOnceEachRunAndEscInterruptsIt()
		{
			Ui.Run(() =>
			{
				var boxes = new System.Collections.Generic.List<string>();
				// Each line is split at ';' and sent with AT in front; the expected log below
				// shows that +CGMM, after +XYZ on the second line, is never sent.
				Form1 form = Start(boxes, "+CGMI;+CSCS?\r\n+XYZ;+CGMM\r\n");
				// Each run disposes the port of the one before and opens a new one.
				Port.MarkLicensed(true);
				typeof(Form1).GetField("com", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new Port());
				Select(form, "COM77");
				TextBox output = (TextBox)Ui.Field(form, "txtOutput");
				string log = Path.Combine(Environment.CurrentDirectory, "PhoneTestLog.txt");
				File.Delete(log);
				int before = phone.Received().Length;

				Ui.Click(form, "btnTest");
				Ui.Click(form, "btnTest");

				// Two runs of three commands each add six lines to the phone log.
				Assert.Equal(new[] { "AT+CGMI", "AT+CSCS?", "AT+XYZ", "AT+CGMI", "AT+CSCS?", "AT+XYZ" }, phone.Received().Skip(before));
				// Each reply appears once per run, in the output and in the log file.
				Assert.Equal(2, Count(output.Text, "Stand-in"));
				Assert.Equal(2, Count(output.Text, "+CSCS: \"GSM\""));
				Assert.Equal(2, Count(output.Text, "+CME ERROR: 4"));
				Assert.Equal(2, Count(File.ReadAllText(log), "Stand-in"));

				// Esc is pressed once the first reply is in.
				output.Text = "";
				// Fires once the reply to AT+CGMI is shown and presses Esc, so the third run sends
				// only AT+CGMI.
				output.TextChanged += delegate { if (output.Text.Contains("Stand-in")) Esc(form); };
				Ui.Click(form, "btnTest");
				// Set back so later tests see an unlicensed port.
				Port.MarkLicensed(false);
				Assert.Equal("AT+CGMI", phone.Received().Last());
				Assert.Contains("*** Interrupted ***", output.Text);
				// No box beyond the first one at startup was shown.
				Assert.Empty(boxes.Skip(1));
				form.Close();
			});
		}

		[Fact]
		public void UserTestStopsAtTheLicenceCheckAndSendsNothing()
		{
			Ui.Run(() =>
			{
				var boxes = new System.Collections.Generic.List<string>();
				Form1 form = Start(boxes, null);
				Select(form, "COM77");
				int before = phone.Received().Length;

				// The first click throws FormatException out of the handler. The second writes the
				// licence message to the output and shows the no-response box, and after 300 ms
				// the phone log has still not grown.
				Assert.Throws<FormatException>(() => Ui.Click(form, "btnTest"));
				Ui.Click(form, "btnTest");

				Assert.Contains("No valid license key", ((TextBox)Ui.Field(form, "txtOutput")).Text);
				Assert.Equal("The phone does not respond.", boxes.Last());
				Thread.Sleep(300);
				Assert.Equal(before, phone.Received().Length);
				form.Close();
			});
		}

		[Fact]
		public void DeviceManagerWithoutMmcShowsItsMessageAndClearEmptiesTheOutput()
		{
			Ui.Run(() =>
			{
				var boxes = new System.Collections.Generic.List<string>();
				Form1 form = Start(boxes, null);
				Ui.Click(form, "btnDevMgr");
				// The box text shows the device manager could not be started.
				Assert.Equal("The device manager (mmc) could not be started.", boxes.Last());

				TextBox output = (TextBox)Ui.Field(form, "txtOutput");
				output.Text = "AT\r\nOK\r\n";
				// Clear empties the output text.
				Ui.Click(form, "btnClear");
				Assert.Equal("", output.Text);
				form.Close();
			});
		}

		[Fact]
		public void OnlyFinalResultCodesEndTheWaitAndRawModeShowsControlCharacters()
		{
			Ui.Run(() =>
			{
				Form1 form = Start(new System.Collections.Generic.List<string>(), null);
				// waitForData is set only by a final result code. '+CSQ' and 'RING' are not final,
				// and 'OK' without a line end does not count yet.
				ManualResetEvent wait = (ManualResetEvent)Ui.Field(form, "waitForData");
				foreach (string chunk in new[] { "+CSQ: 20,99\r\n", "RING\r\n", "OK" })
				{
					wait.Reset();
					Ui.Call(form, "com_OnRead", chunk);
					Assert.False(wait.WaitOne(0), chunk);
				}
				// Each of these ends the wait, including the '> ' prompt; isError is true exactly
				// for the chunks containing ERROR.
				foreach (string chunk in new[] { "OK\r", "> ", "ERROR\r\n", "+CME ERROR: 10\r\n", "NO DIALTONE\r\n", "NO CARRIER\r\n", "NO ANSWER\r\n" })
				{
					wait.Reset();
					Ui.Call(form, "com_OnRead", chunk);
					Assert.True(wait.WaitOne(0), chunk);
					Assert.Equal(chunk.Contains("ERROR"), (bool)Ui.Field(form, "isError"));
				}

				TextBox output = (TextBox)Ui.Field(form, "txtOutput");
				output.Text = "";
				// The first call appends the text with a lone CR turned into CRLF. With the raw
				// box checked, CR and LF show as <cr> and <lf>, giving 'AT<cr>OK<cr><lf>' plus
				// CRLF.
				Ui.Call(form, "SetOutput", "AT\rOK\r\n");
				((CheckBox)Ui.Field(form, "checkBox1")).Checked = true;
				Ui.Call(form, "SetOutput", "AT\rOK\r\n");
				Assert.Equal("AT\r\nOK\r\nAT<cr>OK<cr><lf>\r\n", output.Text);
				form.Close();
			});
		}

		[Fact]
		public void BluetoothWizardConnectsThePhoneSelectsItsPortAndDisconnects()
		{
			Ui.Run(() =>
			{
				var boxes = new System.Collections.Generic.List<string>();
				Form1 form = Start(boxes, null);
				// The timer selects Phone in the wizard; the form then selects COM77 and shows the
				// port in a box.
				Ui.Pick = "Phone";
				Ui.Click(form, "btnBTWiz");

				Assert.Equal("Please use the port COM77.", boxes.Last());
				Assert.True(Item((ListView)Ui.Field(form, "lvwPorts"), "COM77").Selected);
				BTDevice phone = BTDevice.FindDevice("Phone");
				Assert.Equal("Serial Port", phone.FindService(BTHelper.GuidSPP).Name);
				Assert.Equal(BTHelper.GuidDUN, phone.FindService("Dial-up Networking").Guid);
				((BTHelper)Ui.Field(form, "btHelper")).GetApplicationState(phone, "Serial Port");
				Assert.Equal(0, phone.FindService("Serial Port").OpParam);

				// Cancelling adds no box: the count stays at the start box plus the COM77 box.
				Ui.Pick = null;
				Ui.Click(form, "btnBTWiz");
				Assert.Equal(2, boxes.Count);
				Ui.Pick = "Headset";
				Ui.Click(form, "btnBTWiz");
				Assert.Equal("The device offers no serial port and no dial-up networking service.", boxes.Last());
				form.Close();
			});
		}

		[Fact]
		public void WithTheRadioDownTheWizardIsHidden()
		{
			Ui.Run(() =>
			{
				// The device list is pointed at a name with '.absent' appended only while the form
				// starts, then restored for later tests.
				string devices = Environment.GetEnvironmentVariable("BTSTACK_DEVICES");
				Environment.SetEnvironmentVariable("BTSTACK_DEVICES", devices + ".absent");
				var boxes = new System.Collections.Generic.List<string>();
				Form1 form = Start(boxes, null);
				Environment.SetEnvironmentVariable("BTSTACK_DEVICES", devices);
				Assert.StartsWith("The Bluetooth stack is not running.", boxes[0]);
				Assert.False(((Button)Ui.Field(form, "btnBTWiz")).Visible);
				form.Close();
			});
		}
	}

	/// <summary>PhoneTest while no Bluetooth stack process runs.</summary>
	[Collection("PhoneTest")]
	public class PhoneTestWithoutStackTests
	{
		[Fact]
		public void AStackConfigurationWithoutItsProcessLeavesTheWizardDisabled()
		{
			// Waits up to 5 s for any BtTray process to end. Then creates the Serialcomm and
			// Applications keys, so a stack configuration exists without its process, which must
			// leave the wizard button disabled.
			for (int i = 0; i < 100 && Process.GetProcessesByName("BtTray").Length > 0; i++)
				Thread.Sleep(50);
			Assert.Empty(Process.GetProcessesByName("BtTray"));
			Registry.LocalMachine.CreateSubKey(PhoneOnCom77.SerialComm).Close();
			Registry.LocalMachine.CreateSubKey(@"Software\Widcomm\BTConfig\Applications").Close();
			Ui.Run(() =>
			{
				Form1 form = PhoneTestTests.Start(new System.Collections.Generic.List<string>(), null);
				Assert.False(((Button)Ui.Field(form, "btnBTWiz")).Enabled);
				form.Close();
			});
		}

		[Fact]
		public void Rc2TextReadsBackAsStandardCbcDataWithAZeroIV()
		{
			// The type is found by full name; the static EncryptStringRC2 output is compared, as
			// uppercase hex without dashes, with the fixed text, and DecryptStringRC2 turns that
			// hex text back into the plain text.
			Type crypting = typeof(Form1).Assembly.GetType("VelmeLix.NET.Crypting");
			// RC2-CBC of the text, key MD5("secret"), IV 0, as `openssl enc -rc2-cbc` writes it.
			const string cbc = "62F7BEC2205E866E35E121B949884E50BA9A86EF9A25807F";
			byte[] encrypted = (byte[])crypting.GetMethod("EncryptStringRC2").Invoke(null, new object[] { "Port COM5 at 19200 baud", "secret" });
			Assert.Equal(cbc, BitConverter.ToString(encrypted).Replace("-", ""));
			Assert.Equal("Port COM5 at 19200 baud", crypting.GetMethod("DecryptStringRC2").Invoke(null, new object[] { cbc, "secret" }));
		}
	}

	[Collection("PhoneTest")]
	public class LanleVoTests
	{
		[Fact]
		public void BTDeviceReadsRawBytesAndKeepsOneEntryPerAddress()
		{
			// The raw name is a 248-byte buffer; the text is written in code page 1252 and the
			// rest stays zero.
			byte[] name = new byte[248];
			System.Text.Encoding.GetEncoding(1252).GetBytes("H\u00e4ndy").CopyTo(name, 0);
			// The class bytes come low byte first: 0c 02 5a reads as 0x5a020c. The address bytes
			// print in order as uppercase hex.
			BTDevice device = new BTDevice(new byte[] { 0x00, 0x1a, 0x2b, 0x3c, 0x4d, 0x5e }, name, new byte[] { 0x0c, 0x02, 0x5a });
			Assert.Equal("H\u00e4ndy", device.NameString);
			Assert.Equal("00:1A:2B:3C:4D:5E", device.BDAString);
			Assert.Equal(0x5a020c, device.BDADevClassInt);
			Assert.Equal(BTMajorDevClass.Phone, device.DevClassMajor);
			Assert.Equal(BTMinorDevClassPhone.Smartphone, device.DevClassPhone);

			// Add returns the entry already listed for an address, even for a new object built
			// from the same address in lower case.
			Assert.Same(device, BTDevice.Add(device));
			Assert.Same(device, BTDevice.Add(new BTDevice(BTDevice.GetBDA("00:1a:2b:3c:4d:5e"))));
			Assert.Same(device, BTDevice.FindDevice("H\u00e4ndy"));
			// A partial address gives null.
			Assert.Null(BTDevice.GetBDA("00:1a:2b"));
			device.NameString = "Tel";
			Assert.Equal("Tel", device.NameString);
			// Setting NameString keeps the raw buffer at 248 bytes.
			Assert.Equal(248, device.Name.Length);
			Assert.Same(device, BTDevice.FindDevice("Tel"));
			BTDevice.Remove(device);
			Assert.Null(BTDevice.FindDevice("Tel"));

			// A connected device the stack holds no link key for is not paired.
			new BTGapSink().DeviceFound(new byte[] { 0, 1, 2, 3, 4, 5 }, new byte[3], new byte[248], 1);
			BTDevice found = (BTDevice)BTDevice.BTDevices()["00:01:02:03:04:05"];
			// Removed before the asserts, so a failing assert leaves the static list as it was.
			BTDevice.Remove(found);
			Assert.True(found.Connected);
			Assert.False(found.IsPaired);
		}
}
}
