/*
 * A fixed-size modal dialog that shows a prompt above a one-line text box, with OK and Cancel
 * buttons. Prompt and Input read and write the controls directly. Enter presses OK and Escape
 * presses Cancel.
 */
using System;
using System.Windows.Forms;

namespace VelmeLixConfig
{
	/// <summary>
	/// Asks the user for one line of text.
	/// </summary>
	public class frmInput : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TextBox txtInput;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <param name="prompt">Text shown above the input box.</param>
		public frmInput(string prompt)
		{
			InitializeComponent();
			// This must come after InitializeComponent, because the Prompt setter writes to
			// lblPrompt, which is null until then.
			this.Prompt	= prompt;
		}

		/// <summary>
		/// Text shown above the input box.
		/// </summary>
		public string Prompt
		{
			get { return lblPrompt.Text; }
			set { lblPrompt.Text = value; }
		}

		/// <summary>
		/// The entered text; null clears the box.
		/// </summary>
		public string Input
		{
			get { return txtInput.Text; }
			set { txtInput.Text = value == null ? "" : value; }
		}

		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtInput = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new System.Drawing.Point(8, 8);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(296, 16);
			// 
			// txtInput
			// 
			this.txtInput.Location = new System.Drawing.Point(8, 28);
			this.txtInput.Name = "txtInput";
			this.txtInput.Size = new System.Drawing.Size(296, 20);
			this.txtInput.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(148, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(229, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmInput
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 88);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
