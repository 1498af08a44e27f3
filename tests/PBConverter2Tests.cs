/*
 * Tests the phone-book converter's Form1 in a program folder set up per test with its config file.
 * Each test starts the form, feeds it the CSV below through the input text box or the open dialog,
 * and reads its list views, check box and separator combo box; private fields and handlers are
 * reached through ProgramFolder, whose Answer is set before each call that shows a dialog. Dispose
 * closes the last form a test started. The assignment format joins column numbers and literals,
 * "1+ +2" meaning column 1, a space, column 2.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PBConverter2;
using Xunit;

namespace Suite.Tests
{
	/// <summary>
	/// Shares the Program folder collection, so it does not run alongside other tests of that
	/// collection.
	/// </summary>
	[Collection("Program folder")]
	public class PBConverter2Tests : System.IDisposable
	{
		/// <summary>
		/// Row 1 has a quoted name with commas and numbers with spaces, brackets, slash and dash;
		/// row 2 lacks mobile and mail; row 3 is all empty and yields no phone-book entry.
		/// </summary>
		const string Csv = "Id,First,Last,Mobile,Work,Mail\n"
			+ "1,\"Doe, Jr., Sr.\",John,+49 (170) 123-45,030/999 00,john-doe@ex.org\n"
			+ "2,Roe,Jane,,0171 555,\n"
			+ "3,,,,,\n";

		readonly string dir;
		readonly string csv;
		Form1 form;

		public PBConverter2Tests()
		{
			// Each test gets its own folder from ProgramFolder.Make, with the PhoneBooks folder
			// that the build writes VelmeLix.PB.xml into.
			dir = ProgramFolder.Make("PBConverter.Config.xml");
			Directory.CreateDirectory(Path.Combine(dir, "PhoneBooks"));
			csv = Path.Combine(dir, "contacts.csv");
			File.WriteAllText(csv, Csv);
		}

		public void Dispose()
		{
			// form holds only the last form started; tests that start another dispose the earlier
			// one themselves.
			if (form != null) form.Dispose();
		}

		Form1 Start()
		{
			form = new Form1();
			form.Show();
			return form;
		}

		T Get<T>(string name) { return ProgramFolder.Field<T>(form, name); }
		object Call(string name, params object[] args) { return ProgramFolder.Call(form, name, args); }
		/// <summary>
		/// Row gives the text of every subitem of a list row, column 0 included.
		/// </summary>
		string[] Row(string list, int row) { return Get<ListView>(list).Items[row].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray(); }
		string[] Headers(string list) { return Get<ListView>(list).Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray(); }

		/// <summary>
		/// Finds the assignment dialog's text boxes by position: 0 Name, 1 Mobile, 2 Work, 3 Home,
		/// as the header checks show.
		/// </summary>
		static TextBox Format(Form dialog, int field) { return dialog.Controls.OfType<TextBox>().ElementAt(field); }

		void Open(string path)
		{
			Get<TextBox>("txtInputFile").Text = path;
			// Sending Enter as a KeyPress makes the form read the typed path, without the open
			// dialog.
			Call("txtInputFile_KeyPress", null, new KeyPressEventArgs('\r'));
		}

		[Fact]
		public void StartLoadsTheSavedAssignment()
		{
			Start();
			// The assignment saved in the config: Name from columns 1 and 2 with a space, Mobile
			// 3, Work 4, EMail 5, and Home, Fax and Other empty.
			Assert.Equal(new[] { "Name: 1+ +2", "Mobile: 3", "Work: 4", "Home: ", "Fax: ", "Other: ", "EMail: 5" }, Headers("lvwAssign"));
			Assert.True(Get<CheckBox>("chkSkipFirstLine").Checked);
			Assert.Equal(0, Get<ComboBox>("cboSep").SelectedIndex);
		}

		[Fact]
		public void PickedFileIsReadWithQuotedCommasAndHeadersAndPreviewed()
		{
			Start();
			Get<OpenFileDialog>("dlgOpen").FileName = csv;
			ProgramFolder.Answer(DialogResult.OK);
			Call("btnSelInput_Click", null, null);
			// The first line is the header, so column 0 is titled "0: Id" and the three remaining
			// lines become rows; the quoted name keeps its commas, and "1+ +2" gives "Doe, Jr.,
			// Sr. John".
			Assert.Equal("0: Id", Headers("lvwData")[0]);
			Assert.Equal(3, Get<ListView>("lvwData").Items.Count);
			Assert.Equal(new[] { "1", "Doe, Jr., Sr.", "John", "+49 (170) 123-45", "030/999 00", "john-doe@ex.org" }, Row("lvwData", 0));
			Assert.Equal(new[] { "Doe, Jr., Sr. John", "+49 (170) 123-45", "030/999 00", "", "", "", "john-doe@ex.org" }, Row("lvwAssign", 0));
			Assert.True(Get<Button>("btnMake").Enabled);
		}

		[Fact]
		public void SeparatorAndSkipFlagRereadTheFile()
		{
			Start();
			File.WriteAllText(csv, "a;b\tc\n1;2\t3\n");
			Open(csv);
			// Unchecking the flag rereads the file: headers fall back to "Column 0", and with the
			// comma separator the whole line is one field; index 1 splits on ';' and index 2 on
			// tab, so the second row becomes "1;2" and "3".
			Get<CheckBox>("chkSkipFirstLine").Checked = false;
			Assert.Equal("Column 0", Headers("lvwData")[0]);
			Assert.Equal(new[] { "a;b\tc" }, Row("lvwData", 0));
			Get<ComboBox>("cboSep").SelectedIndex = 1;
			Assert.Equal(new[] { "a", "b\tc" }, Row("lvwData", 0));
			Get<ComboBox>("cboSep").SelectedIndex = 2;
			Assert.Equal(new[] { "1;2", "3" }, Row("lvwData", 1));
		}

		[Fact]
		public void FieldAssignmentIsEditedAndCancelKeepsIt()
		{
			Start();
			Open(csv);
			ProgramFolder.Answer(DialogResult.OK, f =>
			{
				Assert.Equal("1+ +2", Format(f, 0).Text);
				Format(f, 0).Text = "2+, +1";
				Format(f, 2).Text = "";
				Format(f, 3).Text = "4";
			});
			Call("btnEditAssign_Click", null, null);
			Assert.Equal(new[] { "Name: 2+, +1", "Mobile: 3", "Work: ", "Home: 4", "Fax: ", "Other: ", "EMail: 5" }, Headers("lvwAssign"));
			Assert.Equal("John, Doe, Jr., Sr.", Row("lvwAssign", 0)[0]);
			Assert.True(Get<bool>("m_fIsDirty"));
			ProgramFolder.Answer(DialogResult.Cancel, f => Format(f, 0).Text = "0");
			Call("btnEditAssign_Click", null, null);
			Assert.Equal("Name: 2+, +1", Headers("lvwAssign")[0]);
		}

		[Fact]
		public void BuildWritesOneEntryPerNumberWithTheMailIntact()
		{
			Start();
			Open(csv);
			ProgramFolder.Answer(DialogResult.OK);
			Call("btnMake_Click", null, null);
			// One entry per non-empty number or mail, typed /M, /W or /@; numbers lose spaces,
			// brackets, slash and dash, and row 3 adds nothing.
			var doc = new XmlDocument();
			doc.Load(Path.Combine(dir, "PhoneBooks", "VelmeLix.PB.xml"));
			var entries = doc.SelectNodes("/PhoneBook/PhoneBookEntry").Cast<XmlNode>()
				.Select(e => e["Name"].InnerText + "|" + e["Number"].InnerText + "|" + e["Type"].InnerText);
			Assert.Equal(new[] { "Doe, Jr., Sr. John|+4917012345|/M", "Doe, Jr., Sr. John|03099900|/W", "Doe, Jr., Sr. John|john-doe@ex.org|/@", "Roe Jane|0171555|/W" }, entries);
		}

		[Fact]
		public void ExitSavesTheAssignmentSeparatorAndSkipFlagForTheNextStart()
		{
			Start();
			Get<CheckBox>("chkSkipFirstLine").Checked = false;
			Get<ComboBox>("cboSep").SelectedIndex = 2;
			ProgramFolder.Answer(DialogResult.OK, f => Format(f, 1).Text = "0");
			Call("btnEditAssign_Click", null, null);
			ProgramFolder.Answer(DialogResult.Cancel);
			// Closing with the question cancelled keeps the form open; answering Yes saves, and a
			// new form reads back the unchecked flag, the tab separator and Mobile from column 0.
			form.Close();
			Assert.True(form.Visible);
			ProgramFolder.Answer(DialogResult.Yes);
			form.Close();
			form.Dispose();
			Start();
			Assert.False(Get<CheckBox>("chkSkipFirstLine").Checked);
			Assert.Equal(2, Get<ComboBox>("cboSep").SelectedIndex);
			Assert.Equal("Mobile: 0", Headers("lvwAssign")[1]);
		}

		[Fact]
		public void ExitWithoutAConfigSavesNothing()
		{
			File.Delete(Path.Combine(dir, "PBConverter.Config.xml"));
			// Starting without a config shows a dialog, answered OK, and leaves no separator
			// selected; closing with Yes afterwards writes no config.
			ProgramFolder.Answer(DialogResult.OK);
			Start();
			Assert.Equal(-1, Get<ComboBox>("cboSep").SelectedIndex);
			ProgramFolder.Answer(DialogResult.OK, f => Format(f, 0).Text = "1");
			Call("btnEditAssign_Click", null, null);
			ProgramFolder.Answer(DialogResult.Yes);
			form.Close();
			Assert.False(form.Visible);
			Assert.False(File.Exists(Path.Combine(dir, "PBConverter.Config.xml")));
		}

		[Fact]
		public void SetupStringJoinsColumnsAndLiterals()
		{
			Start();
			var item = new ListViewItem(new[] { "a", " b\"", "c" });
			// Column 1, a space, b and a quote, is trimmed to b and the literal space kept; the
			// text \n turns into a line break and -1 stays literal; column 3 lies past the three
			// subitems, which gives null.
			Assert.Equal("b c", Call("SetupString", new[] { "1", " ", "2" }, item.SubItems));
			Assert.Equal("c\n-1", Call("SetupString", new[] { "2", "\\n", "-1" }, item.SubItems));
			Assert.Null(Call("SetupString", new[] { "0", "3" }, item.SubItems));
		}

		[Fact]
		public void FiltersProtectQuotedCommasAndStripNumberSeparators()
		{
			Start();
			// Commas inside quotes become the character \x1A so they no longer split fields, and
			// an unclosed quote gives null; FilterNumber keeps only the plus and digits, "+49
			// (0)30/123-4,5" giving "+4903012345".
			Assert.Equal("1,\"a\x1A b\x1A c\",\"d\x1A e\",f", Call("FilterComma", "1,\"a, b, c\",\"d, e\",f"));
			Assert.Null(Call("FilterComma", "1,\"a, b"));
			Assert.Equal("+4903012345", Call("FilterNumber", "+49 (0)30/123-4,5"));
		}

		[Fact]
		public void ConfigSeparatorTextsSelectTheirEntries()
		{
			string config = Path.Combine(dir, "PBConverter.Config.xml");
			// The config's separator text picks the combo entry: ';' 1, tab 2, newline 3, '|' 4,
			// the escapes written as text; m_sSeparator is read afterwards from the last, disposed
			// form and is still "|".
			foreach (var sep in new[] { new { Text = ";", Index = 1 }, new { Text = "\\t", Index = 2 }, new { Text = "\\n", Index = 3 }, new { Text = "|", Index = 4 } })
			{
				File.WriteAllText(config, "<PBConverter><Separator>" + sep.Text + "</Separator></PBConverter>");
				Start();
				Assert.Equal(sep.Index, Get<ComboBox>("cboSep").SelectedIndex);
				form.Dispose();
			}
			Assert.Equal("|", Get<string>("m_sSeparator"));
		}
	}
}
