/*
 * Builds a fixed-size About dialog in code: a label with the program title and this assembly's
 * version, and one OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	/// <summary>
	/// About box: program name and version.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		public frmAbout()
		{
			Text = "About";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 110);
			Label lblName = new Label() { Text = "PhoneControl.NET VisualDesigner\r\nVersion " + typeof(frmAbout).Assembly.GetName().Version, Location = new Point(12, 14), Size = new Size(276, 50) };
			Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 74) };
			AcceptButton = btnOk;
			// OK is both the accept and the cancel button, so Enter and Escape both close the box
			// with DialogResult.OK.
			CancelButton = btnOk;
			Controls.AddRange(new Control[] { lblName, btnOk });
		}
	}
}
