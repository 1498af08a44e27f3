namespace VelmeLixDesigner
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar _Menu_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Menu_Toolbar_Tool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Menu_Toolbar_Tool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Menu_Toolbar_Tool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Menu_Toolbar_Tool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Menu_Toolbar_Tool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.UltraToolbar _Tools_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Snap on Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align to Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring2front");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send2back");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge up");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge down");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge left");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge right");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align left");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align center");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align right");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align top");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align middle");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align bottom");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lock position");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Scale window");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Tools_Toolbar_Tool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TabIndex");
			Infragistics.Win.UltraWinToolbars.UltraToolbar _View_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _View_Toolbar_Tool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dial", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _View_Toolbar_Tool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ReadSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _View_Toolbar_Tool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CallInfo", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _View_Toolbar_Tool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ComposeSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _View_Toolbar_Tool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Info", "");
			Infragistics.Win.UltraWinToolbars.UltraToolbar _Standard_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _Standard_Toolbar_Tool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save as");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildZip");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Screenshot");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Config");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool _Standard_Toolbar_Tool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Switch mode");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.Appearance _appearance0 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance _appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save as");
			Infragistics.Win.Appearance _appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dial", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ReadSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ComposeSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Info", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge up");
			Infragistics.Win.Appearance _appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge down");
			Infragistics.Win.Appearance _appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge left");
			Infragistics.Win.Appearance _appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge right");
			Infragistics.Win.Appearance _appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align left");
			Infragistics.Win.Appearance _appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align center");
			Infragistics.Win.Appearance _appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align right");
			Infragistics.Win.Appearance _appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align top");
			Infragistics.Win.Appearance _appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align middle");
			Infragistics.Win.Appearance _appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align bottom");
			Infragistics.Win.Appearance _appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring2front");
			Infragistics.Win.Appearance _appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send2back");
			Infragistics.Win.Appearance _appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Grid");
			Infragistics.Win.Appearance _appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance _appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lock position");
			Infragistics.Win.Appearance _appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Config");
			Infragistics.Win.Appearance _appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save as");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildZip");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Snap on Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align to Grid");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge up");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge down");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge left");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Nudge right");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align left");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align right");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align top");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align middle");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align bottom");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lock position");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Switch mode");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dial", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ReadSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ComposeSMS", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Info", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CallInfo", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Config");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
			Infragistics.Win.Appearance _appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("New");
			Infragistics.Win.Appearance _appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Button");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Panel");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Listbox");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Image");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Slider");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Button");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Panel");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Listbox");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Image");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Snap on Grid");
			Infragistics.Win.Appearance _appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Align to Grid");
			Infragistics.Win.Appearance _appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _PopupMenuTool_7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance _appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance _appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance _appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Scale window");
			Infragistics.Win.Appearance _appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Screenshot");
			Infragistics.Win.Appearance _appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BuildZip");
			Infragistics.Win.Appearance _appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool _StateButtonTool_9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CallInfo", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TabIndex");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance _appearance29 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Slider");
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool_69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Switch mode");
			Infragistics.Win.UltraWinDock.DockAreaPane _dockMain_TabGroup1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("c8207a8e-8ee8-4349-86d3-d6e86f754ce9"));
			Infragistics.Win.UltraWinDock.DockableGroupPane _LeftTop = new Infragistics.Win.UltraWinDock.DockableGroupPane(new System.Guid("d519a00f-aad6-475b-84e9-94ac8b25480a"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("c8207a8e-8ee8-4349-86d3-d6e86f754ce9"), -1);
			Infragistics.Win.UltraWinDock.DockableControlPane _dockMain_LeftControl = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("cfff9db5-a0c9-495e-b854-9ee4f375a5a9"), new System.Guid("3dfa49f3-cb4c-4e14-9d86-dd5e31d705a1"), -1, new System.Guid("d519a00f-aad6-475b-84e9-94ac8b25480a"), 1);
			Infragistics.Win.UltraWinDock.DockableControlPane _dockMain_RightControl = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("173161f2-ff82-4fb8-93ad-2790c31ee0ec"), new System.Guid("6eed78ce-49fa-45a3-b6d5-1ac46310a919"), -1, new System.Guid("d519a00f-aad6-475b-84e9-94ac8b25480a"), 1);
			Infragistics.Win.UltraWinDock.DockableControlPane _dockMain_RightMiddle = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("bd29b29a-d621-432b-b95f-27ffba385b49"), new System.Guid("0bff0d68-0f2d-47f6-918e-67c592bffab0"), -1, new System.Guid("c8207a8e-8ee8-4349-86d3-d6e86f754ce9"), 0);
			Infragistics.Win.UltraWinDock.DockAreaPane _dockMain_Floating0 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("0bff0d68-0f2d-47f6-918e-67c592bffab0"));
			Infragistics.Win.UltraWinDock.DockAreaPane _dockMain_Floating1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("3dfa49f3-cb4c-4e14-9d86-dd5e31d705a1"));
			Infragistics.Win.UltraWinDock.DockAreaPane _dockMain_Floating2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("6eed78ce-49fa-45a3-b6d5-1ac46310a919"));
			this.lstControls = new System.Windows.Forms.CheckedListBox();
			this.grdProps = new System.Windows.Forms.PropertyGrid();
			this.pnlPreview = new System.Windows.Forms.Panel();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.pnlWindow = new System.Windows.Forms.Panel();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.stbMain = new System.Windows.Forms.StatusBar();
			this.pnlStack = new System.Windows.Forms.StatusBarPanel();
			this.pnlFilename = new System.Windows.Forms.StatusBarPanel();
			this.pnlSaving = new System.Windows.Forms.StatusBarPanel();
			this.pnlMode = new System.Windows.Forms.StatusBarPanel();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.ultbMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.imlToolbar = new System.Windows.Forms.ImageList(this.components);
			this._frmMain_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.dockMain = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
			this._frmMainUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.windowDockingArea4 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.windowDockingArea5 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.pnlPreview.SuspendLayout();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlStack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlFilename)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSaving)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultbMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dockMain)).BeginInit();
			this.dockableWindow3.SuspendLayout();
			this.dockableWindow2.SuspendLayout();
			this.dockableWindow1.SuspendLayout();
			this.windowDockingArea3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstControls
			// 
			this.lstControls.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ultbMain.SetContextMenuUltra(this.lstControls, "View");
			this.lstControls.IntegralHeight = false;
			this.lstControls.Location = new System.Drawing.Point(0, 18);
			this.lstControls.Name = "lstControls";
			this.lstControls.Size = new System.Drawing.Size(231, 421);
			this.lstControls.Sorted = true;
			this.lstControls.TabIndex = 16;
			this.lstControls.SelectedIndexChanged += new System.EventHandler(this.lstControls_SelectedIndexChanged);
			this.lstControls.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstControls_ItemCheck);
			// 
			// grdProps
			// 
			this.grdProps.BackColor = System.Drawing.Color.WhiteSmoke;
			this.grdProps.CommandsBackColor = System.Drawing.Color.WhiteSmoke;
			this.grdProps.CommandsVisibleIfAvailable = true;
			this.ultbMain.SetContextMenuUltra(this.grdProps, "View");
			this.grdProps.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.grdProps.LargeButtons = false;
			this.grdProps.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.grdProps.Location = new System.Drawing.Point(0, 18);
			this.grdProps.Name = "grdProps";
			this.grdProps.Size = new System.Drawing.Size(231, 421);
			this.grdProps.TabIndex = 18;
			this.grdProps.Text = "Properties";
			this.grdProps.ViewBackColor = System.Drawing.SystemColors.Window;
			this.grdProps.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.grdProps.Enter += new System.EventHandler(this.grdProps_Enter);
			this.grdProps.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.grdProps_PropertyValueChanged);
			this.grdProps.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.grdProps_SelectedGridItemChanged);
			this.grdProps.SelectedObjectsChanged += new System.EventHandler(this.grdProps_SelectedGridItemChanged);
			this.grdProps.Leave += new System.EventHandler(this.grdProps_Leave);
			// 
			// pnlPreview
			// 
			this.pnlPreview.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ultbMain.SetContextMenuUltra(this.pnlPreview, "View");
			this.pnlPreview.Controls.Add(this.picPreview);
			this.pnlPreview.Location = new System.Drawing.Point(0, 18);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Size = new System.Drawing.Size(231, 140);
			this.pnlPreview.TabIndex = 18;
			this.pnlPreview.Visible = false;
			this.pnlPreview.Resize += new System.EventHandler(this.pnlPreview_Resize);
			// 
			// picPreview
			// 
			this.picPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.picPreview.Location = new System.Drawing.Point(20, 8);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(198, 125);
			this.picPreview.TabIndex = 1;
			this.picPreview.TabStop = false;
			// 
			// pnlWindow
			// 
			this.pnlWindow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlWindow.Location = new System.Drawing.Point(8, 8);
			this.pnlWindow.Name = "pnlWindow";
			this.pnlWindow.Size = new System.Drawing.Size(800, 600);
			this.pnlWindow.TabIndex = 0;
			this.pnlWindow.TabStop = true;
			this.pnlWindow.Click += new System.EventHandler(this.pnlWindow_Click);
			this.pnlWindow.Resize += new System.EventHandler(this.pnlWindow_Resize);
			this.pnlWindow.Enter += new System.EventHandler(this.pnlWindow_Enter);
			this.pnlWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlWindow_MouseUp);
			this.pnlWindow.BackgroundImageChanged += new System.EventHandler(this.pnlWindow_BackgroundImageChanged);
			this.pnlWindow.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWindow_Paint);
			this.pnlWindow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlWindow_MouseMove);
			this.pnlWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlWindow_MouseDown);
			// 
			// pnlMain
			// 
			this.pnlMain.AutoScroll = true;
			this.pnlMain.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlMain.Controls.Add(this.pnlWindow);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 79);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(827, 625);
			this.pnlMain.TabIndex = 4;
			// 
			// stbMain
			// 
			this.stbMain.Location = new System.Drawing.Point(0, 704);
			this.stbMain.Name = "stbMain";
			this.stbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.pnlStack,
            this.pnlFilename,
            this.pnlSaving,
            this.pnlMode});
			this.stbMain.ShowPanels = true;
			this.stbMain.Size = new System.Drawing.Size(1064, 22);
			this.stbMain.TabIndex = 1;
			this.stbMain.Text = "Ready.";
			this.stbMain.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.stbMain_DrawItem);
			// 
			// pnlStack
			// 
			this.pnlStack.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.pnlStack.Text = "Ready.";
			this.pnlStack.Width = 50;
			// 
			// pnlFilename
			// 
			this.pnlFilename.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.pnlFilename.Text = "No file loaded.";
			this.pnlFilename.ToolTipText = "Currently edited Design file";
			this.pnlFilename.Width = 848;
			// 
			// pnlSaving
			// 
			this.pnlSaving.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.pnlSaving.Width = 30;
			// 
			// pnlMode
			// 
			this.pnlMode.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.pnlMode.MinWidth = 120;
			this.pnlMode.Text = "PhoneControl.NET";
			this.pnlMode.ToolTipText = "Current design mode";
			this.pnlMode.Width = 120;
			// 
			// ultbMain
			// 
			this.ultbMain.DockWithinContainer = this;
			this.ultbMain.ImageListSmall = this.imlToolbar;
			this.ultbMain.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Slide;
			this.ultbMain.ShowFullMenusDelay = 500;
			this.ultbMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			_Menu_Toolbar.DockedColumn = 0;
			_Menu_Toolbar.DockedRow = 0;
			_Menu_Toolbar.IsMainMenuBar = true;
			_Menu_Toolbar.Text = "Menu";
			_Menu_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _Menu_Toolbar_Tool1,
            _Menu_Toolbar_Tool2,
            _Menu_Toolbar_Tool3,
            _Menu_Toolbar_Tool4,
            _Menu_Toolbar_Tool5});
			_Tools_Toolbar.DockedColumn = 1;
			_Tools_Toolbar.DockedRow = 1;
			_Tools_Toolbar.Text = "Tools";
			_Tools_Toolbar_Tool2.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool4.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool6.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool10.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool13.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool16.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar_Tool17.InstanceProps.IsFirstInGroup = true;
			_Tools_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _Tools_Toolbar_Tool1,
            _Tools_Toolbar_Tool2,
            _Tools_Toolbar_Tool3,
            _Tools_Toolbar_Tool4,
            _Tools_Toolbar_Tool5,
            _Tools_Toolbar_Tool6,
            _Tools_Toolbar_Tool7,
            _Tools_Toolbar_Tool8,
            _Tools_Toolbar_Tool9,
            _Tools_Toolbar_Tool10,
            _Tools_Toolbar_Tool11,
            _Tools_Toolbar_Tool12,
            _Tools_Toolbar_Tool13,
            _Tools_Toolbar_Tool14,
            _Tools_Toolbar_Tool15,
            _Tools_Toolbar_Tool16,
            _Tools_Toolbar_Tool17,
            _Tools_Toolbar_Tool18});
			_View_Toolbar.DockedColumn = 0;
			_View_Toolbar.DockedRow = 2;
			_View_Toolbar.FloatingSize = new System.Drawing.Size(296, 22);
			_View_Toolbar.Text = "View";
			_View_Toolbar_Tool1.InstanceProps.RecentlyUsed = false;
			_View_Toolbar_Tool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_View_Toolbar_Tool2.InstanceProps.IsFirstInGroup = true;
			_View_Toolbar_Tool2.InstanceProps.RecentlyUsed = false;
			_View_Toolbar_Tool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_View_Toolbar_Tool3.InstanceProps.IsFirstInGroup = true;
			_View_Toolbar_Tool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_View_Toolbar_Tool4.InstanceProps.IsFirstInGroup = true;
			_View_Toolbar_Tool4.InstanceProps.RecentlyUsed = false;
			_View_Toolbar_Tool4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_View_Toolbar_Tool5.InstanceProps.IsFirstInGroup = true;
			_View_Toolbar_Tool5.InstanceProps.RecentlyUsed = false;
			_View_Toolbar_Tool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_View_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _View_Toolbar_Tool1,
            _View_Toolbar_Tool2,
            _View_Toolbar_Tool3,
            _View_Toolbar_Tool4,
            _View_Toolbar_Tool5});
			_Standard_Toolbar.DockedColumn = 0;
			_Standard_Toolbar.DockedRow = 1;
			_Standard_Toolbar.Settings.CaptionPlacement = Infragistics.Win.TextPlacement.PlatformDefault;
			_Standard_Toolbar.Text = "Standard";
			_Standard_Toolbar_Tool1.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool5.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool7.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool8.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool9.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool12.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar_Tool13.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			_Standard_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _Standard_Toolbar_Tool1,
            _Standard_Toolbar_Tool2,
            _Standard_Toolbar_Tool3,
            _Standard_Toolbar_Tool4,
            _Standard_Toolbar_Tool5,
            _Standard_Toolbar_Tool6,
            _Standard_Toolbar_Tool7,
            _Standard_Toolbar_Tool8,
            _Standard_Toolbar_Tool9,
            _Standard_Toolbar_Tool10,
            _Standard_Toolbar_Tool11,
            _Standard_Toolbar_Tool12,
            _Standard_Toolbar_Tool13});
			this.ultbMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _Menu_Toolbar,
            _Tools_Toolbar,
            _View_Toolbar,
            _Standard_Toolbar});
			_appearance0.Image = 2;
			_ButtonTool_0.SharedProps.AppearancesSmall.Appearance = _appearance0;
			_ButtonTool_0.SharedProps.Caption = "&Open";
			_appearance1.Image = 12;
			_ButtonTool_1.SharedProps.AppearancesSmall.Appearance = _appearance1;
			_ButtonTool_1.SharedProps.Caption = "&Save";
			_ButtonTool_1.SharedProps.Enabled = false;
			_appearance2.Image = 13;
			_ButtonTool_2.SharedProps.AppearancesSmall.Appearance = _appearance2;
			_ButtonTool_2.SharedProps.Caption = "Save &as...";
			_ButtonTool_2.SharedProps.Enabled = false;
			_ButtonTool_3.SharedProps.Caption = "E&xit";
			_StateButtonTool_0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_0.SharedProps.Caption = "&Dial panel";
			_StateButtonTool_0.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_StateButtonTool_0.SharedProps.ToolTipText = "Show/hide dail panel";
			_StateButtonTool_1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_1.SharedProps.Caption = "Read S&MS panel";
			_StateButtonTool_1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_StateButtonTool_1.SharedProps.ToolTipText = "Show/hide message panel";
			_StateButtonTool_2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_2.SharedProps.Caption = "Compose SMS panel";
			_StateButtonTool_2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_StateButtonTool_2.SharedProps.ToolTipText = "Show/hide detail panel";
			_StateButtonTool_3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_3.SharedProps.Caption = "&Info panel";
			_StateButtonTool_3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_StateButtonTool_3.SharedProps.ToolTipText = "Show/hide info panel";
			_appearance3.Image = 25;
			_ButtonTool_4.SharedProps.AppearancesSmall.Appearance = _appearance3;
			_ButtonTool_4.SharedProps.Caption = "Nudge &up";
			_appearance4.Image = 22;
			_ButtonTool_5.SharedProps.AppearancesSmall.Appearance = _appearance4;
			_ButtonTool_5.SharedProps.Caption = "Nudge &down";
			_appearance5.Image = 23;
			_ButtonTool_6.SharedProps.AppearancesSmall.Appearance = _appearance5;
			_ButtonTool_6.SharedProps.Caption = "Nudge &left";
			_appearance6.Image = 24;
			_ButtonTool_7.SharedProps.AppearancesSmall.Appearance = _appearance6;
			_ButtonTool_7.SharedProps.Caption = "Nudge &right";
			_appearance7.Image = 18;
			_ButtonTool_8.SharedProps.AppearancesSmall.Appearance = _appearance7;
			_ButtonTool_8.SharedProps.Caption = "&Align left";
			_appearance8.Image = 17;
			_ButtonTool_9.SharedProps.AppearancesSmall.Appearance = _appearance8;
			_ButtonTool_9.SharedProps.Caption = "Align &center";
			_appearance9.Image = 20;
			_ButtonTool_10.SharedProps.AppearancesSmall.Appearance = _appearance9;
			_ButtonTool_10.SharedProps.Caption = "Al&ign right";
			_appearance10.Image = 21;
			_ButtonTool_11.SharedProps.AppearancesSmall.Appearance = _appearance10;
			_ButtonTool_11.SharedProps.Caption = "Align &top";
			_appearance11.Image = 19;
			_ButtonTool_12.SharedProps.AppearancesSmall.Appearance = _appearance11;
			_ButtonTool_12.SharedProps.Caption = "Align &middle";
			_appearance12.Image = 16;
			_ButtonTool_13.SharedProps.AppearancesSmall.Appearance = _appearance12;
			_ButtonTool_13.SharedProps.Caption = "Align &bottom";
			_appearance13.Image = 3;
			_ButtonTool_14.SharedProps.AppearancesSmall.Appearance = _appearance13;
			_ButtonTool_14.SharedProps.Caption = "Bring to front";
			_appearance14.Image = 0;
			_ButtonTool_15.SharedProps.AppearancesSmall.Appearance = _appearance14;
			_ButtonTool_15.SharedProps.Caption = "Send to back";
			_appearance15.Image = 9;
			_ButtonTool_16.SharedProps.AppearancesSmall.Appearance = _appearance15;
			_ButtonTool_16.SharedProps.Caption = "&Grid";
			_appearance16.Image = 10;
			_ButtonTool_17.SharedProps.AppearancesSmall.Appearance = _appearance16;
			_ButtonTool_17.SharedProps.Caption = "Undo";
			_ButtonTool_17.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			_appearance17.Image = 11;
			_ButtonTool_18.SharedProps.AppearancesSmall.Appearance = _appearance17;
			_ButtonTool_18.SharedProps.Caption = "Lock &position";
			_appearance18.Image = 1;
			_ButtonTool_19.SharedProps.AppearancesSmall.Appearance = _appearance18;
			_ButtonTool_19.SharedProps.Caption = "&Options";
			_PopupMenuTool_1.SharedProps.Caption = "&Help";
			_PopupMenuTool_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ButtonTool_20});
			_PopupMenuTool_2.SharedProps.Caption = "&File";
			_PopupMenuTool_3.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_21.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_24.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_25.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_26.InstanceProps.IsFirstInGroup = true;
			_PopupMenuTool_2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _PopupMenuTool_3,
            _ButtonTool_21,
            _ButtonTool_22,
            _ButtonTool_23,
            _ButtonTool_24,
            _ButtonTool_25,
            _ButtonTool_26});
			_PopupMenuTool_4.SharedProps.Caption = "&Tools";
			_ButtonTool_28.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_30.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_34.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_39.InstanceProps.IsFirstInGroup = true;
			_ButtonTool_40.InstanceProps.IsFirstInGroup = true;
			_PopupMenuTool_4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ButtonTool_27,
            _ButtonTool_28,
            _ButtonTool_29,
            _ButtonTool_30,
            _ButtonTool_31,
            _ButtonTool_32,
            _ButtonTool_33,
            _ButtonTool_34,
            _ButtonTool_35,
            _ButtonTool_36,
            _ButtonTool_37,
            _ButtonTool_38,
            _ButtonTool_39,
            _ButtonTool_40});
			_PopupMenuTool_5.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			_PopupMenuTool_5.SharedProps.Caption = "&View";
			_StateButtonTool_4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_7.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_ButtonTool_41.InstanceProps.IsFirstInGroup = true;
			_PopupMenuTool_5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _StateButtonTool_4,
            _StateButtonTool_5,
            _StateButtonTool_6,
            _StateButtonTool_7,
            _StateButtonTool_8,
            _ButtonTool_41});
			_appearance19.Image = 8;
			_ButtonTool_42.SharedProps.AppearancesSmall.Appearance = _appearance19;
			_ButtonTool_42.SharedProps.Caption = "&About";
			_PopupMenuTool_6.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
			_appearance20.Image = 6;
			_PopupMenuTool_6.SharedProps.AppearancesSmall.Appearance = _appearance20;
			_PopupMenuTool_6.SharedProps.Caption = "&New";
			_PopupMenuTool_6.SharedProps.ShowInCustomizer = false;
			_PopupMenuTool_6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ButtonTool_43,
            _ButtonTool_44,
            _ButtonTool_45,
            _ButtonTool_46,
            _ButtonTool_47,
            _ButtonTool_48});
			_ButtonTool_49.SharedProps.Caption = "&Button";
			_ButtonTool_50.SharedProps.Caption = "&Panel";
			_ButtonTool_51.SharedProps.Caption = "&Listbox";
			_ButtonTool_52.SharedProps.Caption = "&Label";
			_ButtonTool_53.SharedProps.Caption = "&Image";
			_appearance21.Image = 26;
			_ButtonTool_54.SharedProps.AppearancesSmall.Appearance = _appearance21;
			_ButtonTool_54.SharedProps.Caption = "&Snap on Grid";
			_ButtonTool_54.SharedProps.Enabled = false;
			_appearance22.Image = 27;
			_ButtonTool_55.SharedProps.AppearancesSmall.Appearance = _appearance22;
			_ButtonTool_55.SharedProps.Caption = "Align t&o Grid";
			_ButtonTool_55.SharedProps.Enabled = false;
			_PopupMenuTool_7.SharedProps.Caption = "&Edit";
			_ButtonTool_57.InstanceProps.IsFirstInGroup = true;
			_PopupMenuTool_7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ButtonTool_56,
            _ButtonTool_57,
            _ButtonTool_58,
            _ButtonTool_59});
			_appearance23.Image = 28;
			_ButtonTool_60.SharedProps.AppearancesSmall.Appearance = _appearance23;
			_ButtonTool_60.SharedProps.Caption = "&Cut";
			_ButtonTool_60.SharedProps.Enabled = false;
			_ButtonTool_60.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			_appearance24.Image = 29;
			_ButtonTool_61.SharedProps.AppearancesSmall.Appearance = _appearance24;
			_ButtonTool_61.SharedProps.Caption = "Cop&y";
			_ButtonTool_61.SharedProps.Enabled = false;
			_ButtonTool_61.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			_appearance25.Image = 15;
			_ButtonTool_62.SharedProps.AppearancesSmall.Appearance = _appearance25;
			_ButtonTool_62.SharedProps.Caption = "&Paste";
			_ButtonTool_62.SharedProps.Enabled = false;
			_ButtonTool_62.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			_appearance26.Image = 30;
			_ButtonTool_63.SharedProps.AppearancesSmall.Appearance = _appearance26;
			_ButtonTool_63.SharedProps.Caption = "S&cale window";
			_appearance27.Image = 31;
			_ButtonTool_64.SharedProps.AppearancesSmall.Appearance = _appearance27;
			_ButtonTool_64.SharedProps.Caption = "Make screenshot";
			_ButtonTool_64.SharedProps.Enabled = false;
			_appearance28.Image = 32;
			_ButtonTool_65.SharedProps.AppearancesSmall.Appearance = _appearance28;
			_ButtonTool_65.SharedProps.Caption = "Build &ZIP";
			_ButtonTool_65.SharedProps.Enabled = false;
			_StateButtonTool_9.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Button;
			_StateButtonTool_9.SharedProps.Caption = "&Call Info panel";
			_StateButtonTool_9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_ButtonTool_66.SharedProps.Caption = "&Tab Index";
			_ButtonTool_66.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_ButtonTool_66.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F12;
			_appearance29.Image = ((object)(resources.GetObject("appearance30.Image")));
			_ButtonTool_67.SharedProps.AppearancesSmall.Appearance = _appearance29;
			_ButtonTool_67.SharedProps.Caption = "&Export skin";
			_ButtonTool_67.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F12;
			_ButtonTool_68.SharedProps.Caption = "Slider";
			_ButtonTool_69.SharedProps.Caption = "Switch mode";
			this.ultbMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ButtonTool_0,
            _ButtonTool_1,
            _ButtonTool_2,
            _ButtonTool_3,
            _StateButtonTool_0,
            _StateButtonTool_1,
            _StateButtonTool_2,
            _StateButtonTool_3,
            _ButtonTool_4,
            _ButtonTool_5,
            _ButtonTool_6,
            _ButtonTool_7,
            _ButtonTool_8,
            _ButtonTool_9,
            _ButtonTool_10,
            _ButtonTool_11,
            _ButtonTool_12,
            _ButtonTool_13,
            _ButtonTool_14,
            _ButtonTool_15,
            _ButtonTool_16,
            _ButtonTool_17,
            _ButtonTool_18,
            _ButtonTool_19,
            _PopupMenuTool_1,
            _PopupMenuTool_2,
            _PopupMenuTool_4,
            _PopupMenuTool_5,
            _ButtonTool_42,
            _PopupMenuTool_6,
            _ButtonTool_49,
            _ButtonTool_50,
            _ButtonTool_51,
            _ButtonTool_52,
            _ButtonTool_53,
            _ButtonTool_54,
            _ButtonTool_55,
            _PopupMenuTool_7,
            _ButtonTool_60,
            _ButtonTool_61,
            _ButtonTool_62,
            _ButtonTool_63,
            _ButtonTool_64,
            _ButtonTool_65,
            _StateButtonTool_9,
            _ButtonTool_66,
            _ButtonTool_67,
            _ButtonTool_68,
            _ButtonTool_69});
			this.ultbMain.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultbMain_ToolClick);
			// 
			// imlToolbar
			// 
			this.imlToolbar.ImageSize = new System.Drawing.Size(16, 16);
			this.imlToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolbar.ImageStream")));
			this.imlToolbar.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// _frmMain_Toolbars_Dock_Area_Left
			// 
			this._frmMain_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmMain_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._frmMain_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmMain_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 79);
			this._frmMain_Toolbars_Dock_Area_Left.Name = "_frmMain_Toolbars_Dock_Area_Left";
			this._frmMain_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 625);
			this._frmMain_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultbMain;
			// 
			// _frmMain_Toolbars_Dock_Area_Right
			// 
			this._frmMain_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmMain_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._frmMain_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmMain_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1064, 79);
			this._frmMain_Toolbars_Dock_Area_Right.Name = "_frmMain_Toolbars_Dock_Area_Right";
			this._frmMain_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 625);
			this._frmMain_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultbMain;
			// 
			// _frmMain_Toolbars_Dock_Area_Top
			// 
			this._frmMain_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmMain_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._frmMain_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmMain_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._frmMain_Toolbars_Dock_Area_Top.Name = "_frmMain_Toolbars_Dock_Area_Top";
			this._frmMain_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1064, 79);
			this._frmMain_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultbMain;
			// 
			// _frmMain_Toolbars_Dock_Area_Bottom
			// 
			this._frmMain_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmMain_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._frmMain_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmMain_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 704);
			this._frmMain_Toolbars_Dock_Area_Bottom.Name = "_frmMain_Toolbars_Dock_Area_Bottom";
			this._frmMain_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1064, 0);
			this._frmMain_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultbMain;
			// 
			// dockMain
			// 
			this.dockMain.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
			this.dockMain.CaptionStyle = Infragistics.Win.UltraWinDock.CaptionStyle.NonClientArea;
			_dockMain_TabGroup1.DockedBefore = new System.Guid("0bff0d68-0f2d-47f6-918e-67c592bffab0");
			_LeftTop.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			_dockMain_LeftControl.Control = this.lstControls;
			_dockMain_LeftControl.OriginalControlBounds = new System.Drawing.Rectangle(568, 200, 192, 180);
			_dockMain_LeftControl.Size = new System.Drawing.Size(231, 441);
			_dockMain_LeftControl.Text = "Controls";
			_dockMain_RightControl.Control = this.grdProps;
			_dockMain_RightControl.OriginalControlBounds = new System.Drawing.Rectangle(72, 48, 192, 408);
			_dockMain_RightControl.Size = new System.Drawing.Size(231, 441);
			_dockMain_RightControl.Text = "Properties";
			_LeftTop.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            _dockMain_LeftControl,
            _dockMain_RightControl});
			_LeftTop.Size = new System.Drawing.Size(231, 460);
			_dockMain_RightMiddle.Control = this.pnlPreview;
			_dockMain_RightMiddle.OriginalControlBounds = new System.Drawing.Rectangle(24, 472, 240, 104);
			_dockMain_RightMiddle.Size = new System.Drawing.Size(231, 158);
			_dockMain_RightMiddle.Text = "Preview";
			_dockMain_TabGroup1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            _LeftTop,
            _dockMain_RightMiddle});
			_dockMain_TabGroup1.SelectedTabIndex = 1;
			_dockMain_TabGroup1.Size = new System.Drawing.Size(231, 625);
			_dockMain_Floating0.DockedBefore = new System.Guid("3dfa49f3-cb4c-4e14-9d86-dd5e31d705a1");
			_dockMain_Floating0.FloatingLocation = new System.Drawing.Point(799, 604);
			_dockMain_Floating0.Size = new System.Drawing.Size(189, 206);
			_dockMain_Floating1.DockedBefore = new System.Guid("6eed78ce-49fa-45a3-b6d5-1ac46310a919");
			_dockMain_Floating1.FloatingLocation = new System.Drawing.Point(645, 238);
			_dockMain_Floating1.Size = new System.Drawing.Size(231, 441);
			_dockMain_Floating2.FloatingLocation = new System.Drawing.Point(592, 297);
			_dockMain_Floating2.Size = new System.Drawing.Size(231, 441);
			this.dockMain.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            _dockMain_TabGroup1,
            _dockMain_Floating0,
            _dockMain_Floating1,
            _dockMain_Floating2});
			this.dockMain.HostControl = this;
			this.dockMain.ShowCloseButton = false;
			this.dockMain.ShowPinButton = false;
			this.dockMain.SplitterBarWidth = 6;
			// 
			// _frmMainUnpinnedTabAreaLeft
			// 
			this._frmMainUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._frmMainUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._frmMainUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 79);
			this._frmMainUnpinnedTabAreaLeft.Name = "_frmMainUnpinnedTabAreaLeft";
			this._frmMainUnpinnedTabAreaLeft.Owner = this.dockMain;
			this._frmMainUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 625);
			this._frmMainUnpinnedTabAreaLeft.TabIndex = 9;
			// 
			// _frmMainUnpinnedTabAreaRight
			// 
			this._frmMainUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._frmMainUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._frmMainUnpinnedTabAreaRight.Location = new System.Drawing.Point(1064, 79);
			this._frmMainUnpinnedTabAreaRight.Name = "_frmMainUnpinnedTabAreaRight";
			this._frmMainUnpinnedTabAreaRight.Owner = this.dockMain;
			this._frmMainUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 625);
			this._frmMainUnpinnedTabAreaRight.TabIndex = 10;
			// 
			// _frmMainUnpinnedTabAreaTop
			// 
			this._frmMainUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._frmMainUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._frmMainUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 79);
			this._frmMainUnpinnedTabAreaTop.Name = "_frmMainUnpinnedTabAreaTop";
			this._frmMainUnpinnedTabAreaTop.Owner = this.dockMain;
			this._frmMainUnpinnedTabAreaTop.Size = new System.Drawing.Size(1064, 0);
			this._frmMainUnpinnedTabAreaTop.TabIndex = 11;
			// 
			// _frmMainUnpinnedTabAreaBottom
			// 
			this._frmMainUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._frmMainUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._frmMainUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 704);
			this._frmMainUnpinnedTabAreaBottom.Name = "_frmMainUnpinnedTabAreaBottom";
			this._frmMainUnpinnedTabAreaBottom.Owner = this.dockMain;
			this._frmMainUnpinnedTabAreaBottom.Size = new System.Drawing.Size(1064, 0);
			this._frmMainUnpinnedTabAreaBottom.TabIndex = 12;
			// 
			// _frmMainAutoHideControl
			// 
			this._frmMainAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._frmMainAutoHideControl.Location = new System.Drawing.Point(0, 0);
			this._frmMainAutoHideControl.Name = "_frmMainAutoHideControl";
			this._frmMainAutoHideControl.Owner = this.dockMain;
			this._frmMainAutoHideControl.TabIndex = 13;
			// 
			// dockableWindow3
			// 
			this.dockableWindow3.Controls.Add(this.lstControls);
			this.dockableWindow3.Location = new System.Drawing.Point(6, 0);
			this.dockableWindow3.Name = "dockableWindow3";
			this.dockableWindow3.Owner = this.dockMain;
			this.dockableWindow3.Size = new System.Drawing.Size(231, 441);
			this.dockableWindow3.TabIndex = 2;
			// 
			// dockableWindow2
			// 
			this.dockableWindow2.Controls.Add(this.grdProps);
			this.dockableWindow2.Location = new System.Drawing.Point(-10000, 0);
			this.dockableWindow2.Name = "dockableWindow2";
			this.dockableWindow2.Owner = this.dockMain;
			this.dockableWindow2.Size = new System.Drawing.Size(235, 441);
			this.dockableWindow2.TabIndex = 1;
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Controls.Add(this.pnlPreview);
			this.dockableWindow1.Location = new System.Drawing.Point(6, 467);
			this.dockableWindow1.Name = "dockableWindow1";
			this.dockableWindow1.Owner = this.dockMain;
			this.dockableWindow1.Size = new System.Drawing.Size(231, 158);
			this.dockableWindow1.TabIndex = 0;
			// 
			// windowDockingArea3
			// 
			this.windowDockingArea3.Controls.Add(this.dockableWindow3);
			this.windowDockingArea3.Controls.Add(this.dockableWindow2);
			this.windowDockingArea3.Controls.Add(this.dockableWindow1);
			this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea3.Location = new System.Drawing.Point(827, 79);
			this.windowDockingArea3.Name = "windowDockingArea3";
			this.windowDockingArea3.Owner = this.dockMain;
			this.windowDockingArea3.Size = new System.Drawing.Size(237, 625);
			this.windowDockingArea3.TabIndex = 0;
			// 
			// windowDockingArea4
			// 
			this.windowDockingArea4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.windowDockingArea4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea4.Location = new System.Drawing.Point(827, 79);
			this.windowDockingArea4.Name = "windowDockingArea4";
			this.windowDockingArea4.Owner = this.dockMain;
			this.windowDockingArea4.Size = new System.Drawing.Size(189, 206);
			this.windowDockingArea4.TabIndex = 25;
			// 
			// windowDockingArea1
			// 
			this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea1.Location = new System.Drawing.Point(4, 4);
			this.windowDockingArea1.Name = "windowDockingArea1";
			this.windowDockingArea1.Owner = this.dockMain;
			this.windowDockingArea1.Size = new System.Drawing.Size(231, 441);
			this.windowDockingArea1.TabIndex = 0;
			// 
			// windowDockingArea5
			// 
			this.windowDockingArea5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.windowDockingArea5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea5.Location = new System.Drawing.Point(4, 4);
			this.windowDockingArea5.Name = "windowDockingArea5";
			this.windowDockingArea5.Owner = this.dockMain;
			this.windowDockingArea5.Size = new System.Drawing.Size(231, 441);
			this.windowDockingArea5.TabIndex = 0;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1064, 726);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this._frmMainAutoHideControl);
			this.Controls.Add(this.windowDockingArea3);
			this.Controls.Add(this._frmMain_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._frmMain_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._frmMain_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._frmMain_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.stbMain);
			this.Controls.Add(this._frmMainUnpinnedTabAreaTop);
			this.Controls.Add(this._frmMainUnpinnedTabAreaBottom);
			this.Controls.Add(this._frmMainUnpinnedTabAreaLeft);
			this.Controls.Add(this._frmMainUnpinnedTabAreaRight);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "frmMain";
			this.Text = "PhoneControl Visual Designer";
			this.Closed +=
				new System.EventHandler(this.frmMain_Closed);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmMain_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
			this.pnlPreview.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlStack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlFilename)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSaving)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultbMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockMain)).EndInit();
			this.dockableWindow3.ResumeLayout(false);
			this.dockableWindow2.ResumeLayout(false);
			this.dockableWindow1.ResumeLayout(false);
			this.windowDockingArea3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
