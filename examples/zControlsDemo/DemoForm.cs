/*
 * A Windows Forms demo that builds, in code, a plain and a custom-drawn zButton, a zPanel holding
 * a third button, and a multiselect zListbox. Every button click and list change updates one
 * status label. Main passes the first command-line argument, if there is one, as the click sound
 * of the plain button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using zControls;

namespace zControlsDemo
{
	/// <summary>
	/// Example of zControls: does a skin host's part with a plain and a custom-drawn zButton, a
	/// zPanel holding a button, and a zListbox; the line at the bottom shows their events.
	/// An optional argument names a .wav file that the plain button plays on click.
	/// </summary>
	public class DemoForm : Form
	{
		private Label status = new Label();
		/// <summary>
		/// A field rather than a local, because List_Changed reads its selection.
		/// </summary>
		private zListbox list = new zListbox(250, 20, 190, 250);
		/// <summary>
		/// Counts clicks across all three buttons. It is pre-incremented, so the first click shows
		/// 1.
		/// </summary>
		private int clicks;

		public DemoForm(string clickSound)
		{
			Text = "zControls demo";
			ClientSize = new Size(460, 310);
			BackColor = Color.DarkSlateGray;

			zButton plain = new zButton(20, 20, 120, 40, "Click me");
			zButton drawn = new zButton(20, 75, 120, 40, "Images");
			drawn.CustomDrawn = true;
			drawn.ButtonImageNormal = MakeImage(Color.SeaGreen);
			drawn.ButtonImageFocused = MakeImage(Color.Orange);
			drawn.ButtonImageClicked = MakeImage(Color.Firebrick);
			if (clickSound != null)
				plain.AssignSoundFile(clickSound, SoundType.SndOnClick);

			zPanel panel = new zPanel(20, 130, 210, 140, "Panel");
			panel.TextAlign = ContentAlignment.TopLeft;
			panel.FillColor = Color.DarkOrange;
			// Its coordinates are relative to the panel, not the form.
			zButton inner = new zButton(20, 60, 150, 40, "In the panel");
			panel.Controls.Add(inner);

			list.Multiselect = true;
			foreach (string name in new string[] {"Anna", "Bert", "Carla", "Dora", "Emil", "Frank", "Gustav",
				"Hanna", "Ida", "Jan", "Karl", "Lena", "Marta", "Nora", "Otto", "Paul", "Rosa", "Sven"})
				list.Items.Add(new zListboxItem(name));

			foreach (zButton button in new zButton[] {plain, drawn, inner})
				button.Click += new EventHandler(Button_Click);
			list.SelectedIndexChanged += new EventHandler(List_Changed);
			// Both list events share one handler, which shows the selected index, its text and
			// whether it is checked.
			list.CheckItemChanged += new EventHandler(List_Changed);

			status.SetBounds(0, 285, 460, 25);
			status.ForeColor = Color.White;
			Controls.AddRange(new Control[] {plain, drawn, panel, list, status});
		}

		private static Image MakeImage(Color color)
		{
			// 120x40 matches the button size. The ellipse spans 0..119 by 0..39, so its edge stays
			// inside the bitmap.
			Bitmap image = new Bitmap(120, 40);
			using (Graphics graphics = Graphics.FromImage(image))
			using (Brush brush = new SolidBrush(color))
				graphics.FillEllipse(brush, 0, 0, 119, 39);
			return image;
		}

		private void Button_Click(object sender, EventArgs e)
		{
			// The sender is the clicked button, so the label names whichever of the three was
			// pressed.
			status.Text = "Click " + (++clicks) + ": " + ((Control)sender).Text;
		}

		private void List_Changed(object sender, EventArgs e)
		{
			status.Text = "Selected " + list.SelectedIndex + ": " + list.SelectedItem.Text
				+ (list.IsChecked(list.SelectedIndex) ? " (checked)" : "");
		}

		/// <summary>
		/// Windows Forms controls need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new DemoForm(args.Length > 0 ? args[0] : null));
		}
	}
}
