/*
 * Checks the zControls widgets zButton, zPanel and zListbox, and the zTools and RoundedRect
 * helpers. Controls are driven by calling their protected handlers through reflection. Tests that
 * need real drawing show the control on a form of its own at a fixed screen place. They pump
 * messages until a screen pixel changes or a timeout passes; other tests paint into a bitmap.
 * Sound playback is checked through the log file named by WINMM_LOG, which gets one line per file
 * played.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using zControls;

namespace Suite.Tests
{
	/// <summary>
	/// xUnit never runs classes in the same collection at the same time, so screen reads and
	/// message pumping don't overlap with other tests.
	/// </summary>
	[Collection("WinForms")]
	public class zControlsTests
	{
		// Calls a control's protected handler, the way the window messages reach it.
		static object Call(object control, string name, params object[] args)
		{
			// Invoke wraps a handler's exception in TargetInvocationException, which the
			// repeat-button test relies on.
			return control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Invoke(control, args);
		}

		static zListbox List(int count)
		{
			zListbox list = new zListbox(0, 0, 150, 200);
			// The names are in alphabetical order, and count takes only the first ones.
			foreach (string name in new[] { "Anna", "Bert", "Carla", "Dora", "Emil", "Frank", "Gustav", "Hanna", "Ida",
				"Jan", "Karl", "Lena", "Marta", "Nora", "Otto", "Paul", "Rosa", "Sven" })
				if (list.Items.Count < count)
					list.Items.Add(new zListboxItem(name));
			return list;
		}

		static Color Paint(Action<PaintEventArgs> draw, int x, int y)
		{
			// A new Bitmap starts fully transparent, so a pixel nothing drew on has alpha 0.
			using (Bitmap bitmap = new Bitmap(200, 100))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
					draw(new PaintEventArgs(graphics, new Rectangle(0, 0, 200, 100)));
				return bitmap.GetPixel(x, y);
			}
		}

		// A WAVE file for the winmm stand-in, which logs each file it plays to the returned log.
		static string Wave(out string log)
		{
			string dir = TestFolder.Make(), wav = Path.Combine(dir, "sound.wav");
			File.WriteAllBytes(wav, new byte[] { 82, 73, 70, 70, 4, 0, 0, 0, 87, 65, 86, 69 });
			log = Path.Combine(dir, "winmm.log");
			// The variable is process-wide, so each test that calls Wave sends plays to its own
			// log.
			Environment.SetEnvironmentVariable("WINMM_LOG", log);
			return wav;
		}

		[Fact]
		public void ButtonClickRaisesClickAndPlaysItsSoundOncePerAnimation()
		{
			string log, wav = Wave(out log);
			zButton button = new zButton(0, 0, 80, 30, "OK");
			Assert.True(button.AssignSoundFile(wav, SoundType.SndOnClick));
			// A path that doesn't exist is refused, so the focus sound isn't set.
			Assert.False(button.AssignSoundFile(wav + ".none", SoundType.SndOnFocus));
			int clicks = 0;
			button.Click += delegate { clicks++; };

			Call(button, "OnKeyUp", new KeyEventArgs(Keys.Space));
			Call(button, "OnKeyUp", new KeyEventArgs(Keys.Enter));
			// Space clicks and starts the animation; the Enter that comes while it runs adds no
			// click.
			Assert.Equal(1, clicks);
			// The animation runs on a thread-pool timer, which a loaded machine may start late.
			FieldInfo animating = typeof(zButton).GetField("timerAnimate", BindingFlags.Instance | BindingFlags.NonPublic);
			// The animation is over once timerAnimate is null; the wait polls every 50 ms for up
			// to 10 s.
			for (int waited = 0; animating.GetValue(button) != null && waited < 10000; waited += 50)
				Thread.Sleep(50);
			Call(button, "OnKeyUp", new KeyEventArgs(Keys.Enter));
			Call(button, "OnKeyUp", new KeyEventArgs(Keys.A));

			// Enter after the animation clicks again, and the A key doesn't.
			Assert.Equal(2, clicks);
			// The click sound is logged once for each of the two clicks.
			Assert.Equal(new[] { wav, wav }, File.ReadAllLines(log));
		}

		[Fact]
		public void HeldRepeatButtonClicksOnTheUiThreadAndAHandlerErrorIsNotSwallowed()
		{
			zButton button = new zButton(0, 0, 80, 30, "+");
			button.RepeatOnClick = true;
			int thread = -1;
			EventArgs args = null;
			button.Click += (sender, e) => { thread = Thread.CurrentThread.ManagedThreadId; args = e; };
			// The button is shown on a form first, so it has a window on this thread.
			Form form = Show(button, 700, 300);
			Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Pump(() => thread != -1, 5000);
			Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			form.Close();
			// The repeat clicks reach the handler on the test thread, the same one that shows the
			// form.
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
			Assert.NotNull(args);

			zButton failing = new zButton(0, 0, 80, 30, "!");
			failing.Click += delegate { throw new InvalidOperationException("handler"); };
			Exception thrown = Assert.Throws<TargetInvocationException>(() => Call(failing, "OnKeyUp", new KeyEventArgs(Keys.Space)));
			// The handler's exception comes out of OnKeyUp, wrapped only by reflection.
			Assert.IsType<InvalidOperationException>(thrown.InnerException);
		}

		// Shows the control on a form of its own at the given screen place until the form is drawn.
		static Form Show(Control control, int x, int y)
		{
			Form form = new Form();
			// Manual placement makes the form use Location; each test uses its own place so the
			// forms don't overlap.
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(x, y);
			form.ClientSize = control.Size;
			form.Controls.Add(control);
			form.Show();
			// done is always false here, so this pumps the full 300 ms to let the first paint
			// happen.
			Pump(() => false, 300);
			return form;
		}

		static void Pump(Func<bool> done, int milliseconds)
		{
			// done is checked before each DoEvents, and the loop sleeps 10 ms between rounds.
			for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); !done() && DateTime.Now < end; Thread.Sleep(10))
				Application.DoEvents();
		}

		static Color OnScreen(Control control, int x, int y)
		{
			using (Bitmap screen = new Bitmap(1, 1))
			{
				using (Graphics graphics = Graphics.FromImage(screen))
					graphics.CopyFromScreen(control.PointToScreen(new Point(x, y)), Point.Empty, screen.Size);
				return screen.GetPixel(0, 0);
			}
		}

		[Fact]
		public void ButtonTakesTheFocusColourAndPlaysTheFocusSoundWhenFocused()
		{
			string log, wav = Wave(out log);
			zButton button = new zButton(0, 0, 100, 40, "");
			button.FillColor = Color.Blue;
			button.FocusFillColor = Color.Red;
			Assert.True(button.AssignSoundFile(wav, SoundType.SndOnFocus));
			Form form = Show(button, 700, 400);
			Color before = OnScreen(button, 50, 30);
			// Blue above red means the unfocused FillColor is showing.
			Pump(() => (before = OnScreen(button, 50, 30)).B > before.R, 5000);

			button.Focus();
			Color after = OnScreen(button, 50, 30);
			Pump(() => (after = OnScreen(button, 50, 30)).R > after.B, 5000);
			form.Close();

			Assert.True(before.B > before.R, before.ToString());
			Assert.True(after.R > after.B, after.ToString());
			// Focusing plays the focus sound once, and only that one line is logged.
			Assert.Equal(new[] { wav }, File.ReadAllLines(log));
		}

		[Fact]
		public void PanelDrawsItselfAndItsChildrenOnScreenAndAtTheDesignersPlace()
		{
			zPanel panel = new zPanel(0, 0, 100, 50, "Panel");
			panel.FillColor = Color.Green;
			panel.Transparency = 255;
			zButton child = new zButton(50, 10, 40, 30, "");
			child.FillColor = Color.Red;
			child.Transparency = 255;
			panel.Controls.Add(child);
			int paints = 0;
			panel.Paint += delegate { paints++; };
			Form form = Show(panel, 700, 520);
			Color around = Color.Empty, inside = Color.Empty;
			// Point (20,40) lies in the panel outside the child, which spans x 50–90 and y 10–40;
			// point (70,35) lies inside the child.
			Pump(() => (around = OnScreen(panel, 20, 40)).G > 40 && (inside = OnScreen(panel, 70, 35)).R > 80, 5000);
			form.Close();

			Assert.True(around.G > 40 && around.R < 40, around.ToString());
			Assert.True(inside.R > 80 && inside.G < 40, inside.ToString());
			Assert.True(paints > 0);
			// The panel is drawn shifted by (100,50), so pixel (150,90) maps to panel point
			// (50,40), just below the child's bottom edge, which gives the panel's green.
			Color moved = Paint(pe => { panel.DoPaintBackground(pe, new Point(100, 50), 0); panel.DoPaint(pe, new Point(100, 50)); }, 150, 90);
			Assert.True(moved.G > 40 && moved.R < 40, moved.ToString());
			// With only the shifted background drawn, pixel (50,25) is outside the panel and stays
			// transparent.
			Assert.Equal(0, Paint(pe => panel.DoPaintBackground(pe, new Point(100, 50), 0), 50, 25).A);
		}

		// Rows the list shows at a time.
		static int Page(zListbox list)
		{
			// maxLineCount is one less than the number of visible rows.
			return (int)typeof(zListbox).GetField("maxLineCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list) + 1;
		}

		[Fact]
		public void ListSelectsTheClickedRowAndRaisesSelectedIndexChanged()
		{
			zListbox list = List(18);
			int changes = 0;
			list.SelectedIndexChanged += delegate { changes++; };
			// Rows start 38 pixels down, so this y falls one pixel into the third visible row.
			int row = 38 + list.ItemHeight * 2 + 1;

			Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, row, 0));
			Assert.Equal("Carla", list.SelectedItem.Text);
			list.SelectedIndex = 17;
			// Index 18 is past the last item. The count of four changes is two clicks, setting 17,
			// and the last click, so setting 18 raises none.
			list.SelectedIndex = 18;
			Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, row, 0));
			// With 17 selected, the last item is the bottom row: top row 18 − page, third row 18 −
			// page + 2.
			Assert.Equal(18 - Page(list) + 2, list.SelectedIndex);
			Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 5, 0));

			// A click above the first row moves the selection up one page.
			Assert.Equal(18 - 2 * Page(list) + 2, list.SelectedIndex);
			Assert.Equal(4, changes);
		}

		[Fact]
		public void ListMovesWithKeysAndWheelAndStopsAtTheEnds()
		{
			zListbox list = List(18);
			int page = Page(list), keyDowns = 0, keyUps = 0;
			list.KeyDown += delegate { keyDowns++; };
			list.KeyUp += delegate { keyUps++; };

			Call(list, "OnKeyDown", new KeyEventArgs(Keys.End));
			Assert.Equal(17, list.SelectedIndex);
			// With the selection on the last item, wheeling down stays there; +240 is two notches
			// up and moves up two items.
			Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
			Assert.Equal(17, list.SelectedIndex);
			Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 240));
			Assert.Equal(15, list.SelectedIndex);
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
			// PageUp moves up one page, but not past 0.
			Assert.Equal(Math.Max(0, 15 - page), list.SelectedIndex);
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.Home));
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
			Assert.Equal(page, list.SelectedIndex);
			Assert.True((bool)Call(list, "ProcessCmdKey", new Message(), Keys.Up));

			// ProcessCmdKey handles Up itself and raises no KeyDown, so only End, PageUp, Home and
			// PageDown are counted.
			Assert.Equal(page - 1, list.SelectedIndex);
			Assert.Equal(4, keyDowns);
			Assert.Equal(0, keyUps);
		}

		[Fact]
		public void ListTogglesCheckMarksOnlyWhenMultiselect()
		{
			zListbox list = List(5);
			int changes = 0;
			list.CheckItemChanged += delegate { changes++; };

			Call(list, "OnKeyDown", new KeyEventArgs(Keys.Space));
			// Without Multiselect, Space toggles no check.
			Assert.False(list.IsChecked(0));
			list.Multiselect = true;
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.Space));
			Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 38 + list.ItemHeight + 1, 0));
			Call(list, "OnDoubleClick", EventArgs.Empty);
			Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 5, 0));
			Call(list, "OnDoubleClick", EventArgs.Empty);

			Assert.True(list.IsChecked(0));
			Assert.True(list.IsChecked(1));
			Assert.False(list.IsChecked(2));
			// Space checks item 0, and the click then double click checks item 1. The double click
			// after a press above the rows checks nothing, which leaves two changes.
			Assert.Equal(2, changes);
		}

		[Fact]
		public void ListFindsTheNextItemByItsFirstLettersAfterThePause()
		{
			zListbox list = List(18);

			foreach (Keys key in new[] { Keys.M, Keys.A })
				Call(list, "OnKeyDown", new KeyEventArgs(key));
			// Typing builds up a search text and doesn't move the selection until the pause.
			Assert.Equal(0, list.SelectedIndex);
			for (DateTime end = DateTime.Now.AddSeconds(3); list.SelectedIndex == 0 && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
			Assert.Equal("Marta", list.SelectedItem.Text);
			// After the pause a new letter starts a fresh search, so "A" finds Anna.
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.A));
			for (DateTime end = DateTime.Now.AddSeconds(3); list.SelectedIndex != 0 && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();

			Assert.Equal("Anna", list.SelectedItem.Text);

			list.Items.Add(new zListboxItem("2 Bert"));
			// Digit keys take part in the search, so D2 finds "2 Bert".
			Call(list, "OnKeyDown", new KeyEventArgs(Keys.D2));
			for (DateTime end = DateTime.Now.AddSeconds(3); list.SelectedIndex == 0 && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
			Assert.Equal("2 Bert", list.SelectedItem.Text);

			// Items removed below the selection, then a search that finds nothing: it ends.
			list.Items.RemoveRange(5, 14);
			typeof(zListbox).GetField("directSearch", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, "Z");
			Thread search = new Thread(() => Call(list, "SearchEntry"));
			// As a background thread, a search that never ends can't keep the process alive, and
			// Join decides the result.
			search.IsBackground = true;
			search.Start();
			Assert.True(search.Join(5000));
		}

		[Fact]
		public void ApplySettingKeepsTheValueForAMissingOrEmptyNodeAndThrowsOnBadText()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<s><b>TRUE</b><i>42</i><e/><c>ab</c></s>");
			zTools tools = new zTools();
			bool flag = false;
			int number = 7;
			char letter = 'x';

			// A missing node gives null and leaves the value as it was.
			Assert.Null(tools.ApplySetting(doc.SelectSingleNode("//none"), ref number));
			tools.ApplySetting(doc.SelectSingleNode("//e"), ref number);
			Assert.Equal(7, number);
			tools.ApplySetting(doc.SelectSingleNode("//i"), ref number);
			tools.ApplySetting(doc.SelectSingleNode("//b"), ref flag);
			// "ab" isn't a single char, so the call throws and letter keeps 'x'.
			Assert.Throws<FormatException>(() => tools.ApplySetting(doc.SelectSingleNode("//c"), ref letter));

			Assert.Equal(42, number);
			Assert.True(flag);
			Assert.Equal('x', letter);
		}

		[Fact]
		public void TranslateContentAlignmentSplitsEachAlignmentIntoBothAxes()
		{
			StringAlignment[] axes = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
			ContentAlignment[] all = { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight,
				ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight,
				ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight };
			for (int i = 0; i < all.Length; i++)
			{
				StringFormat format = new StringFormat();
				zTools.TranslateContentAlignment(all[i], ref format);
				// Item i sits in column i % 3 and row i / 3; for example MiddleRight, i = 5, gives
				// Far and Center.
				Assert.Equal(axes[i % 3], format.Alignment);
				Assert.Equal(axes[i / 3], format.LineAlignment);
			}
		}

		[Fact]
		public void RoundedRectSquaresTheCornersOfEachCutOffSide()
		{
			// These points lie one pixel in from the top-left, top-right, bottom-left and
			// bottom-right corners of the 60×40 shape; "1" means that corner is square.
			Point[] corners = { new Point(1, 1), new Point(57, 1), new Point(1, 37), new Point(57, 37) };
			CutOff[] cuts = { CutOff.None, CutOff.Top, CutOff.Bottom, CutOff.Left, CutOff.Right, CutOff.Top | CutOff.Left };
			string[] square = { "0000", "1100", "0011", "1010", "0101", "1110" };
			for (int i = 0; i < cuts.Length; i++)
			{
				GraphicsPath path = new GraphicsPath();
				RoundedRect shape = new RoundedRect(new Rectangle(0, 0, 60, 40), ref path, 10, cuts[i]);
				string seen = "";
				foreach (Point corner in corners)
					seen += shape.Rgn.IsVisible(corner) ? "1" : "0";
				// Each cut squares the corners on its side; Top with Left squares three corners,
				// giving "1110".
				Assert.Equal(square[i], seen);
				Assert.True(shape.Rgn.IsVisible(30, 20));
			}

			GraphicsPath plain = new GraphicsPath(), circle = new GraphicsPath(), pill = new GraphicsPath();
			// Radius 0 leaves every corner square.
			Assert.True(new RoundedRect(new Rectangle(0, 0, 60, 40), ref plain, 0).Rgn.IsVisible(1, 1));
			Assert.True(new RoundedRect(new Rectangle(0, 0, 20, 20), ref circle, 10).IsRound);
			// A 60×20 shape with radius 10 gets round ends but isn't round: the corner is cut,
			// while the middle of the top edge is inside.
			RoundedRect ends = new RoundedRect(new Rectangle(0, 0, 60, 20), ref pill, 10);
			Assert.False(ends.IsRound);
			Assert.False(ends.Rgn.IsVisible(1, 1));
			Assert.True(ends.Rgn.IsVisible(30, 1));
		}
	}
}
