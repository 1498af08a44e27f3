/*
 * Builds an options dialog in code: a property grid showing the ApplicationProps object passed in,
 * with OK and Cancel buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	/// <summary>
	/// Options dialog: edits a copy of the application properties in a property grid.
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form
	{
		public frmOptions(ApplicationProps props)
		{
			Text = "Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 360);
			// The grid edits the passed object itself, so its changes stand even after Cancel. A
			// caller that needs undo must pass a copy and keep the original.
			PropertyGrid grdOptions = new PropertyGrid() { SelectedObject = props, ToolbarVisible = false };
			grdOptions.SetBounds(8, 8, 324, 306);
			Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(170, 326) };
			Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(255, 326) };
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { grdOptions, btnOk, btnCancel });
		}
	}
}
