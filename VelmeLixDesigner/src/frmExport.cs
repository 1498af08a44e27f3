/*
 * Builds a dialog in code with two drop-down lists: export providers, filled by InitProviders, and
 * picture formats fixed to JPEG, PNG and BMP. The provider list starts empty, so the caller calls
 * InitProviders before showing the dialog. After the dialog closes, the caller reads ProgId,
 * ProviderType and PictureFormat, which return the current selections.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	/// <summary>
	/// Export dialog: picks the export provider and the picture format of the state images.
	/// </summary>
	public class frmExport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept across calls, so a later InitProviders call with null lists the providers passed
		/// earlier again.
		/// </summary>
		private ArrayList providers = new ArrayList();
		private ComboBox cboProvider = new ComboBox();
		private ComboBox cboFormat = new ComboBox();

		public frmExport()
		{
			Text = "Export skin";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 120);
			Label lblProvider = new Label() { Text = "Export provider:", Location = new Point(10, 14), AutoSize = true };
			Label lblFormat = new Label() { Text = "Picture format:", Location = new Point(10, 46), AutoSize = true };
			cboProvider.DropDownStyle = ComboBoxStyle.DropDownList;
			cboProvider.SetBounds(110, 10, 200, 21);
			cboFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			cboFormat.SetBounds(110, 42, 200, 21);
			cboFormat.Items.AddRange(new object[] { "JPEG", "PNG", "BMP" });
			// Preselects JPEG, so PictureFormat has a value even if the user never opens the list.
			cboFormat.SelectedIndex = 0;
			Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 84) };
			Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 84) };
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { lblProvider, cboProvider, lblFormat, cboFormat, btnOk, btnCancel });
		}

		/// <summary>
		/// Fills the provider list; null keeps the providers given before.
		/// </summary>
		public void InitProviders(ArrayList exportProviders, string mode)
		{
			if (exportProviders != null)
				providers = exportProviders;
			Text = "Export skin (" + mode + ")";
			cboProvider.Items.Clear();
			// Every element must be an ExportProvider, because the typed foreach casts each one
			// and throws InvalidCastException on any other type.
			foreach (ExportProvider p in providers)
				cboProvider.Items.Add(p);
			if (cboProvider.Items.Count > 0)
				cboProvider.SelectedIndex = 0;
		}

		private ExportProvider Selected
		{
			// When nothing is selected, for example because no providers were given, this returns
			// null, and ProgId and ProviderType then return "".
			get { return cboProvider.SelectedItem as ExportProvider; }
		}

		/// <summary>ProgID or XSL file of the chosen provider, "" when there is none.</summary>
		public string ProgId
		{
			get { return Selected == null ? "" : Selected.ProgId; }
		}

		public string ProviderType
		{
			get { return Selected == null ? "" : Selected.Type; }
		}

		/// <summary>"JPEG", "PNG" or "BMP".</summary>
		public string PictureFormat
		{
			get { return (string)cboFormat.SelectedItem; }
		}
	}
}
