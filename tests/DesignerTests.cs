/*
 * Tests of the skin designer's main window. Each DesignerScenarios method is run by name through
 * Designer.Run in a separate mono process hosting DesignerHost.exe, so a scenario's window, static
 * state and working directory end with that process; the xUnit theory only lists the names. Inside
 * a scenario, Designer.Start builds and shows a frmMain and the other helpers drive it through
 * toolbar items and through private fields and methods reached by reflection. Answer closes the
 * modal dialogs an action opens, and Designer.Stop clears isDirty and disposes the window. Two
 * scenarios that leave files in the program folder remove or restore them in finally blocks.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VelmeLixDesigner;
using Xunit;

namespace Suite.Tests
{
	/// <summary>Drives the skin designer's main window as Main builds it, through its toolbar tools.</summary>
	static class Designer
	{
		/// <summary>
		/// Instance members of either visibility; static members are not matched, and a name that
		/// does not exist makes GetField or GetMethod return null, so Get, Set and Call then throw
		/// NullReferenceException.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Runs a scenario in its own process and fails with its error.</summary>
		public static void Run(string type, string scenario)
		{
			// CodeBase is a file URI; LocalPath turns it into a path, so DesignerHost.exe is
			// looked for beside the test assembly.
			string dir = Path.GetDirectoryName(new Uri(typeof(Designer).Assembly.CodeBase).LocalPath);
			// Only the host path is quoted; the host reads args[0] as the type and args[1] as the
			// method, so neither name may contain a space.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "DesignerHost.exe") + "\" " + type + " " + scenario);
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			start.RedirectStandardOutput = true;
			// MONO_IOMAP=all makes Mono resolve file paths without regard to case and with
			// backslashes as separators.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(start))
			{
				// Both pipes are drained asynchronously before waiting; a host that filled a pipe
				// nobody read would block, and the wait would only end at the timeout.
				System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
				System.Threading.Tasks.Task<string> error = p.StandardError.ReadToEndAsync();
				// Waits at most 120000 ms, two minutes; a host still running then is killed, and a
				// killed host fails the assertion below through HasExited or a nonzero exit code.
				if (!p.WaitForExit(120000))
					p.Kill();
				// The message carries the host's stderr, where a failed scenario's inner exception
				// is written, and then its stdout; Result blocks until each stream has ended.
				Assert.True(p.HasExited && p.ExitCode == 0, scenario + ": " + error.Result + output.Result);
			}
		}

		/// <summary>Answers every dialog the designer opens while the action runs; gives their titles.</summary>
		public static string Answer(DialogResult answer, Action action)
		{
			// Each answered dialog adds its title and a semicolon, so one Options dialog yields
			// "Options;" and none yields an empty string.
			string titles = "";
			// A Windows Forms timer ticks on this thread, so it still fires while a modal dialog's
			// own message loop runs inside action; every 300 ms it looks for open dialogs.
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += delegate
			{
				// ToArray takes a snapshot, because closing a dialog by setting DialogResult
				// removes it from OpenForms during the loop.
				foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
					if (open.Modal && open.DialogResult == DialogResult.None)
					{
						titles += open.Text + ";";
						// Setting DialogResult on a modal form closes it and makes its ShowDialog
						// return this value.
						open.DialogResult = answer;
					}
			};
			timer.Start();
			// The finally disposes the timer even if action throws, so no later dialog of the
			// scenario is answered by it.
			try { action(); }
			finally { timer.Dispose(); }
			return titles;
		}

		public static void Save(frmMain f, string file)
		{
			// SaveFile is called with currentFile set to file, which is where the scenarios then
			// read the output.
			Set(f, "currentFile", file);
			Call(f, "SaveFile");
		}

		public static string Open(frmMain f, string file)
		{
			((FileDialog)Get(f, "dlgOpen")).FileName = file;
			// dlgOpen's FileName is set before LoadFile, and each dialog LoadFile shows is
			// answered OK; the returned titles are empty when it showed none, and currentFile is
			// set to the opened file afterwards.
			string dialogs = Answer(DialogResult.OK, () => Call(f, "LoadFile"));
			Set(f, "currentFile", file);
			return dialogs;
		}

		/// <summary>Saves, reopens in a new designer and saves again: both files must be the same.</summary>
		public static void RoundTrip(frmMain f, string dir, params string[] argv)
		{
			// The designer passed in is stopped here and a new one is started with argv, so
			// callers pass the arguments the first was started with and do not stop f themselves;
			// skin.xml in dir is overwritten on each call.
			Save(f, Path.Combine(dir, "skin.xml"));
			Stop(f);
			// f now names the new designer; the finally stops it whether or not the comparison
			// passes.
			f = Start(argv);
			try
			{
				Open(f, Path.Combine(dir, "skin.xml"));
				Save(f, Path.Combine(dir, "again.xml"));
				// Plain text equality, so any change in order, formatting or a value lost on
				// loading fails the round trip.
				Assert.Equal(File.ReadAllText(Path.Combine(dir, "skin.xml")), File.ReadAllText(Path.Combine(dir, "again.xml")));
			}
			finally { Stop(f); }
		}

		public static string Picture(string dir)
		{
			// Every call writes the same back.png into dir, an 8×8 picture with one red pixel, so
			// all pictures of a scenario share that one file name, the name the save and zip
			// checks look for.
			string file = Path.Combine(dir, "back.png");
			using (Bitmap b = new Bitmap(8, 8))
			{
				b.SetPixel(1, 1, Color.Red);
				b.Save(file);
			}
			return file;
		}

		public static frmMain Start(params string[] argv)
		{
			// argv goes to frmMain's constructor and picks the mode: "-other" or "-other=Remote"
			// in most scenarios, nothing for the phone-control skin.
			frmMain f = new frmMain(argv);
			f.Show();
			// Show and one DoEvents pass let the window create its handles and process pending
			// messages before a scenario touches it.
			Application.DoEvents();
			return f;
		}

		public static void Stop(frmMain f)
		{
			// isDirty is cleared before Dispose, so the window is torn down as if nothing were
			// left unsaved.
			Set(f, "isDirty", false);
			f.Dispose();
		}

		public static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
		public static void Set(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
		/// <summary>
		/// Call's GetMethod matches by name only, so an overloaded name throws
		/// AmbiguousMatchException, and exceptions of the invoked method arrive wrapped in
		/// TargetInvocationException.
		/// </summary>
		public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

		/// <summary>Clicks the first enabled toolbar or menu item of that tool key.</summary>
		public static void Click(frmMain f, string key)
		{
			// Assert.NotNull fails the scenario when no enabled item anywhere in the window
			// carries that Name.
			ToolStripItem item = Find(f.Controls, key);
			Assert.NotNull(item);
			// A split button is clicked on its button part: PerformButtonClick raises ButtonClick,
			// the event of that part, rather than Click.
			if (item is ToolStripSplitButton)
				((ToolStripSplitButton)item).PerformButtonClick();
			else
				item.PerformClick();
		}

		/// <summary>
		/// Depth-first in collection order: an item matches by Name only while Enabled, and a
		/// disabled match is still searched below. ToolStrip is tested before Control, so a strip's
		/// Items are walked rather than its child controls; drop-down items descend into
		/// DropDownItems and other controls into Controls.
		/// </summary>
		static ToolStripItem Find(IEnumerable items, string key)
		{
			foreach (object o in items)
			{
				ToolStripItem item = o as ToolStripItem;
				if (item != null && item.Name == key && item.Enabled)
					return item;
				IEnumerable inner = o is ToolStrip ? ((ToolStrip)o).Items : o is ToolStripDropDownItem ? ((ToolStripDropDownItem)o).DropDownItems : o is Control ? (IEnumerable)((Control)o).Controls : null;
				ToolStripItem found = inner == null ? null : Find(inner, key);
				if (found != null)
					return found;
			}
			return null;
		}

		public static zCtlContainer[] Controls(frmMain f)
		{
			// The panel's collection lists its front-most child first; reversing puts the
			// back-most first, which in the scenarios is the earliest added, and leaves the newest
			// last, as Add relies on. The typed copy throws if the panel holds a child that is no
			// zCtlContainer.
			Control panel = (Control)Get(f, "pnlWindow");
			zCtlContainer[] result = new zCtlContainer[panel.Controls.Count];
			panel.Controls.CopyTo(result, 0);
			Array.Reverse(result);
			return result;
		}

		/// <summary>Adds a button at the given bounds, selected alone.</summary>
		public static zCtlContainer Add(frmMain f, int left, int top, int width, int height)
		{
			// Clicking the Button tool adds a control, and the last entry of the reversed list is
			// that new one.
			Click(f, "Button");
			zCtlContainer c = Controls(f)[Controls(f).Length - 1];
			c.SetProperty("Left", left);
			c.SetProperty("Top", top);
			c.SetProperty("Width", width);
			c.SetProperty("Height", height);
			return c;
		}
	}

	/// <summary>The designer's windows take the focus, so these run apart from other tests.</summary>
	[CollectionDefinition("Designer", DisableParallelization = true)]
	public class DesignerCollection { }

	/// <summary>
	/// Joining the Designer collection, whose definition disables parallelization, makes these
	/// cases run one at a time and apart from other collections.
	/// </summary>
	[Collection("Designer")]
	public class DesignerTests
	{
		/// <summary>
		/// Each name must be a public static method of DesignerScenarios, because the host looks it
		/// up by name; an unknown name leaves the host with an unhandled exception and a nonzero
		/// exit, which fails the case.
		/// </summary>
		[Theory]
		[InlineData("AddsEachKindOfControlAndNewRepeatsTheLast")]
		[InlineData("SelectsByListAndRubberBand")]
		[InlineData("AlignsNudgesAndSnapsASelection")]
		[InlineData("OrdersLocksUndoesAndShowsTabIndex")]
		[InlineData("ScalesTheWindowOnce")]
		[InlineData("CutsCopiesPastesAndDeletesInOtherSkinMode")]
		[InlineData("SwitchesModeShowsOptionsAndAbout")]
		[InlineData("SavesAndReopensTheSameOtherSkin")]
		[InlineData("SavesAndReopensTheSamePhoneControlSkin")]
		[InlineData("ExportsStateImagesAndXslAndTakesAScreenshot")]
		[InlineData("BuildZipRefusesWhileLockedAndPacksTheSkinUnlocked")]
		[InlineData("ReportsAFileThatIsNoSkinAndStaysUsable")]
		[InlineData("KeepsTheDesignWhenItCannotBeSavedOrTheControlConfigurationIsMissing")]
		[InlineData("NumbersAControlAfterADeleteAndSortsByZOrder")]
		[InlineData("MovesResizesAndCopiesImageAndLabelContainers")]
		[InlineData("PictureEditorKeepsThePictureOnCancelAndPaintsNone")]
		public void DesignerJob(string scenario)
		{
			// The type is given with its namespace, because the host resolves it with
			// Assembly.GetType, which needs the full name and throws when it finds nothing.
			Designer.Run("Suite.Tests.DesignerScenarios", scenario);
		}

		[Fact]
		public void PictureGoesToXmlByItsFileName()
		{
			// Round-trips a zBitmap through XmlSerializer in memory; the name "back.png" must come
			// back as FileName.
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(zBitmap));
			StringWriter xml = new StringWriter();
			serializer.Serialize(xml, new zBitmap("back.png"));
			Assert.Equal("back.png", ((zBitmap)serializer.Deserialize(new StringReader(xml.ToString()))).FileName);
		}
	}

	/// <summary>Each runs in DesignerHost.exe, whose folder holds the designer's data files.</summary>
	public static class DesignerScenarios
	{
		public static void AddsEachKindOfControlAndNewRepeatsTheLast()
		{
			// "New" adds another control of the kind added last, so the seventh control is a
			// second Slider; each new control is 100×50, visible and has a font, and each gets an
			// entry in lstControls, seven in all.
			frmMain f = Designer.Start("-other");
			try
			{
				foreach (string kind in new[] { "Button", "Panel", "Listbox", "Label", "Image", "Slider", "New" })
					Designer.Click(f, kind);
				zCtlContainer[] all = Designer.Controls(f);
				Assert.Equal(new[] { "Button", "Panel", "Listbox", "Label", "Image", "Slider", "Slider" }, Array.ConvertAll(all, c => (string)c.GetProperty("Type")));
				foreach (zCtlContainer c in all)
				{
					Assert.Equal(new Size(100, 50), c.Size);
					Assert.True((bool)c.GetProperty("Visible"));
					Assert.NotNull(c.GetProperty("Font"));
				}
				Assert.Equal(7, ((CheckedListBox)Designer.Get(f, "lstControls")).Items.Count);
			}
			finally { Designer.Stop(f); }
		}

		public static void SelectsByListAndRubberBand()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				zCtlContainer a = Designer.Add(f, 0, 0, 40, 40);
				zCtlContainer b = Designer.Add(f, 200, 0, 40, 40);
				zCtlContainer c = Designer.Add(f, 200, 200, 40, 40);
				// A drag up and to the left gives negative width and height: x runs from 190 to
				// 250 and y from -10 to 250, so a at x 0–40 lies outside while b and c at x
				// 200–240 fall inside.
				Designer.Set(f, "selectionRectangle", new Rectangle(250, 250, -60, -260));
				Designer.Call(f, "ApplySelection");
				Assert.Equal(new[] { false, true, true }, new[] { a.Selected, b.Selected, c.Selected });
				((CheckedListBox)Designer.Get(f, "lstControls")).SelectedItem = a.GetProperty("Id");
				Assert.Equal(new[] { true, false, false }, new[] { a.Selected, b.Selected, c.Selected });
				((CheckedListBox)Designer.Get(f, "lstControls")).SetItemChecked(0, false);
				Assert.False(a.Visible);
			}
			finally { Designer.Stop(f); }
		}

		public static void AlignsNudgesAndSnapsASelection()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				zCtlContainer a = Designer.Add(f, 13, 21, 100, 50);
				zCtlContainer b = Designer.Add(f, 40, 30, 60, 20);
				// Add leaves the new control selected alone, so now both are selected and b is
				// aligned to a, which keeps its place: right gives 13+100-60 = 53, center
				// 13+(100-60)/2 = 33, bottom 21+50-20 = 51, middle 21+(50-20)/2 = 36.
				a.Selected = true;
				Designer.Click(f, "Align right");
				Assert.Equal(new[] { 13, 53 }, new[] { a.Left, b.Left });
				Designer.Click(f, "Align center");
				Assert.Equal(33, b.Left);
				Designer.Click(f, "Align left");
				Assert.Equal(13, b.Left);
				Designer.Click(f, "Align top");
				Assert.Equal(new[] { 21, 21 }, new[] { a.Top, b.Top });
				Designer.Click(f, "Align bottom");
				Assert.Equal(new[] { 21, 51 }, new[] { a.Top, b.Top });
				Designer.Click(f, "Align middle");
				Assert.Equal(36, b.Top);
				// Nudge right moves both by 8, 13 to 21; KeyUp with Control moves by 1, 21 to 20,
				// and without it by 8, 20 to 28. The handler is called directly with the form as
				// sender.
				Designer.Click(f, "Nudge right");
				Assert.Equal(new[] { 21, 21 }, new[] { a.Left, b.Left });
				Designer.Call(f, "frmMain_KeyUp", f, new KeyEventArgs(Keys.Up | Keys.Control));
				Assert.Equal(20, a.Top);
				Designer.Call(f, "frmMain_KeyUp", f, new KeyEventArgs(Keys.Down));
				Assert.Equal(28, a.Top);
				b.Selected = false;
				// With a alone at (21, 28), snapping moves each coordinate to the multiple of 8 at
				// or below it, (16, 24); Align to Grid then rounds the size up, 30×50 to 32×56.
				Designer.Click(f, "Snap on Grid");
				Assert.Equal(new Point(16, 24), a.Location);
				a.SetProperty("Width", 30);
				Designer.Click(f, "Align to Grid");
				Assert.Equal(new Size(32, 56), a.Size);
			}
			finally { Designer.Stop(f); }
		}

		public static void OrdersLocksUndoesAndShowsTabIndex()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				zCtlContainer a = Designer.Add(f, 0, 0, 40, 40);
				zCtlContainer b = Designer.Add(f, 10, 10, 40, 40);
				PropertyGrid grid = (PropertyGrid)Designer.Get(f, "grdProps");
				// The grid's selected row is edited through SetValue found by reflection; the
				// assertion shows that row is b's AdjustX, a keeping 0, and Undo restores b's 0.
				Designer.Call(grid.SelectedGridItem, "SetValue", 5, null);
				Assert.Equal(new object[] { 0, 5 }, new[] { a.GetProperty("AdjustX"), b.GetProperty("AdjustX") });
				Designer.Click(f, "Undo");
				Assert.Equal(0, b.GetProperty("AdjustX"));
				b.Selected = false;
				a.Selected = true;
				// Bring2front puts a at child index 0, the front; Send2back then moves it to index
				// 1, behind b, the other of the two.
				Designer.Click(f, "Bring2front");
				Assert.Equal(0, a.Parent.Controls.GetChildIndex(a));
				Assert.True(a.InFront);
				Designer.Click(f, "Send2back");
				Assert.Equal(1, a.Parent.Controls.GetChildIndex(a));
				// Pressing the mouse on b and then on a leaves lastSelected at the later one.
				foreach (zCtlContainer clicked in new[] { b, a })
					Designer.Call(clicked, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
				Assert.Same(a, Designer.Get(f, "lastSelected"));
				string dir = TestFolder.Make();
				Designer.Save(f, Path.Combine(dir, "skin.xml"));
				string saved = File.ReadAllText(Path.Combine(dir, "skin.xml"));
				// Saved after Send2back, when a, the first button created, is back-most; the file
				// lists zButton1 before zButton2.
				Assert.True(saved.IndexOf("\"zButton1\"") < saved.IndexOf("\"zButton2\""));
				Designer.Click(f, "Lock position");
				Assert.True(a.Locked);
				// After Lock position the nudge moves a from 0 to 8, and Undo puts it back at 0.
				Designer.Click(f, "Nudge down");
				Assert.Equal(8, a.Top);
				Designer.Click(f, "Undo");
				Assert.Equal(0, a.Top);
				a.SetProperty("Caption", "Hello");
				GridItem root = grid.SelectedGridItem;
				while (root.Parent != null)
					root = root.Parent;
				// Climbs to the grid's root and searches the rows one level below each category by
				// Label; a row nested deeper is not found, and First then throws.
				Func<string, GridItem> row = label => root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == label);
				grid.SelectedGridItem = row("Caption");
				Designer.Call(grid.SelectedGridItem, "SetValue", "Bye", null);
				Assert.Equal("Bye", a.GetProperty("Caption"));
				Designer.Click(f, "Undo");
				Assert.Equal("Hello", a.GetProperty("Caption"));
				grid.SelectedGridItem = row("Id");
				// Renaming a's Id to OkButton renames its entry in lstControls, which stays first.
				Designer.Call(grid.SelectedGridItem, "SetValue", "OkButton", null);
				Assert.Equal(new object[] { "OkButton", "zButton2" }, ((CheckedListBox)Designer.Get(f, "lstControls")).Items.Cast<object>().ToArray());
				// The TabIndex tool turns on ShowTabIndex for both controls.
				Designer.Click(f, "TabIndex");
				Assert.True(a.ShowTabIndex && b.ShowTabIndex);
			}
			finally { Designer.Stop(f); }
		}

		public static void ScalesTheWindowOnce()
		{
			string dir = TestFolder.Make();
			frmMain f = Designer.Start("-other=Remote");
			try
			{
				zCtlContainer c = Designer.Add(f, 152, 72, 104, 56);
				// In the Remote other-skin mode, answering Yes to Scale window doubles the button
				// once: 104×56 becomes 208×112, and the saved Left and Top go from 152 and 72 to
				// 304 and 144.
				Designer.Answer(DialogResult.Yes, () => Designer.Click(f, "Scale window"));
				Assert.Equal(new Size(208, 112), ((Control)c.ContainedControl).Size);
				Designer.Save(f, Path.Combine(dir, "skin.xml"));
				string saved = File.ReadAllText(Path.Combine(dir, "skin.xml"));
				foreach (string value in new[] { "\"Left\">304<", "\"Top\">144<", "\"Width\">208<", "\"Height\">112<" })
					Assert.Contains(value, saved);
			}
			finally { Designer.Stop(f); }
		}

		public static void CutsCopiesPastesAndDeletesInOtherSkinMode()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				zCtlContainer a = Designer.Add(f, 30, 30, 40, 40);
				a.SetProperty("Caption", "Hello");
				// Paste adds a second control, at index 1, with the copied Caption but a new Id;
				// Cut removes the selection and leaves one control.
				Designer.Click(f, "Copy");
				Designer.Click(f, "Paste");
				zCtlContainer copy = Designer.Controls(f)[1];
				Assert.Equal("Hello", copy.GetProperty("Caption"));
				Assert.NotEqual(a.GetProperty("Id"), copy.GetProperty("Id"));
				Designer.Click(f, "Cut");
				Assert.Single(Designer.Controls(f));
				Designer.Click(f, "Paste");
				// After another Paste, the Delete key through KeyUp removes the selection, so one
				// control is left again.
				Designer.Call(f, "frmMain_KeyUp", f, new KeyEventArgs(Keys.Delete));
				Assert.Single(Designer.Controls(f));
			}
			finally { Designer.Stop(f); }
		}

		public static void SwitchesModeShowsOptionsAndAbout()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				// Switch mode leaves other-skin mode: windowProperties becomes a WindowProps, Cut
				// is disabled in the Standard toolbar and the View toolbar shows.
				Designer.Click(f, "Switch mode");
				Assert.False((bool)Designer.Get(f, "isOtherSkin"));
				Assert.IsType<WindowProps>(Designer.Get(f, "windowProperties"));
				Assert.False(((Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)Designer.Get(f, "ultbMain")).Toolbars["Standard"].Tools["Cut"].SharedProps.Enabled);
				Assert.True(((Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)Designer.Get(f, "ultbMain")).Toolbars["View"].Visible);
				// Two seconds of slack allow for coarse file timestamps; the Options dialog
				// answered OK must rewrite VelmeLixDesigner.Config.xml in the program folder.
				DateTime before = DateTime.Now.AddSeconds(-2);
				Assert.Equal("Options;", Designer.Answer(DialogResult.OK, () => Designer.Click(f, "Config")));
				Assert.True(File.GetLastWriteTime(Path.Combine(Application.StartupPath, "VelmeLixDesigner.Config.xml")) > before);
				Assert.Equal("About;", Designer.Answer(DialogResult.OK, () => Designer.Click(f, "About")));
			}
			finally { Designer.Stop(f); }
		}
		public static void SavesAndReopensTheSameOtherSkin()
		{
			string dir = TestFolder.Make();
			frmMain f = Designer.Start("-other=Remote");
			// No try here, because RoundTrip stops f; in creation order the controls sit at 0
			// Button, 1 Panel, 4 Image and 5 Slider.
			foreach (string kind in new[] { "Button", "Panel", "Listbox", "Label", "Image", "Slider" })
				Designer.Click(f, kind);
			zCtlContainer button = Designer.Controls(f)[0];
			// ARGB 255, 18, 52, 86 is ff, 12, 34, 56 in hex, which is how FillColor is written to
			// the file.
			button.SetProperty("FillColor", Color.FromArgb(255, 18, 52, 86));
			button.SetProperty("CutOff", zControls.CutOff.Top | zControls.CutOff.Left);
			button.SetProperty("TextDrawingOption", zControls.TextDrawingOption.DropShadow);
			button.SetProperty("Font", new Font("Arial", 11f, FontStyle.Bold | FontStyle.Italic));
			button.SetProperty("CaptionAlign", ContentAlignment.BottomRight);
			button.SetProperty("NormalImage", new zBitmap(Designer.Picture(dir)));
			Designer.Controls(f)[4].SetProperty("Image", new zBitmap(Designer.Picture(dir)));
			Designer.Controls(f)[5].SetProperty("Image", new zBitmap(Designer.Picture(dir)));
			Designer.Controls(f)[1].SetProperty("FillColor", Color.Red);
			Designer.RoundTrip(f, dir, "-other=Remote");
			string saved = File.ReadAllText(Path.Combine(dir, "skin.xml"));
			Assert.Contains("<FillColor>ff123456</FillColor>", saved);
			// Flag and font-style values are written in their comma-separated enum text form, such
			// as "Top, Left".
			Assert.Contains("<CutOff>Top, Left</CutOff>", saved);
			Assert.Contains("<TextDrawingOption>DropShadow</TextDrawingOption>", saved);
			Assert.Contains("<Style>Bold, Italic</Style>", saved);
			Assert.Contains("back.png", saved);
		}

		public static void SavesAndReopensTheSamePhoneControlSkin()
		{
			string dir = TestFolder.Make();
			// A minimal phone-control skin: window size, one battery picture, one panel with
			// colour and cut-off, and one button.
			File.WriteAllText(Path.Combine(dir, "start.xml"), "<PhoneControl><MainWindow size=\"240,320\"><BatteryLowImage>low.png</BatteryLowImage></MainWindow>"
				+ "<Panels><Panel id=\"Dial\"><Position id=\"Left\">10</Position><Size id=\"Width\">120</Size><FillColor>ff102030</FillColor><CutOff>Bottom, Right</CutOff></Panel></Panels>"
				+ "<Buttons><Button id=\"Close\"><Caption>X</Caption><TextDrawingOption>None</TextDrawingOption></Button></Buttons></PhoneControl>");
			// No argument starts the designer in phone-control mode.
			frmMain f = Designer.Start();
			Designer.Open(f, Path.Combine(dir, "start.xml"));
			WindowProps window = (WindowProps)Designer.Get(f, "windowProperties");
			Assert.Equal(new Size(240, 320), window.Size);
			// Values the file lacks stay empty: BatteryVeryLow null with an empty translated name,
			// Font null and PaddingLeft 0.
			Assert.Null(window.BatteryVeryLow);
			Assert.Equal("", window.TranslatePropName("BatteryVeryLow"));
			Assert.Null(window.Font);
			Assert.Equal(0, window.PaddingLeft);
			zCtlContainer[] all = Designer.Controls(f);
			zCtlContainer dial = Array.Find(all, c => (string)c.GetProperty("Id") == "Dial");
			// ff102030 is read as ARGB, hence the unchecked cast of the same hex number to int.
			Assert.Equal(Color.FromArgb(unchecked((int)0xff102030)), dial.GetProperty("FillColor"));
			Assert.Equal(zControls.CutOff.Bottom | zControls.CutOff.Right, dial.GetProperty("CutOff"));
			// A control with Id BatteryLevel exists though the file names none, so loading adds
			// it.
			Assert.NotNull(Array.Find(all, c => (string)c.GetProperty("Id") == "BatteryLevel"));
			Designer.RoundTrip(f, dir);
		}

		public static void ExportsStateImagesAndXslAndTakesAScreenshot()
		{
			string dir = TestFolder.Make();
			// The state images, skin.xslt and skin.jpg are checked for in dir, which is made the
			// working directory first.
			Environment.CurrentDirectory = dir;
			frmMain f = Designer.Start("-other");
			try
			{
				Designer.Click(f, "Button");
				Designer.Click(f, "Label");
				zCtlContainer label = Designer.Controls(f)[1];
				label.SetProperty("Caption", "Hello");
				Designer.Save(f, Path.Combine(dir, "skin.xml"));
				// Export is answered OK, and the Undo after it still reverts the label's caption
				// from Hello to Label.
				Designer.Answer(DialogResult.OK, () => Designer.Click(f, "Export"));
				Designer.Click(f, "Undo");
				Assert.Equal("Label", label.GetProperty("Caption"));
				// One JPEG per state, named after the saved skin.xml with the suffixes _off,
				// _empty, _on and _down.
				foreach (string state in new[] { "_off", "_empty", "_on", "_down" })
					Assert.True(File.Exists(Path.Combine(dir, "skin" + state + ".jpg")), state);
				Assert.Contains("<Control id=\"zButton1\"", File.ReadAllText(Path.Combine(dir, "skin.xslt")));
				Designer.Answer(DialogResult.OK, () => Designer.Click(f, "Screenshot"));
				// The screenshot, named after the skin, must be 120×160 pixels.
				using (Image shot = Image.FromFile(Path.Combine(dir, "skin.jpg")))
					Assert.Equal(new Size(120, 160), shot.Size);
			}
			finally { Designer.Stop(f); }
		}

		public static void BuildZipRefusesWhileLockedAndPacksTheSkinUnlocked()
		{
			string dir = TestFolder.Make();
			// The zip goes to the program folder under the saved skin's name, zipped.xml giving
			// zipped.zip; the finally deletes it, and File.Delete does nothing when it is absent.
			string zip = Path.Combine(Application.StartupPath, "zipped.zip");
			frmMain f = Designer.Start("-other");
			try
			{
				Designer.Click(f, "Button");
				Designer.Controls(f)[0].SetProperty("Image", new zBitmap(Designer.Picture(dir)));
				Designer.Save(f, Path.Combine(dir, "zipped.xml"));
				// While Chilkat.Zip.Unlocked is false no zip is made and Zip.log.xml mentions
				// locked; once it is set, the archive holds the picture, the screenshot zipped.jpg
				// and the skin, compared after sorting by name.
				Designer.Answer(DialogResult.OK, () => Designer.Click(f, "BuildZip"));
				Assert.False(File.Exists(zip));
				Assert.Contains("locked", File.ReadAllText(Path.Combine(Application.StartupPath, "Zip.log.xml")));
				Chilkat.Zip.Unlocked = true;
				Designer.Answer(DialogResult.OK, () => Designer.Click(f, "BuildZip"));
				using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(zip))
					Assert.Equal(new[] { "back.png", "zipped.jpg", "zipped.xml" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray());
			}
			finally
			{
				Designer.Stop(f);
				File.Delete(zip);
			}
		}

		public static void ReportsAFileThatIsNoSkinAndStaysUsable()
		{
			string dir = TestFolder.Make();
			File.WriteAllText(Path.Combine(dir, "other.xml"), "<Something><Else/></Something>");
			frmMain f = Designer.Start("-other");
			try
			{
				// A non-empty result means at least one dialog reported the file; isLoadInProcess
				// must be cleared again and the designer must still add a panel, its only control.
				Assert.NotEqual("", Designer.Open(f, Path.Combine(dir, "other.xml")));
				Assert.False((bool)Designer.Get(f, "isLoadInProcess"));
				Designer.Click(f, "Panel");
				Assert.Single(Designer.Controls(f));
			}
			finally { Designer.Stop(f); }
		}

		public static void KeepsTheDesignWhenItCannotBeSavedOrTheControlConfigurationIsMissing()
		{
			string dir = TestFolder.Make();
			string config = Path.Combine(Application.StartupPath, "VDesigner.CtlConfig.xml");
			File.WriteAllText(Path.Combine(dir, "other.xml"), "<Remote><MainWindow size=\"100,100\"/></Remote>");
			frmMain f = Designer.Start("-other");
			try
			{
				Designer.Click(f, "Button");
				object goOn = null;
				// Answering Yes to saving makes CheckForSave return false, first with the current
				// file as started and then with a path in a folder that does not exist.
				Designer.Answer(DialogResult.Yes, () => goOn = Designer.Call(f, "CheckForSave"));
				Assert.Equal(false, goOn);
				Designer.Set(f, "currentFile", Path.Combine(dir, "missing", "skin.xml"));
				Designer.Answer(DialogResult.Yes, () => goOn = Designer.Call(f, "CheckForSave"));
				Assert.Equal(false, goOn);
				// With VDesigner.CtlConfig.xml moved away, LoadFile returns false and the one
				// button stays.
				File.Move(config, config + ".away");
				((FileDialog)Designer.Get(f, "dlgOpen")).FileName = Path.Combine(dir, "other.xml");
				Assert.Equal(false, Designer.Call(f, "LoadFile"));
				Assert.Single(Designer.Controls(f));
			}
			finally
			{
				// The configuration is moved back before Stop, because later scenario processes
				// use the same program folder.
				if (File.Exists(config + ".away"))
					File.Move(config + ".away", config);
				Designer.Stop(f);
			}
		}

		public static void NumbersAControlAfterADeleteAndSortsByZOrder()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				zCtlContainer a = Designer.Add(f, 0, 0, 40, 40);
				// The second button is deselected so that only a is deleted.
				Designer.Add(f, 50, 0, 40, 40).Selected = false;
				a.Selected = true;
				Designer.Call(f, "DeleteSelectedControls");
				zCtlContainer c = Designer.Add(f, 100, 0, 40, 40);
				zCtlContainer d = Designer.Add(f, 150, 0, 40, 40);
				// Ids keep counting after a delete: with zButton1 gone the next two are zButton3
				// and zButton4.
				Assert.Equal(new[] { "zButton2", "zButton3", "zButton4" }, Array.ConvertAll(Designer.Controls(f), x => (string)x.GetProperty("Id")));
				c.SetProperty("ZOrder", 1);
				d.SetProperty("ZOrder", 2);
				// SortZOrder puts the highest ZOrder at index 0 of Controls, the back-most: d with
				// 2, c with 1, then zButton2, left unset.
				Designer.Call(f, "SortZOrder");
				Assert.Equal(new[] { "zButton4", "zButton3", "zButton2" }, Array.ConvertAll(Designer.Controls(f), x => (string)x.GetProperty("Id")));
			}
			finally { Designer.Stop(f); }
		}

		public static void MovesResizesAndCopiesImageAndLabelContainers()
		{
			foreach (string type in new[] { "Image", "Label" })
			{
				// Containers are built without a designer window, so nothing is stopped
				// afterwards; a left button release at (5, 5) and a width change must not throw,
				// and CopyControl keeps the type of the property object.
				zCtlContainer c = new zCtlContainer();
				c.CreateControl(type, "", null);
				Designer.Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				c.Width = 120;
				Assert.Same(c.PropertyObject.GetType(), c.CopyControl().PropertyObject.GetType());
			}
		}

		public static void PictureEditorKeepsThePictureOnCancelAndPaintsNone()
		{
			frmMain f = Designer.Start("-other");
			try
			{
				Designer.Click(f, "Button");
				PropertyGrid grid = (PropertyGrid)Designer.Get(f, "grdProps");
				GridItem row = grid.SelectedGridItem;
				while (row.Parent != null)
					row = row.Parent;
				row = row.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == "NormalImage");
				// The grid row itself is passed to the editor both as type-descriptor context and
				// as service provider.
				System.ComponentModel.ITypeDescriptorContext context = (System.ComponentModel.ITypeDescriptorContext)row;
				System.Drawing.Design.UITypeEditor editor = (System.Drawing.Design.UITypeEditor)row.PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor));
				object before = row.Value, picture = null;
				// Cancelling the picture dialog must hand back the very same object, and
				// PaintValue with no value must draw into an 8×8 bitmap without throwing.
				Designer.Answer(DialogResult.Cancel, () => picture = editor.EditValue(context, context, before));
				Assert.Same(before, picture);
				using (Bitmap b = new Bitmap(8, 8))
				using (Graphics g = Graphics.FromImage(b))
					editor.PaintValue(new System.Drawing.Design.PaintValueEventArgs(context, null, g, new Rectangle(0, 0, 8, 8)));
			}
			finally { Designer.Stop(f); }
		}
	}
}
