/*
 * Checks how contacts are read from an XML data file, whose path is held in the OUTLOOK_DATA
 * variable, into a phonebook table with Name, Number and Type columns. Reading goes two ways:
 * through the provider's InitializeProvider and GetPhoneBook pair, and straight through
 * zContacts.GetContacts, which fills the table by ref and returns XML text. OutlookHolds has to
 * run before any contacts are read, so the variable names that test's file. Table gives each test
 * an empty table built by the host's InitializePBEntries. Folder paths that don't resolve must
 * give null or false and add no rows.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Xunit;
using zOutlookTools;

namespace Suite.Tests
{
	public class PhonebookProviderTests
	{
		/// <summary>Points the Outlook stand-in at a data file holding one store "S" with a folder "C".</summary>
		static void OutlookHolds(string contacts)
		{
			// Each call writes into a new folder, so one test's data file never shows up in
			// another.
			string file = Path.Combine(TestFolder.Make(), "Outlook.xml");
			File.WriteAllText(file, "<Outlook><Store Name='S'><Folder Name='C'>" + contacts + "</Folder></Store></Outlook>");
			// The variable is process-wide, so the file set here is what the next read in this
			// process sees.
			Environment.SetEnvironmentVariable("OUTLOOK_DATA", file);
		}

		static DataTable Table()
		{
			PhonebookProviderHost.Phonebook book = new PhonebookProviderHost.Phonebook();
			book.InitializePBEntries();
			// The host builds the columns, so rows land in the same Name, Number, Type order the
			// provider fills.
			return book.PbEntries;
		}

		[Fact]
		public void TheProviderReadsTheFolderIntoTheHostPhonebook()
		{
			OutlookHolds("<Contact FullName='Jo' MobileTelephoneNumber='1' Email1Address='jo@x.org' /><Contact FullName='None' />");
			VelmeLix.PhonebookProvider.Outlook provider = new VelmeLix.PhonebookProvider.Outlook();
			Hashtable options = new Hashtable();
			options["UsesComm"] = true;
			PhonebookProviderHost.Phonebook book = new PhonebookProviderHost.Phonebook();
			book.FolderPath = "S\\C";

			Assert.True(provider.InitializeProvider(options));
			// InitializeProvider writes false back into the caller's hashtable, even though true
			// went in.
			Assert.Equal(false, options["UsesComm"]);
			Assert.True(provider.GetPhoneBook(book));
			// Jo gives two rows, mobile and email; the contact "None" has no number or address and
			// adds none.
			Assert.Equal(2, book.PbEntries.Rows.Count);
			// Row 0 is Jo's mobile, so row 1 is the email, with "/@" as its type code.
			Assert.Equal(new object[] { "Jo", "jo@x.org", "/@" }, book.PbEntries.Rows[1].ItemArray);

			book.FolderPath = "S\\Missing";
			// Both a folder missing from the store and a null path make GetPhoneBook give false.
			Assert.False(provider.GetPhoneBook(book));
			book.FolderPath = null;
			Assert.False(provider.GetPhoneBook(book));
		}

		[Fact]
		public void EachOutlookNumberKindGetsItsTypeCode()
		{
			OutlookHolds("<Contact FullName='A' MobileTelephoneNumber='1' HomeTelephoneNumber='2' BusinessTelephoneNumber='3'"
				+ " BusinessFaxNumber='4' OtherTelephoneNumber='5' Email1Address='6' />");
			DataTable table = Table();

			string xml = new zContacts("S\\C").GetContacts(ref table);

			// The rows come out in a fixed order of kinds: mobile /M, home /H, business /W,
			// business fax /F, other /O, email /@.
			Assert.Equal("/M /H /W /F /O /@", string.Join(" ", Array.ConvertAll(table.Select(), row => (string)row["Type"])));
			// The attribute values 1 to 6 read back in that same order, so each number keeps its
			// own type code.
			Assert.Equal("123456", string.Concat(Array.ConvertAll(table.Select(), row => (string)row["Number"])));
			Assert.Contains("<Type>/F</Type>", xml);
		}

		[Fact]
		public void AMissingStoreOrFolderAddsNoRowsAndGivesNull()
		{
			OutlookHolds("<Contact FullName='A' MobileTelephoneNumber='1' />");
			DataTable table = Table();

			Assert.Null(new zContacts("S\\Missing").GetContacts(ref table));
			Assert.Null(new zContacts("Missing\\C").GetContacts(ref table));
			// A path with no folder part after the store name also gives null.
			Assert.Null(new zContacts("S").GetContacts(ref table));

			// None of the three failed reads leaves a row behind in the shared table.
			Assert.Equal(0, table.Rows.Count);
		}

		[Fact]
		public void ADistributionListIsPassedOver()
		{
			OutlookHolds("<Contact FullName='A' MobileTelephoneNumber='1' /><DistList Name='L' /><Contact FullName='B' MobileTelephoneNumber='2' />");
			DataTable table = Table();

			Assert.NotNull(new zContacts("S\\C").GetContacts(ref table));
			// The DistList element yields no row, and the contacts on both sides of it are still
			// read in order.
			Assert.Equal("A B", string.Join(" ", Array.ConvertAll(table.Select(), row => (string)row["Name"])));
		}
	}
}
