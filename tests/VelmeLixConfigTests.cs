/*
 * Drives frmMain, the configurator form, in a fresh program folder holding copies of its config,
 * tag descriptions, English texts and icons. Private controls, fields and handlers are reached by
 * reflection through ProgramFolder. A test builds the form with Start, selects tree nodes by
 * slash-separated path, acts through menus, handlers or dialog answers, and then checks the
 * in-memory XmlDocument, the isDirty flag or the saved file. ProgramFolder.Answer must be queued
 * before the call that opens the dialog, because it closes the next modal form on idle.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using VelmeLixConfig;
using Xunit;

namespace Suite.Tests
{
	/// <summary>
	/// xUnit never runs classes in the same collection at the same time, which matters because Make
	/// changes the process-wide startup folder.
	/// </summary>
	[Collection("Program folder")]
	public class VelmeLixConfigTests : System.IDisposable
	{
		readonly string dir;
		frmMain form;

		public VelmeLixConfigTests()
		{
			// The form reads its files from this folder, and btnSave writes the config back into
			// it.
			dir = ProgramFolder.Make("VelmeLix.Config.xml", "VelmeLix.Tags.xml", "Localization/Configurator/en-EN.xml", "icons/comm.png", "icons/skin.png");
		}

		public void Dispose()
		{
			// form stays null when a test fails before Start.
			if (form != null) form.Dispose();
		}

		frmMain Start(params string[] args)
		{
			// Storing the form lets Get, Call and Dispose act on it; args passes the culture name.
			form = new frmMain(args);
			form.Show();
			return form;
		}

		T Get<T>(string name) { return ProgramFolder.Field<T>(form, name); }
		object Call(string name, params object[] args) { return ProgramFolder.Call(form, name, args); }

		TreeNode Select(string path)
		{
			TreeView tree = Get<TreeView>("tvwMain");
			// When the path isn't found the root is selected instead, so a wrong path gives the
			// root node and no error.
			if (!(bool)Call("FindNode", tree.Nodes[0], path)) tree.SelectedNode = tree.Nodes[0];
			return tree.SelectedNode;
		}

		XmlDocument Doc { get { return Get<XmlDocument>("configurationXml"); } }
		/// <summary>
		/// Saved reloads from disk on each use, so it shows only what btnSave has written.
		/// </summary>
		XmlDocument Saved { get { var doc = new XmlDocument(); doc.Load(Path.Combine(dir, "VelmeLix.Config.xml")); return doc; } }
		bool Dirty { get { return Get<bool>("isDirty"); } }
		/// <summary>
		/// A separator item has the text "-".
		/// </summary>
		string[] Items(string menu) { return Get<ContextMenu>(menu).MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray(); }
		void Click(string menu, string text) { Get<ContextMenu>(menu).MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick(); }

		[Fact]
		public void StartShowsTheTreeWithIconsDescriptionsAndTexts()
		{
			Start();
			TreeNode root = Get<TreeView>("tvwMain").Nodes[0];
			Assert.Equal("VelmeLix", root.Text);
			Assert.Equal(new[] { "Communication", "Design", "Other", "Skins" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal(1, root.Nodes[0].ImageIndex);
			// A node's text is the element name, two spaces, then its id attribute in brackets.
			Assert.Equal("Skin  [Blue]", root.Nodes[3].Nodes[0].Text);
			Assert.Equal(2, root.Nodes[3].Nodes[0].ImageIndex);
			Assert.Equal("VelmeLix Configurator", form.Text);
			Assert.Equal("&Save", Get<Button>("btnSave").Text);
			Assert.Equal("Save the configuration", Get<ToolTip>("ttpMain").GetToolTip(Get<Button>("btnSave")));
			Select("VelmeLix/Design");
			Assert.Equal("Design settings", Get<Label>("lblDesc").Text);
		}

		[Fact]
		public void CultureSectionsFallBackToTheNeutralOneAndTextsToEnglish()
		{
			File.Copy(Path.Combine(dir, "Localization/Configurator/en-EN.xml"), Path.Combine(dir, "Localization/Configurator/de-DE.xml"));
			string tags = Path.Combine(dir, "VelmeLix.Tags.xml");
			// This adds a de-DE section that describes only Design, as "Aussehen", with Sound as
			// its one child.
			File.WriteAllText(tags, File.ReadAllText(tags).Replace("</Tags>", "<Culture id=\"de-DE\"><VelmeLix><Design>Aussehen\n<Sound /></Design></VelmeLix></Culture></Tags>"));
			Start("de-DE");
			Select("VelmeLix/Design");
			Assert.Equal("Aussehen", Get<Label>("lblDesc").Text);
			// Under de-DE the append menu for Design offers only the child that the de-DE section
			// lists.
			Assert.Equal(new[] { "Sound", "-", "Free text" }, Items("mnuPopupAppend"));
			Select("VelmeLix/Communication");
			// Communication isn't in the de-DE section, so its text falls back to the English
			// "Communication settings".
			Assert.Equal("Communication settings", Get<Label>("lblDesc").Text);
			// Only the latest form is disposed at the end, so the first one is disposed here.
			form.Dispose();
			Start("xx-XX");
			// An unknown culture falls back to en-EN for both the culture field and the button
			// texts.
			Assert.Equal("en-EN", Get<string>("currentCulture"));
			Assert.Equal("&Save", Get<Button>("btnSave").Text);
		}

		[Fact]
		public void EachDirectiveGivesItsEditor()
		{
			Start();
			ComboBox combo = Get<ComboBox>("cboOptions");
			NumericUpDown spin = Get<NumericUpDown>("spnValue");
			Select("VelmeLix/Communication/Port");
			Assert.True(combo.Visible);
			// The second option carries a note after a no-break space; choosing it stores only
			// "COM2" in the content box.
			Assert.Equal(new[] { "COM1", "COM2\u00A0(USB)", "COM3" }, combo.Items.Cast<string>());
			Assert.Equal(0, combo.SelectedIndex);
			Select("VelmeLix/Design/ActiveSkin");
			// The skin list offers the one skin id in the config, Blue.
			Assert.Equal(new[] { "Blue" }, combo.Items.Cast<string>());
			Select("VelmeLix/Design/ShowTray");
			Assert.Equal(new[] { "True", "False" }, combo.Items.Cast<string>());
			Assert.Equal(0, combo.SelectedIndex);
			Select("VelmeLix/Design/Transparency");
			Assert.True(spin.Visible && !combo.Visible);
			// The Transparency spinner shows value 75, maximum 100 and step 5.
			Assert.Equal(new[] { 75m, 100m, 5m }, new[] { spin.Value, spin.Maximum, spin.Increment });
			Select("VelmeLix/Design/BackColor");
			// BackColor is edited as free text, and Sound adds a file button.
			Assert.True(Get<TextBox>("txtContent").Visible && !spin.Visible && !Get<Button>("btnFile").Visible);
			Select("VelmeLix/Design/Sound");
			Assert.True(Get<Button>("btnFile").Visible);
		}

		[Fact]
		public void ContentEditsAreWrittenAndSaved()
		{
			Start();
			Select("VelmeLix/Communication/Port");
			Get<ComboBox>("cboOptions").SelectedIndex = 1;
			Assert.Equal("COM2", Get<TextBox>("txtContent").Text);
			Select("VelmeLix/Design/Transparency");
			Get<NumericUpDown>("spnValue").Value = 50;
			// The spinner value is written to the document by the time another node is selected,
			// so the document is dirty.
			Select("VelmeLix/Design");
			Assert.True(Dirty);
			// The handler is called by reflection with a null sender and null args; it writes the
			// file and clears isDirty.
			Call("btnSave_Click", null, null);
			Assert.False(Dirty);
			Assert.Equal("COM2", Saved.SelectSingleNode("//Port").InnerText);
			Assert.Equal("50", Saved.SelectSingleNode("//Transparency").InnerText);
		}

		[Fact]
		public void FilePickerStoresRelativePathsAndCancelKeepsTheContent()
		{
			Start();
			Select("VelmeLix/Design/Sound");
			Directory.CreateDirectory(Path.Combine(dir, "sounds"));
			File.WriteAllText(Path.Combine(dir, "sounds", "ring.wav"), "");
			Get<OpenFileDialog>("dlgOpen").FileName = Path.Combine(dir, "sounds", "ring.wav");
			// The answer is queued before the click, so the idle handler closes the file dialog
			// with OK.
			ProgramFolder.Answer(DialogResult.OK);
			Call("btnFile_Click", null, null);
			// A file under the program folder is stored as a path relative to that folder.
			Assert.Equal(Path.Combine("sounds", "ring.wav"), Get<TextBox>("txtContent").Text);
			Get<TextBox>("txtContent").Text = "beep.wav";
			ProgramFolder.Answer(DialogResult.Cancel);
			Call("btnFile_Click", null, null);
			Assert.Equal("beep.wav", Get<TextBox>("txtContent").Text);
			// A path outside the program folder comes back unchanged.
			Assert.Equal("/elsewhere/ring.wav", Call("GetRelPath", "/elsewhere/ring.wav"));
		}

		void RightClick(DataGrid grid, int row, int column)
		{
			// The click lands 2 pixels inside the cell's bounds.
			var bounds = grid.GetCellBounds(row, column);
			Call("grdAttribs_MouseDown", grid, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0));
		}

		[Fact]
		public void GridMenusAddAttributesAndValues()
		{
			Start();
			TreeNode skin = Select("VelmeLix/Skins/Skin  [Blue]");
			DataGrid grid = Get<DataGrid>("grdAttribs");
			Assert.True(grid.Visible);
			RightClick(grid, 0, 0);
			// A right-click in the name column offers attribute names; in the value column it
			// offers True and False.
			Assert.Equal(new[] { "default", "base" }, Items("mnuPopupGrid"));
			Click("mnuPopupGrid", "default");
			RightClick(grid, 2, 1);
			Assert.Equal(new[] { "True", "False" }, Items("mnuPopupGrid"));
			Click("mnuPopupGrid", "True");
			Get<System.Data.DataSet>("dsAttribs").Tables[0].Rows[0]["Value"] = "Red";
			// UpdateData writes the grid rows into the node's attributes and renames the tree node
			// from the new id.
			Call("UpdateData");
			XmlNode node = Doc.SelectSingleNode("//Skin");
			Assert.Equal("True", node.Attributes["default"].Value);
			Assert.Equal("Red", node.Attributes["id"].Value);
			Assert.Equal("Skin  [Red]", skin.Text);
		}

		[Fact]
		public void AppendChildTakesDescribedAndFreeTextNames()
		{
			Start();
			Select("VelmeLix/Design");
			// The described children of Design are listed first, then a separator and Free text.
			Assert.Equal(new[] { "ActiveSkin", "Transparency", "BackColor", "Sound", "ShowTray", "-", "Free text" }, Items("mnuPopupAppend"));
			Click("mnuPopupAppend", "Sound");
			// Appending Sound where one already exists adds a second one.
			Assert.Equal(2, Doc.SelectNodes("//Design/Sound").Count);
			Assert.True(Dirty);
			Select("VelmeLix/Other/LogFile");
			Assert.True(Get<Button>("btnAppendChild").Enabled);
			// Spaces, dots and colons are dropped from the name, so "My New.Item:1" becomes
			// MyNewItem1.
			ProgramFolder.Answer(DialogResult.OK, f => ((frmInput)f).Input = "My New.Item:1");
			Click("mnuPopupAppend", "Free text");
			// "1abc" is refused. The fill queues an OK answer for the dialog that follows it, and
			// no element is added.
			ProgramFolder.Answer(DialogResult.OK, f => { ((frmInput)f).Input = "1abc"; ProgramFolder.Answer(DialogResult.OK); });
			Click("mnuPopupAppend", "Free text");
			// Cancel adds nothing, whatever name was typed.
			ProgramFolder.Answer(DialogResult.Cancel, f => ((frmInput)f).Input = "Other");
			Click("mnuPopupAppend", "Free text");
			Assert.Equal("<MyNewItem1 />", Doc.SelectSingleNode("//LogFile").InnerXml);
		}

		[Fact]
		public void DeleteAfterCopyRefreshOrTheXmlTabKeepsTreeAndXmlTogether()
		{
			Start();
			TreeView tree = Get<TreeView>("tvwMain");
			Select("VelmeLix/Skins/Skin  [Blue]");
			Call("CopyItem");
			// Copying adds a second Skin and marks the document dirty.
			Assert.Equal(2, Doc.SelectNodes("//Skin").Count);
			Assert.True(Dirty);
			Call("DeleteItem");
			Assert.Equal(1, Doc.SelectNodes("//Skin").Count);
			Select("VelmeLix/Design/Sound");
			// After F5 refreshes the tree, the Delete key still removes the selected node from the
			// document.
			Call("tvwMain_KeyDown", tree, new KeyEventArgs(Keys.F5));
			Call("tvwMain_KeyDown", tree, new KeyEventArgs(Keys.Delete));
			Assert.Null(Doc.SelectSingleNode("//Sound"));
			Select("VelmeLix/Design/BackColor");
			TabControl tabs = Get<TabControl>("tabMain");
			tabs.SelectedIndex = 1;
			// The XML tab shows the document's current text.
			Assert.Contains("<Skin id=\"Blue\"", Get<TextBox>("txtXML").Text);
			tabs.SelectedIndex = 0;
			Call("DeleteItem");
			Assert.Null(Doc.SelectSingleNode("//BackColor"));
			// Design keeps three children once Sound and BackColor are gone, so the tree and the
			// document still match.
			Assert.Equal(3, tree.Nodes[0].Nodes[1].Nodes.Count);
		}

		[Fact]
		public void OpenAnotherConfigAndCancelKeepsTheCurrent()
		{
			Start();
			string other = Path.Combine(dir, "other.xml");
			File.WriteAllText(other, "<Other id=\"2\"><Item>x</Item></Other>");
			Get<OpenFileDialog>("dlgOpen").FileName = other;
			ProgramFolder.Answer(DialogResult.OK);
			Call("btnSelInput_Click", null, null);
			// The new root node takes its id, giving "Other  [2]", and lblText1 shows the file's
			// path.
			Assert.Equal("Other  [2]", Get<TreeView>("tvwMain").Nodes[0].Text);
			Assert.Equal(other, Get<Label>("lblText1").Text);
			Select("Other  [2]/Item");
			Call("DeleteItem");
			Get<OpenFileDialog>("dlgOpen").FileName = Path.Combine(dir, "VelmeLix.Config.xml");
			// With an unsaved change the file dialog gets OK, but the save prompt after it gets
			// Cancel, so the current config stays open.
			ProgramFolder.Answer(DialogResult.OK, f => ProgramFolder.Answer(DialogResult.Cancel));
			Call("btnSelInput_Click", null, null);
			Assert.Equal("Other  [2]", Get<TreeView>("tvwMain").Nodes[0].Text);
			ProgramFolder.Answer(DialogResult.Cancel);
			// Cancelling the file dialog keeps other.xml open, so the save below writes into it.
			Call("btnSelInput_Click", null, null);
			Call("btnSave_Click", null, null);
			Assert.DoesNotContain("Item", File.ReadAllText(other));
		}

		[Fact]
		public void ExitAsksToSaveChanges()
		{
			Start();
			Select("VelmeLix/Other");
			Call("DeleteItem");
			ProgramFolder.Answer(DialogResult.Cancel);
			form.Close();
			// Cancel on the save prompt keeps the form open.
			Assert.True(form.Visible);
			ProgramFolder.Answer(DialogResult.No);
			form.Close();
			Assert.False(form.Visible);
			// Answering No closes the form, and the saved file then lacks the deleted Other
			// section.
			Assert.Null(Saved.SelectSingleNode("//Other"));
		}
	}
}
