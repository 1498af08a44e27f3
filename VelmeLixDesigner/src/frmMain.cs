/*
 * Declares the main designer window, which starts the program and holds its constants and
 * controls. Main builds the form from the command-line arguments and runs it on the Windows Forms
 * message loop. The fields hold string keys and the window's controls: a status bar with panels,
 * open and save dialogs, toolbar and docking managers, a checked list, a property grid and a
 * preview picture box. Dispose releases the components container and then runs the base form's
 * cleanup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace VelmeLixDesigner
{
	public partial class frmMain : System.Windows.Forms.Form {
		private const string MULTISELECT = "Multiple selection";
		
		/// <summary>
		/// Keys named as XML names; XML names are case-sensitive, so the capitalised position and
		/// size keys must match exactly.
		/// </summary>
		private const string XML_ID			= "id";
		private const string XML_TYPE		= "type";
		private const string XML_VTYPE		= "vtype";
		private const string XML_SHOW		= "show";
		private const string XML_LOCKED		= "locked";
		private const string XML_TOP		= "Top";
		private const string XML_LEFT		= "Left";
		private const string XML_WIDTH		= "Width";
		private const string XML_HEIGHT		= "Height";
		private const string NOIMAGE		= "NO_IMAGE";
		private const string NOCAPTION		= "NO_CAPTION";
		
		// instance member fields
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.StatusBar stbMain;
		private System.Windows.Forms.Panel pnlWindow;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.SaveFileDialog dlgSave;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultbMain;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.ImageList imlToolbar;
		private System.Windows.Forms.StatusBarPanel pnlStack;
		private System.Windows.Forms.StatusBarPanel pnlFilename;
		private System.Windows.Forms.StatusBarPanel pnlSaving;
		private Infragistics.Win.UltraWinDock.UltraDockManager dockMain;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.AutoHideControl _frmMainAutoHideControl;
		private System.Windows.Forms.CheckedListBox lstControls;
		private System.Windows.Forms.PropertyGrid grdProps;
		private System.Windows.Forms.Panel pnlPreview;
		private System.Windows.Forms.PictureBox picPreview;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea4;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea5;
		private System.Windows.Forms.StatusBarPanel pnlMode;
		/// <summary>
		/// Rectangle is a value type, so this field holds an all-zero rectangle until assigned.
		/// </summary>
		private Rectangle selectionRectangle;

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
		/// such as the file dialogs.
		/// </summary>
		[STAThreadAttribute()]
		private static void Main(string[] argv)
		{
			// The raw command-line arguments are passed to the form's constructor unchanged.
			frmMain f = new frmMain(argv);

			// Blocks until the form closes, after which Main returns and the process ends.
			Application.Run(f);
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Base cleanup runs in both cases so the window handle and child controls are freed.
			base.Dispose(disposing);
		}
	}
}
