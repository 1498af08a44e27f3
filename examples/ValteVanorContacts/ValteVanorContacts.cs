using System;
using System.Data;
using ValteVanor;
using PhoneConnectivity;

namespace ValteVanorContacts
{
	/// <summary>
	/// Does a host's part for ValteVanor against the stand-in of the phone connectivity layer:
	/// points ValteVanor at the stand-in, attaches a phone "Example Phone" whose contacts come
	/// from the given file, lists the connected phones, opens the named phone's contacts, prints
	/// them as rows and as XML, then detaches the phone.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1 || args.Length > 2)
			{
				Console.Error.WriteLine("usage: ValteVanorContacts <contacts file> [<phone name>]");
				return 2;
			}
			Environment.SetEnvironmentVariable("VALTEVANBAL_APPLICATION", "PhoneConnectivity.BALApplication, PhoneConnectivity");
			FendetiaContacts contacts = new FendetiaContacts();
			contacts.DeviceListChanged += delegate { Console.WriteLine("device list changed: " + contacts.ConnectedDevices + " phone(s) connected"); };

			BALApplication.Attach("phone-1", "Example", "Phone", args[0]);
			foreach (FendetiaDevice device in FendetiaDevice.Devices().Values)
				Console.WriteLine("connected: " + device.Name + " [" + device + "]");

			string name = args.Length > 1 ? args[1] : "Example Phone";
			OpenContactsResult result = contacts.OpenContacts(name);
			Console.WriteLine("open contacts of " + name + ": " + result);
			if (result == OpenContactsResult.DBOpened)
			{
				DataSet set = new DataSet("Contacts");
				DataTable table = set.Tables.Add("Contact");
				table.Columns.Add("Name");
				table.Columns.Add("Number");
				table.Columns.Add("Type");
				string xml = contacts.GetContacts(ref table);
				foreach (DataRow row in table.Rows)
					Console.WriteLine(row["Type"] + "\t" + row["Number"] + "\t" + row["Name"]);
				Console.WriteLine(xml);
			}

			BALApplication.Detach("phone-1");
			return result == OpenContactsResult.DBOpened ? 0 : 1;
		}
	}
}
