/*
 * Builds a modal dialog at run time from a list view's column headers. For each header it adds a
 * label holding the text before ": " and a text box holding the text after it, with rows 26 pixels
 * apart and OK and Cancel below the last row. Assignment reads the boxes back in the same column
 * order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PBConverter2
{
	/// <summary>
	/// Edits the field assignment: one format string per column of the assignment list, whose
	/// headers read "Label: format" in the order Name, Mobile, Work, Home, Fax, Other, EMail.
	/// </summary>
	public class frmFieldAssign : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox[] txtFormat;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmFieldAssign( ListView.ColumnHeaderCollection pi_oColumns )
		{
			txtFormat = new TextBox[pi_oColumns.Count];

			for( int i = 0; i < pi_oColumns.Count; i++ )
			{
				string sText = pi_oColumns[i].Text;
				// IndexOf finds the first ": ". For "Work: x" iSep is 4, so the label gets "Work"
				// and the box gets "x" from Substring(6). "A: b: c" splits into "A" and "b: c". A
				// header with no ": " puts the whole text on the label and leaves the box empty.
				int    iSep  = sText.IndexOf( ": " );

				Label lblField = new Label();
				// The label sits 4 pixels below the top of its box so that their texts line up on
				// the same row.
				lblField.Location = new Point( 8, 12 + i * 26 );
				lblField.Size = new Size( 72, 20 );
				lblField.Text = ( iSep < 0 ) ? sText : sText.Substring( 0, iSep );
				this.Controls.Add( lblField );

				txtFormat[i] = new TextBox();
				txtFormat[i].Location = new Point( 84, 8 + i * 26 );
				txtFormat[i].Size = new Size( 220, 20 );
				txtFormat[i].Text = ( iSep < 0 ) ? "" : sText.Substring( iSep + 2 );
				this.Controls.Add( txtFormat[i] );
			}

			btnOK = new Button();
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point( 148, 12 + pi_oColumns.Count * 26 );
			btnOK.Text = "OK";
			this.Controls.Add( btnOK );

			btnCancel = new Button();
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point( 229, 12 + pi_oColumns.Count * 26 );
			btnCancel.Text = "Cancel";
			this.Controls.Add( btnCancel );

			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			// The height grows by 26 per column. With 7 columns it is 44 + 182 = 226, and the
			// buttons sit at 12 + 182 = 194.
			this.ClientSize = new Size( 312, 44 + pi_oColumns.Count * 26 );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Field assignment";
		}

		/// <summary>
		/// The format strings in column order; "" means unassigned.
		/// </summary>
		public string[] Assignment
		{
			get
			{
				// A new array is built on each read, so changing it does not change the text
				// boxes.
				string[] sRet = new string[txtFormat.Length];
				for( int i = 0; i < txtFormat.Length; i++ )
					sRet[i] = txtFormat[i].Text;
				return sRet;
			}
		}
	}
}
