/*
 * Shows the devices returned by BTDevice.BTDevices() in a two-column list and reports the one the
 * user picks. The list is filled once in the constructor, so devices found later do not appear.
 * OK, Enter and a double-click all run btnOK_Click, which stores the row's device and sets
 * DialogResult to OK. Cancel closes without storing a device.
 */
using System;
using System.Windows.Forms;
using lanleVo;

namespace PhoneTest
{
	/// <summary>
	/// Lets the user pick one of the devices the inquiry found. texts: caption, OK, Cancel, label,
	/// Device column, Type column. SelectedDevice is null when the dialog ends without a choice.
	/// </summary>
	public class frmBTManager : Form
	{
		private ListView lvwDevices = new ListView();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private Label lblText = new Label();
		private BTDevice selectedDevice = null;

		public frmBTManager(string[] texts)
		{
			// texts must hold at least six entries (indexes 0 to 5), or the constructor throws
			// IndexOutOfRangeException.
			Text = texts[0];
			ClientSize = new System.Drawing.Size(400, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;

			lblText.Text = texts[3];
			lblText.SetBounds(8, 8, 384, 32);

			lvwDevices.SetBounds(8, 44, 384, 172);
			lvwDevices.View = View.Details;
			lvwDevices.FullRowSelect = true;
			lvwDevices.MultiSelect = false;
			lvwDevices.HideSelection = false;
			lvwDevices.Columns.Add(texts[4], 250, HorizontalAlignment.Left);
			lvwDevices.Columns.Add(texts[5], 120, HorizontalAlignment.Left);
			lvwDevices.DoubleClick += new EventHandler(btnOK_Click);
			foreach(BTDevice device in BTDevice.BTDevices().Values)
			{
				ListViewItem item = lvwDevices.Items.Add(device.ToString());
				item.SubItems.Add(device.DevClassMajor.ToString());
				// The Tag keeps the device object, so the click handler gets it back without
				// looking it up by name.
				item.Tag = device;
			}

			btnOK.Text = texts[1];
			btnOK.SetBounds(232, 226, 75, 25);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = texts[2];
			btnCancel.SetBounds(316, 226, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { lblText, lvwDevices, btnOK, btnCancel });
		}

		public BTDevice SelectedDevice
		{
			get { return selectedDevice; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no row selected, OK and Enter do nothing and the dialog stays open.
			// SelectedDevice then remains null unless a row is chosen later.
			if(lvwDevices.SelectedItems.Count == 0)
				return;
			selectedDevice = (BTDevice)lvwDevices.SelectedItems[0].Tag;
			DialogResult = DialogResult.OK;
		}
	}
}
