/*
 * This part of the main form reports each file added by the Chilkat ZIP component in the status
 * bar. It also keeps the preview picture box scaled and centred inside its panel whenever that
 * panel resizes.
 */
using System; 
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Resources;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Chilkat;

namespace VelmeLixDesigner
{
	public partial class frmMain : System.Windows.Forms.Form
	{																
		#region Methods

		//-------------------------------------------------------------------------------
		private void ZIP_OnFileAdded(object sender, Chilkat.FileAddedEventArgs args)
		{
			StatusBarPanel oPanel = this.stbMain.Panels[1];
			// Status panel 1 shows the resource prefix, the file name, two spaces and the size.
			oPanel.Text = this.GetResString("strPacked") + args.FileName + "  "  + args.FileSize;
		}

		//-------------------------------------------------------------------------------
		private void ZIP_OnToBeAdded(object sender, Chilkat.ToBeAddedEventArgs args)
		{
		}

		//-------------------------------------------------------------------------------
		private void pnlPreview_Resize(object sender, System.EventArgs e)
		{
			// Sizes the picture to 90% of the panel's shorter side and keeps the aspect ratio of
			// currentPanel. Example: a 200x400 panel with a 300x600 currentPanel gives a width of
			// 180 and a height of 180/300*600 = 360.
			if (this.pnlPreview.Width < this.pnlPreview.Height)
			{
				this.picPreview.Width = (int)(this.pnlPreview.Width * 0.9);
				// The float cast stops integer division from truncating the ratio to 0.
				this.picPreview.Height = (int)((float)this.picPreview.Width / this.currentPanel.Width * this.currentPanel.Height);
			}
			else
			{
				this.picPreview.Height = (int)(this.pnlPreview.Height * 0.9);
				this.picPreview.Width = (int)((float)this.picPreview.Height / this.currentPanel.Height * this.currentPanel.Width);
			}

			// Centres the picture in the panel; in the example this gives Left (200-180)/2 = 10
			// and Top (400-360)/2 = 20.
			this.picPreview.Left = (this.pnlPreview.Width - this.picPreview.Width) / 2;
			this.picPreview.Top = (this.pnlPreview.Height - this.picPreview.Height) / 2;

			this.Screenshot(false);
		}

		#endregion Methods
	}
}
