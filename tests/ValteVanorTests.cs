/*
 * Checks the ValteVanor device and contact code against the phone connectivity layer named by
 * VALTEVANBAL_APPLICATION. In that layer, BALApplication.Attach adds a device with an id, maker,
 * model and optional contacts file, and Detach removes it. Every test that attaches a device
 * detaches it in finally, so the next test starts with no devices. ConnTools' byte writers and
 * readers and FendetiaContacts' field-template parsing are checked on hand-built byte lists.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using PhoneConnectivity;
using ValteVanor;
using Xunit;

namespace Suite.Tests
{
	/// <summary>ValteVanor against the stand-in of the phone connectivity layer.</summary>
	public class ValteVanorTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so the variable is set before any ValteVanor
		/// object in every test.
		/// </summary>
		public ValteVanorTests()
		{
			Environment.SetEnvironmentVariable("VALTEVANBAL_APPLICATION", "PhoneConnectivity.BALApplication, PhoneConnectivity");
		}

		/// <summary>
		/// Each line of the file is one semicolon-separated record, and the first line names the
		/// fields.
		/// </summary>
		static string ContactsFile(params string[] lines)
		{
			string file = Path.Combine(TestFolder.Make(), "contacts.txt");
			File.WriteAllLines(file, lines);
			return file;
		}

		/// <summary>The layer's event providers (ValteVanBAL, ValteVan) take a remove of a handler that was never added as a no-op.</summary>
		[Fact]
		public void EventProvidersIgnoreARemoveBeforeAnyAdd()
		{
			// Each pair is an assembly-qualified type name and the remove accessor to call.
			foreach (string[] call in new[] {
				new[] { "ValteVan.ISCEvents_EventProvider, ValteVan", "remove_DeviceCopyStorageFileComplete" },
				new[] { "ValteVanBAL.ISCBALSequentialStreamSink_EventProvider, ValteVanBAL", "remove_OnWrite" },
				new[] { "ValteVanBAL.ISCBALSequentialStreamSink_EventProvider, ValteVanBAL", "remove_OnRead" },
				new[] { "ValteVanBAL.ISCBALEvents_EventProvider, ValteVanBAL", "remove_OnDeviceListChanged" } })
			{
				Type provider = Type.GetType(call[0], true);
				// Each provider's constructor takes one argument, and null is passed for it.
				object instance = Activator.CreateInstance(provider, new object[] { null });
				// Invoke wraps any exception in TargetInvocationException, so a remove that throws
				// fails the test.
				provider.GetMethod(call[1]).Invoke(instance, new object[] { null });
			}
		}

		[Fact]
		public void DeviceListFollowsAttachAndDetach()
		{
			ValteVanorBase vv = new ValteVanorBase();
			int changes = 0;
			vv.DeviceListChanged += delegate { changes++; };

			// Attaching raises DeviceListChanged once, which is why changes goes to 1.
			BALApplication.Attach("dl-1", "Maker", "One", null);
			try
			{
				Assert.Equal(1, changes);
				Assert.Equal(1, vv.ConnectedDevices);
				// A device is looked up by maker and model joined with one space.
				Assert.Equal("dl-1", FendetiaDevice.Get("Maker One").Id);
				Assert.Null(FendetiaDevice.Get("Maker Two"));
			}
			finally
			{
				// Detaching in finally removes the device even if an assertion above fails.
				BALApplication.Detach("dl-1");
			}
			// Detaching raises a second change, and the count of connected devices drops back to
			// 0.
			Assert.Equal(2, changes);
			Assert.Equal(0, vv.ConnectedDevices);
		}

		[Fact]
		public void OpenContactsGivesEachResult()
		{
			FendetiaContacts contacts = new FendetiaContacts();
			// With no device attached the result is NoDevices; once devices exist, a name that
			// matches none gives DeviceNotConnected.
			Assert.Equal(OpenContactsResult.NoDevices, contacts.OpenContacts("Maker One"));

			BALApplication.Attach("oc-1", "Maker", "One", ContactsFile("First;Last", "Ann;Berg"));
			BALApplication.Attach("oc-2", "Maker", "NoContacts", null);
			BALApplication.Attach("oc-3", "Maker", "NoFile", Path.Combine(TestFolder.Make(), "missing.txt"));
			try
			{
				Assert.Equal(OpenContactsResult.DeviceNotConnected, contacts.OpenContacts("Maker Two"));
				Assert.Equal(OpenContactsResult.NoService, contacts.OpenContacts("Maker NoContacts"));
				// The phone answers the open with an error reply: a failure, and no stream to read.
				Assert.Equal(OpenContactsResult.NoService, contacts.OpenContacts("Maker NoFile"));
				DataTable table = null;
				// After a failed open, GetContacts gives null, even with a null table.
				Assert.Null(contacts.GetContacts(ref table));
				// The good device opens after the failures, so a failed open doesn't block a later
				// one on the same object.
				Assert.Equal(OpenContactsResult.DBOpened, contacts.OpenContacts("Maker One"));
			}
			finally
			{
				BALApplication.Detach("oc-1");
				BALApplication.Detach("oc-2");
				BALApplication.Detach("oc-3");
			}
		}

		[Fact]
		public void GetContactsGivesOneRowPerNumberWithItsType()
		{
			// Seven contacts, more than one batch of the phone's.
			BALApplication.Attach("gc-1", "Maker", "One", ContactsFile(
				"First;Last;Mobile;Home;Work;Fax;Other;Email",
				"Ann;Berg;070-1;08-2;08-3;08-4;073-5;ann@example.org",
				";;0000;;;;;",
				"Bo;;0701;;;;;",
				";Dahl;;;031-5;;;",
				"C;;1;;;;;", "D;;2;;;;;", "E;;3;;;;;"));
			try
			{
				FendetiaContacts contacts = new FendetiaContacts();
				Assert.Equal(OpenContactsResult.DBOpened, contacts.OpenContacts("Maker One"));
				// The columns are added in the Name, Number, Type order that the rows below are
				// read back in.
				DataSet set = new DataSet("Contacts");
				DataTable table = set.Tables.Add("Contact");
				table.Columns.Add("Name");
				table.Columns.Add("Number");
				table.Columns.Add("Type");

				string xml = contacts.GetContacts(ref table);

				StringBuilder rows = new StringBuilder();
				foreach (DataRow row in table.Rows)
					rows.Append(row["Name"] + "|" + row["Number"] + "|" + row["Type"] + "\n");
				// Ann's six numbers come out in the order /M /H /W /F /O /@, with the name as
				// "First Last". The nameless ";;0000" record gives no row, ";Dahl" uses the last
				// name alone, and C, D, E come after the batch boundary.
				Assert.Equal(
					"Ann Berg|070-1|/M\nAnn Berg|08-2|/H\nAnn Berg|08-3|/W\nAnn Berg|08-4|/F\nAnn Berg|073-5|/O\nAnn Berg|ann@example.org|/@\n" +
					"Bo|0701|/M\nDahl|031-5|/W\nC|1|/M\nD|2|/M\nE|3|/M\n", rows.ToString());
				// The email address goes into the XML under a Number element.
				Assert.Contains("<Number>ann@example.org</Number>", xml);
			}
			finally
			{
				BALApplication.Detach("gc-1");
			}
		}

		[Fact]
		public void ConnToolsReadsWhatItWrites()
		{
			ArrayList list = new ArrayList();
			// Each Write call appends bytes to the list passed by ref.
			ConnTools.WriteInt32(-2, ref list);
			ConnTools.WriteInt16(-3, ref list);
			ConnTools.WriteUint16(65000, ref list);
			ConnTools.WriteInt8(200, ref list);
			ConnTools.WriteASCIIData("abc", ref list);
			ConnTools.WriteUNCData("Åsa", ref list);
			ConnTools.WriteDateTime(false, new DateTime(2020, 3, 15, 10, 20, 30), ref list);
			ConnTools.WriteDateTime(true, DateTime.Now, ref list);
			byte[] bytes = ConnTools.ToByteArr(ref list);

			int pos = 0;
			// ToByteArr puts the list's byte count in front as an Int32, so the first value read
			// back is list.Count.
			Assert.Equal(list.Count, ConnTools.ReadInt32(ref bytes, ref pos));
			Assert.Equal(-2, ConnTools.ReadInt32(ref bytes, ref pos));
			Assert.Equal(-3, ConnTools.ReadInt16(ref bytes, ref pos));
			Assert.Equal(65000, ConnTools.ReadUint16(ref bytes, ref pos));
			// WriteInt8(200) reads back as 200, so the byte is handled as unsigned.
			Assert.Equal(200, ConnTools.ReadInt8(ref bytes, ref pos));
			StringBuilder text;
			ConnTools.ReadASCIIData(ref bytes, ref pos, out text);
			Assert.Equal("abc", text.ToString());
			ConnTools.ReadUNCData(ref bytes, ref pos, out text);
			Assert.Equal("Åsa", text.ToString());
			// The date written with false starts with the year as an Int16.
			Assert.Equal(2020, ConnTools.ReadInt16(ref bytes, ref pos));
			// The next 12 bytes are month, day, hour, minute and second, then zeros. Month and day
			// count from zero: March 15 gives 2 and 14.
			Assert.Equal(new byte[] { 2, 14, 10, 20, 30, 0, 0, 0, 0, 0, 0, 0 }, new ArraySegment<byte>(bytes, pos, 12));
			// Nothing follows those 12 bytes, so the WriteDateTime call with true adds no bytes.
			Assert.Equal(bytes.Length, pos + 12);
			pos = 0;
			byte[] uint32 = { 0xFE, 0xFF, 0xFF, 0xFF };
			// The bytes are little-endian: FE FF FF FF reads back as 0xFFFFFFFE.
			Assert.Equal(0xFFFFFFFEu, ConnTools.ReadUInt32(ref uint32, ref pos));
		}

		[Fact]
		public void FieldTemplatesParseUntilNegativeId()
		{
			ArrayList list = new ArrayList();
			// Template layout: the id, then type Int32s up to -1, then the mapping Int32 and a UNC
			// label. A further -1 in the id's place ends the list.
			ConnTools.WriteInt32(3, ref list);
			ConnTools.WriteInt32(0x1000130E, ref list);
			ConnTools.WriteInt32(0x10003E71, ref list);
			ConnTools.WriteInt32(-1, ref list);
			ConnTools.WriteInt32(7, ref list);
			ConnTools.WriteUNCData("Mobile", ref list);
			ConnTools.WriteInt32(-1, ref list);
			// The bytes are taken straight from the list, without the count prefix that ToByteArr
			// adds.
			byte[] bytes = (byte[])list.ToArray(typeof(byte));

			int pos = 0;
			ArrayList fields = new ArrayList();
			new FendetiaContacts().ReadFieldTemplates(ref bytes, ref pos, ref fields);

			ContactField field = Assert.IsType<ContactField>(Assert.Single(fields));
			Assert.Equal(3, field.Id);
			Assert.Equal(new object[] { 0x1000130E, 0x10003E71 }, field.Type.ToArray());
			Assert.Equal(7, field.Mapping);
			Assert.Equal("Mobile", field.Label);
			// Parsing stops after the closing -1, so one field is read and the position reaches
			// the end.
			Assert.Equal(bytes.Length, pos);
		}
	}
}
