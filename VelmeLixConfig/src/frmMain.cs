/*
 * Edits an XML configuration file through a Windows Forms tree and property editor, guided by a
 * second XML description file that says which child elements, attributes and value editors each
 * element allows. At start-up the constructor loads localized UI strings, the first *.Tags.xml
 * description file and the configuration file. Load then mirrors the configuration's elements into
 * the tree, and each TreeNode's Tag holds its XmlNode. Selecting a node looks up its element path
 * in the description to fill the append menu, the attribute grid menu and the content editor (text
 * box, combo box, spinner or file picker). Edits only set the Valid flag; UpdateData later copies
 * them into the XmlNode of activeTreeNode before selection, focus or tab changes and before
 * saving, while Dirty tracks unsaved changes for the close and open prompts.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace VelmeLixConfig
{
	/// <summary>
	/// Main application object for the PhoneControl.NET configurator.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView tvwMain;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.Panel pnlSettings;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblText2;
		private System.Windows.Forms.TextBox txtContent;
		private System.Windows.Forms.DataGrid grdAttribs;
		private System.Data.DataSet dsAttribs;
		private System.Data.DataTable tblAttribs;
		private System.Data.DataColumn colName;
		private System.Data.DataColumn colValue;
		private System.Windows.Forms.ContextMenu mnuPopupTree;
		private System.Windows.Forms.MenuItem mnuInsert;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.ContextMenu mnuPopupGrid;
		private System.Windows.Forms.Button btnSelInput;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.TextBox txtXML;
		private System.Windows.Forms.TabPage tabXml;
		private System.Windows.Forms.TabPage tabDefault;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.ComboBox cboOptions;
		private System.Windows.Forms.Button btnFile;
		private System.Windows.Forms.NumericUpDown spnValue;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip ttpMain;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dgcText;
		private System.Windows.Forms.DataGridBoolColumn dgcBool;
		private System.Windows.Forms.Button btnAppendChild;
		private System.Windows.Forms.Button btnDeleteItem;
		private System.Windows.Forms.Button btnCopyItem;
		private System.Windows.Forms.ContextMenu mnuPopupAppend;
		private System.Windows.Forms.ImageList imlIcons;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Bare name at first; the constructor may replace it from the description file's
		/// defaultFile attribute and then prefixes the start-up folder, and opening another file
		/// replaces it with that file's full path. Save writes to whatever it holds.
		/// </summary>
		string cfgName			= "VelmeLix.Config.xml";
		/// <summary>
		/// Search mask for the description file; only the first match returned by
		/// Directory.GetFiles is loaded.
		/// </summary>
		string tagsName			= "*.Tags.xml";
		string appName			= "PhoneControl.NET Configurator";

		/// <summary>
		/// Null until LoadXmlFile runs; every tree node's Tag refers to a node inside this
		/// document, so replacing it requires SetupTreeView.
		/// </summary>
		XmlDocument configurationXml		= null;
		/// <summary>
		/// Queried by SetupContextMenu with element paths under Culture elements; its root
		/// attributes also supply the window settings and its __icon attributes the tree icons.
		/// </summary>
		XmlDocument tagsXml					= null;
		/// <summary>
		/// Localized UI strings, read by GetTextFromXml through Text elements keyed by id.
		/// </summary>
		XmlDocument textXml					= new XmlDocument();
		/// <summary>
		/// Tree node whose XmlNode receives pending edits; set in AfterSelect and still pointing at
		/// the old node during BeforeSelect, which lets UpdateData commit to the node being left.
		/// </summary>
		TreeNode	activeTreeNode			= null;
		/// <summary>
		/// One dialog instance reused by Input for every prompt.
		/// </summary>
		frmInput	inputDialog				= new frmInput("Enter text:");
		ResourceManager resourceManager		= new ResourceManager("VelmeLixConfig.Resource", Assembly.GetExecutingAssembly());
		/// <summary>
		/// Set by grdAttribs_MouseDown and read by SetupContextMenu to choose between the value
		/// menu and the add-attribute menu.
		/// </summary>
		DataGrid.HitTestInfo	hitTestInfo	= null;
		/// <summary>
		/// Culture name that picks the localization file and the Culture element in the
		/// description; the first command-line argument overrides it.
		/// </summary>
		string		currentCulture			= System.Globalization.CultureInfo.CurrentUICulture.Name;
		/// <summary>
		/// Label of the append entry that asks for a typed element name; mnuFreeText_Click
		/// recognises the entry by this text, and since element names cannot contain spaces no
		/// described child collides with it.
		/// </summary>
		string		freeText				= "Free text";
		/// <summary>
		/// Dialog filter for the grid's file menu entry, stored by SelectFile and used by
		/// mnuAttribs2_Click.
		/// </summary>
		string		fileMask				= null;
		bool		isDirty					= false;
		bool		isValidated				= false;
		/// <summary>
		/// Mirrors the configuration root's allowFreeText attribute; enables free-text appends and
		/// keeps the attribute grid visible.
		/// </summary>
		bool		isFreeText				= false;
		/// <summary>
		/// Set by EvalOptions for rfile options so both file pickers convert the chosen path with
		/// GetRelPath.
		/// </summary>
		bool		isRelativePath			= false;
		/// <summary>
		/// Grid row last right-clicked; -1 means no row is waiting for a value from the grid menu.
		/// </summary>
		int			currentRow				= -1;
		/// <summary>
		/// Element names from the description that carry an __icon attribute, in the order their
		/// images were added; the name at index i has image i+1 because image 0 is a blank
		/// placeholder.
		/// </summary>
		ArrayList	iconNames				= new ArrayList();

		/// <summary>
		/// Configuration has unsaved changes.
		/// </summary>
		private bool Dirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		/// <summary>
		/// Input has to be transferred to the actual node.
		/// </summary>
		private bool Valid
		{
			// Set by edits in the content controls or grid and by menu-driven attribute changes;
			// cleared after a commit on selection change or text box leave, and by AfterSelect
			// after it refills the controls.
			get { return isValidated; }
			set { isValidated = value; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="args">Extract command line arguments.</param>
		public frmMain(string[] args)
		{
			// Optional first argument is a culture name such as de-DE; it must be set before
			// InitTextSettings picks the string file.
			if(args.Length > 0) 
			{
				currentCulture = args[0];
			}
			// Strings are loaded before the controls exist; InitTooltips and InitText below need
			// both.
			this.InitTextSettings();
			InitializeComponent();

			try
			{
                // No matching file leaves the array empty, so tags[0] throws and the catch below
                // reports it.
                string[] tags = Directory.GetFiles(Application.StartupPath, tagsName);

				tagsXml = new XmlDataDocument();
				tagsXml.XmlResolver = null;
				tagsXml.Load(tags[0]);

				// Each optional root attribute of the description overrides a default; empty
				// values are ignored, and unreadable image or icon files are skipped silently.
				XmlNode tag = tagsXml.DocumentElement.Attributes.GetNamedItem("image");
				if(tag != null)
				{
					try
					{
						panel3.BackgroundImage = System.Drawing.Image.FromFile(tag.Value.ToString());
					}
					catch(Exception) {}
				}
				tag = tagsXml.DocumentElement.Attributes.GetNamedItem("caption");
				if(tag != null && tag.Value.ToString() != "")
				{
					this.Text = tag.Value.ToString();
				}
				tag = tagsXml.DocumentElement.Attributes.GetNamedItem("appName");
				if(tag != null && tag.Value.ToString() != "")
				{
					appName = tag.Value.ToString();
				}
				tag = tagsXml.DocumentElement.Attributes.GetNamedItem("defaultFile");
				if(tag != null && tag.Value.ToString() != "")
				{
					cfgName = tag.Value.ToString();
				}
				tag = tagsXml.DocumentElement.Attributes.GetNamedItem("icon");
				if(tag != null)
				{
					try
					{
						if(tag.Value.ToString() != "")
						{
							this.Icon = new System.Drawing.Icon(tag.Value.ToString());
						}
					}
					catch(Exception) {}
				}

				// Index 0 is a blank image that AddNode gives to elements without their own icon.
				imlIcons.Images.Add(new Bitmap(16,16));

				foreach (XmlNode node in tagsXml.DocumentElement.SelectNodes("//*"))
				{
					if(node.Attributes != null) 
					{
						XmlNode map = node.Attributes.GetNamedItem("__icon");
						if(map != null && map.InnerText != "") 
						{
							try
							{
								// Backslashes in the __icon value become the platform separator
								// and the path is taken relative to the start-up folder.
								Image iconImage = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath, map.InnerText.Replace('\\', Path.DirectorySeparatorChar)));
								imlIcons.Images.Add(iconImage);
								iconNames.Add(node.Name);
							}
							catch(Exception) {}
						}
					}
				}
				// Only the placeholder was added, so the tree drops the image list and shows no
				// icons.
				if(imlIcons.Images.Count == 1) 
				{
					tvwMain.ImageList = null;
				}
			}
			catch(Exception)
			{
				MessageBox.Show(this, tagsName + this.GetResString("strNotFound"), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
			}

			// From here on cfgName is an absolute path, so defaultFile is taken relative to the
			// start-up folder.
			cfgName = Application.StartupPath + "\\" + cfgName;

			this.InitTooltips();
			this.InitText();

			// The tree is built later in frmMain_Load; clearing here drops the placeholder nodes
			// the designer added.
			this.LoadXmlFile();
			tvwMain.Nodes.Clear();
		}

		private void InitTextSettings() 
		{
			// For example culture de-DE loads Localization\Configurator\de-DE.xml under the
			// start-up folder; a missing file falls back to en-EN.xml.
			string textFile = this.currentCulture + ".xml";
			string textDir	= Application.StartupPath + "\\Localization\\Configurator\\";
			if(!File.Exists(textDir + textFile))
			{
				// Fallback to EN_en. Also it's possible that EN-en is not available like the other variants.
				// There is not check in this case.
				this.currentCulture = "en-EN";
				textFile = this.currentCulture + ".xml";
				if(!File.Exists(textDir + textFile))
				{
					string failure = "Fatal error:\r\n\r\nThere is no valid text file available.\nPlease check your installation!";
					MessageBox.Show(failure, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Application.Exit();
				}
			}
			try
			{
				textXml.XmlResolver = null;
				textXml.Load(textDir + textFile);
			}
			catch(Exception tle)
			{
				// An exception raised from System.Xml means the file was found but could not be
				// parsed, which gets its own message.
				if(tle.Source.ToLower() == "system.xml") {
					MessageBox.Show(this, textFile + String.Format("The content of the XML file is misspelled.\nFailure:\n\n{0}", tle.Message), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else {
					MessageBox.Show(this, String.Format("Cannot load text file!\nFailure:\n\n{0}", tle.Message), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				Application.Exit();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(frmMain));
			this.tvwMain = new System.Windows.Forms.TreeView();
			this.mnuPopupTree = new System.Windows.Forms.ContextMenu();
			this.mnuInsert = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.imlIcons = new System.Windows.Forms.ImageList(this.components);
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnSelInput = new System.Windows.Forms.Button();
			this.lblText1 = new System.Windows.Forms.Label();
			this.pnlSettings = new System.Windows.Forms.Panel();
			this.spnValue = new System.Windows.Forms.NumericUpDown();
			this.btnFile = new System.Windows.Forms.Button();
			this.cboOptions = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.grdAttribs = new System.Windows.Forms.DataGrid();
			this.mnuPopupGrid = new System.Windows.Forms.ContextMenu();
			this.dsAttribs = new System.Data.DataSet();
			this.tblAttribs = new System.Data.DataTable();
			this.colName = new System.Data.DataColumn();
			this.colValue = new System.Data.DataColumn();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dgcText = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcBool = new System.Windows.Forms.DataGridBoolColumn();
			this.txtContent = new System.Windows.Forms.TextBox();
			this.lblText2 = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabDefault = new System.Windows.Forms.TabPage();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCopyItem = new System.Windows.Forms.Button();
			this.btnDeleteItem = new System.Windows.Forms.Button();
			this.btnAppendChild = new System.Windows.Forms.Button();
			this.tabXml = new System.Windows.Forms.TabPage();
			this.txtXML = new System.Windows.Forms.TextBox();
			this.lblDesc = new System.Windows.Forms.Label();
			this.ttpMain = new System.Windows.Forms.ToolTip(this.components);
			this.mnuPopupAppend = new System.Windows.Forms.ContextMenu();
			this.panel3.SuspendLayout();
			this.pnlSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spnValue)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdAttribs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsAttribs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblAttribs)).BeginInit();
			this.tabMain.SuspendLayout();
			this.tabDefault.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tabXml.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvwMain
			// 
			this.tvwMain.BackColor = System.Drawing.Color.GhostWhite;
			this.tvwMain.ContextMenu = this.mnuPopupTree;
			this.tvwMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvwMain.Font = new System.Drawing.Font("Tahoma", 10F);
			this.tvwMain.ForeColor = System.Drawing.Color.Black;
			this.tvwMain.FullRowSelect = true;
			this.tvwMain.HideSelection = false;
			this.tvwMain.ImageList = this.imlIcons;
			this.tvwMain.Location = new System.Drawing.Point(0, 8);
			this.tvwMain.Name = "tvwMain";
			this.tvwMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				 new System.Windows.Forms.TreeNode("Communication"),
																				 new System.Windows.Forms.TreeNode("Design (skin)"),
																				 new System.Windows.Forms.TreeNode("KeyMap"),
																				 new System.Windows.Forms.TreeNode("Language"),
																				 new System.Windows.Forms.TreeNode("Other")});
			this.tvwMain.PathSeparator = "/";
			this.tvwMain.Size = new System.Drawing.Size(264, 202);
			this.tvwMain.Sorted = true;
			this.tvwMain.TabIndex = 1;
			this.ttpMain.SetToolTip(this.tvwMain, "Right click a node to get the options.");
			this.tvwMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvwMain_KeyDown);
			this.tvwMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwMain_MouseDown);
			this.tvwMain.Validating += new System.ComponentModel.CancelEventHandler(this.tvwMain_Validating);
			this.tvwMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwMain_AfterSelect);
			this.tvwMain.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwMain_BeforeSelect);
			// 
			// mnuPopupTree
			// 
			this.mnuPopupTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuInsert,
																						 this.mnuDelete,
																						 this.mnuCopy});
			this.mnuPopupTree.Popup += new System.EventHandler(this.mnuPopupTree_Popup);
			// 
			// mnuInsert
			// 
			this.mnuInsert.Index = 0;
			this.mnuInsert.Text = "&Append child";
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 1;
			this.mnuDelete.Text = "&Delete item";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Index = 2;
			this.mnuCopy.Text = "&Copy item";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// imlIcons
			// 
			this.imlIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imlIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.imlIcons.TransparentColor = System.Drawing.Color.White;
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Controls.Add(this.btnSelInput);
			this.panel3.Controls.Add(this.lblText1);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(738, 108);
			this.panel3.TabIndex = 18;
			// 
			// btnSelInput
			// 
			this.btnSelInput.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnSelInput.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelInput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelInput.Location = new System.Drawing.Point(607, 78);
			this.btnSelInput.Name = "btnSelInput";
			this.btnSelInput.Size = new System.Drawing.Size(28, 20);
			this.btnSelInput.TabIndex = 7;
			this.btnSelInput.Text = "...";
			this.btnSelInput.Click += new System.EventHandler(this.btnSelInput_Click);
			// 
			// lblText1
			// 
			this.lblText1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblText1.BackColor = System.Drawing.Color.Transparent;
			this.lblText1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText1.Location = new System.Drawing.Point(8, 80);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(591, 20);
			this.lblText1.TabIndex = 8;
			this.lblText1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlSettings
			// 
			this.pnlSettings.AutoScroll = true;
			this.pnlSettings.Controls.Add(this.spnValue);
			this.pnlSettings.Controls.Add(this.btnFile);
			this.pnlSettings.Controls.Add(this.cboOptions);
			this.pnlSettings.Controls.Add(this.panel1);
			this.pnlSettings.Controls.Add(this.txtContent);
			this.pnlSettings.Controls.Add(this.lblText2);
			this.pnlSettings.DockPadding.Left = 3;
			this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSettings.Location = new System.Drawing.Point(270, 0);
			this.pnlSettings.Name = "pnlSettings";
			this.pnlSettings.Size = new System.Drawing.Size(345, 270);
			this.pnlSettings.TabIndex = 19;
			this.pnlSettings.Resize += new System.EventHandler(this.pnlSettings_Resize);
			// 
			// spnValue
			// 
			this.spnValue.BackColor = System.Drawing.Color.GhostWhite;
			this.spnValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spnValue.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.spnValue.ForeColor = System.Drawing.Color.Black;
			this.spnValue.Location = new System.Drawing.Point(64, 8);
			this.spnValue.Name = "spnValue";
			this.spnValue.Size = new System.Drawing.Size(80, 23);
			this.spnValue.TabIndex = 9;
			this.ttpMain.SetToolTip(this.spnValue, "Enter the content here.");
			this.spnValue.Visible = false;
			this.spnValue.ValueChanged += new System.EventHandler(this.spnValue_ValueChanged);
			this.spnValue.Validating += new System.ComponentModel.CancelEventHandler(this.spnValue_Validating);
			this.spnValue.Paint += new System.Windows.Forms.PaintEventHandler(this.spnValue_Paint);
			// 
			// btnFile
			// 
			this.btnFile.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnFile.Location = new System.Drawing.Point(318, 8);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(27, 24);
			this.btnFile.TabIndex = 8;
			this.btnFile.Text = "...";
			this.btnFile.Visible = false;
			this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
			// 
			// cboOptions
			// 
			this.cboOptions.BackColor = System.Drawing.Color.GhostWhite;
			this.cboOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOptions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboOptions.ForeColor = System.Drawing.Color.Black;
			this.cboOptions.Location = new System.Drawing.Point(64, 8);
			this.cboOptions.Name = "cboOptions";
			this.cboOptions.Size = new System.Drawing.Size(200, 24);
			this.cboOptions.TabIndex = 5;
			this.ttpMain.SetToolTip(this.cboOptions, "Enter the content here.");
			this.cboOptions.Visible = false;
			this.cboOptions.SelectedIndexChanged += new System.EventHandler(this.cboOptions_SelectedIndexChanged);
			this.cboOptions.Validating += new System.ComponentModel.CancelEventHandler(this.cboOptions_Validating);
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.grdAttribs);
			this.panel1.Location = new System.Drawing.Point(3, 40);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(340, 229);
			this.panel1.TabIndex = 4;
			// 
			// grdAttribs
			// 
			this.grdAttribs.AlternatingBackColor = System.Drawing.Color.GhostWhite;
			this.grdAttribs.BackColor = System.Drawing.Color.GhostWhite;
			this.grdAttribs.BackgroundColor = System.Drawing.Color.White;
			this.grdAttribs.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdAttribs.CaptionBackColor = System.Drawing.Color.CornflowerBlue;
			this.grdAttribs.CaptionFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdAttribs.CaptionForeColor = System.Drawing.Color.White;
			this.grdAttribs.CaptionText = "Attributes";
			this.grdAttribs.ContextMenu = this.mnuPopupGrid;
			this.grdAttribs.DataMember = "tblAttribs";
			this.grdAttribs.DataSource = this.dsAttribs;
			this.grdAttribs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdAttribs.FlatMode = true;
			this.grdAttribs.Font = new System.Drawing.Font("Tahoma", 10F);
			this.grdAttribs.ForeColor = System.Drawing.Color.Black;
			this.grdAttribs.GridLineColor = System.Drawing.Color.DarkGray;
			this.grdAttribs.HeaderBackColor = System.Drawing.Color.Orange;
			this.grdAttribs.HeaderFont = new System.Drawing.Font("Tahoma", 9F);
			this.grdAttribs.HeaderForeColor = System.Drawing.Color.Black;
			this.grdAttribs.LinkColor = System.Drawing.Color.Teal;
			this.grdAttribs.Location = new System.Drawing.Point(0, 0);
			this.grdAttribs.Name = "grdAttribs";
			this.grdAttribs.ParentRowsBackColor = System.Drawing.Color.Lavender;
			this.grdAttribs.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.grdAttribs.PreferredColumnWidth = 120;
			this.grdAttribs.RowHeaderWidth = 17;
			this.grdAttribs.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			this.grdAttribs.SelectionForeColor = System.Drawing.Color.White;
			this.grdAttribs.Size = new System.Drawing.Size(338, 227);
			this.grdAttribs.TabIndex = 3;
			this.grdAttribs.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								   this.dataGridTableStyle1});
			this.ttpMain.SetToolTip(this.grdAttribs, "Right click the mouse to get a list of attributes / values.");
			this.grdAttribs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdAttribs_MouseDown);
			this.grdAttribs.Validating += new System.ComponentModel.CancelEventHandler(this.grdAttribs_Validating);
			this.grdAttribs.Leave += new System.EventHandler(this.grdAttribs_Leave);
			// 
			// mnuPopupGrid
			// 
			this.mnuPopupGrid.Popup += new System.EventHandler(this.mnuPopupGrid_Popup);
			// 
			// dsAttribs
			// 
			this.dsAttribs.DataSetName = "Attribs";
			this.dsAttribs.Locale = new System.Globalization.CultureInfo("de-DE");
			this.dsAttribs.Tables.AddRange(new System.Data.DataTable[] {
																		   this.tblAttribs});
			// 
			// tblAttribs
			// 
			this.tblAttribs.Columns.AddRange(new System.Data.DataColumn[] {
																			  this.colName,
																			  this.colValue});
			this.tblAttribs.TableName = "tblAttribs";
			// 
			// colName
			// 
			this.colName.ColumnName = "Name";
			// 
			// colValue
			// 
			this.colValue.ColumnName = "Value";
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.grdAttribs;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dgcText,
																												  this.dgcBool});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "";
			// 
			// dgcText
			// 
			this.dgcText.Format = "";
			this.dgcText.FormatInfo = null;
			this.dgcText.MappingName = "Value";
			this.dgcText.Width = 120;
			// 
			// dgcBool
			// 
			this.dgcBool.FalseValue = false;
			this.dgcBool.MappingName = "";
			this.dgcBool.NullValue = ((object)(resources.GetObject("dgcBool.NullValue")));
			this.dgcBool.TrueValue = true;
			this.dgcBool.Width = 75;
			// 
			// txtContent
			// 
			this.txtContent.BackColor = System.Drawing.Color.GhostWhite;
			this.txtContent.Font = new System.Drawing.Font("Tahoma", 10F);
			this.txtContent.ForeColor = System.Drawing.Color.Black;
			this.txtContent.Location = new System.Drawing.Point(64, 8);
			this.txtContent.Name = "txtContent";
			this.txtContent.Size = new System.Drawing.Size(199, 24);
			this.txtContent.TabIndex = 2;
			this.txtContent.Text = "";
			this.ttpMain.SetToolTip(this.txtContent, "Enter the content here.");
			this.txtContent.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
			this.txtContent.Leave += new System.EventHandler(this.txtContent_Leave);
			this.txtContent.Validating += new System.ComponentModel.CancelEventHandler(this.txtContent_Validating);
			// 
			// lblText2
			// 
			this.lblText2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText2.Location = new System.Drawing.Point(8, 8);
			this.lblText2.Name = "lblText2";
			this.lblText2.Size = new System.Drawing.Size(56, 24);
			this.lblText2.TabIndex = 0;
			this.lblText2.Text = "Content:";
			this.lblText2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnExit
			// 
			this.btnExit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnExit.Location = new System.Drawing.Point(463, 412);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 24);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "&Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(551, 412);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 6;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// dlgOpen
			// 
			this.dlgOpen.Filter = "XML files|*.xml|All files|*.*";
			// 
			// tabMain
			// 
			this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabMain.Controls.Add(this.tabDefault);
			this.tabMain.Controls.Add(this.tabXml);
			this.tabMain.Location = new System.Drawing.Point(8, 112);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(623, 296);
			this.tabMain.TabIndex = 4;
			this.tabMain.TabIndexChanged += new System.EventHandler(this.tabMain_TabIndexChanged);
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			// 
			// tabDefault
			// 
			this.tabDefault.BackColor = System.Drawing.Color.White;
			this.tabDefault.Controls.Add(this.pnlSettings);
			this.tabDefault.Controls.Add(this.splitter1);
			this.tabDefault.Controls.Add(this.panel2);
			this.tabDefault.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabDefault.Location = new System.Drawing.Point(4, 22);
			this.tabDefault.Name = "tabDefault";
			this.tabDefault.Size = new System.Drawing.Size(615, 270);
			this.tabDefault.TabIndex = 0;
			this.tabDefault.Text = "Default";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(264, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(6, 270);
			this.splitter1.TabIndex = 25;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tvwMain);
			this.panel2.Controls.Add(this.btnCopyItem);
			this.panel2.Controls.Add(this.btnDeleteItem);
			this.panel2.Controls.Add(this.btnAppendChild);
			this.panel2.DockPadding.Top = 8;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(264, 270);
			this.panel2.TabIndex = 24;
			// 
			// btnCopyItem
			// 
			this.btnCopyItem.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnCopyItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCopyItem.Location = new System.Drawing.Point(0, 210);
			this.btnCopyItem.Name = "btnCopyItem";
			this.btnCopyItem.Size = new System.Drawing.Size(264, 20);
			this.btnCopyItem.TabIndex = 22;
			this.btnCopyItem.Text = "Copy item";
			this.btnCopyItem.Click += new System.EventHandler(this.btnCopyItem_Click);
			// 
			// btnDeleteItem
			// 
			this.btnDeleteItem.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnDeleteItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteItem.Location = new System.Drawing.Point(0, 230);
			this.btnDeleteItem.Name = "btnDeleteItem";
			this.btnDeleteItem.Size = new System.Drawing.Size(264, 20);
			this.btnDeleteItem.TabIndex = 21;
			this.btnDeleteItem.Text = "Delete item";
			this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItem_Click);
			// 
			// btnAppendChild
			// 
			this.btnAppendChild.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnAppendChild.Enabled = false;
			this.btnAppendChild.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAppendChild.Location = new System.Drawing.Point(0, 250);
			this.btnAppendChild.Name = "btnAppendChild";
			this.btnAppendChild.Size = new System.Drawing.Size(264, 20);
			this.btnAppendChild.TabIndex = 20;
			this.btnAppendChild.Text = "Append child";
			this.btnAppendChild.Click += new System.EventHandler(this.btnAppendChild_Click);
			// 
			// tabXml
			// 
			this.tabXml.BackColor = System.Drawing.Color.White;
			this.tabXml.Controls.Add(this.txtXML);
			this.tabXml.Location = new System.Drawing.Point(4, 22);
			this.tabXml.Name = "tabXml";
			this.tabXml.Size = new System.Drawing.Size(615, 294);
			this.tabXml.TabIndex = 1;
			this.tabXml.Text = "Xml";
			// 
			// txtXML
			// 
			this.txtXML.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtXML.BackColor = System.Drawing.Color.Gainsboro;
			this.txtXML.Location = new System.Drawing.Point(4, 4);
			this.txtXML.Multiline = true;
			this.txtXML.Name = "txtXML";
			this.txtXML.ReadOnly = true;
			this.txtXML.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtXML.Size = new System.Drawing.Size(607, 284);
			this.txtXML.TabIndex = 0;
			this.txtXML.Text = "";
			// 
			// lblDesc
			// 
			this.lblDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDesc.ForeColor = System.Drawing.Color.RoyalBlue;
			this.lblDesc.Location = new System.Drawing.Point(16, 410);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(431, 32);
			this.lblDesc.TabIndex = 19;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(640, 446);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.lblDesc);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.panel3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PhoneControl.NET Configurator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.panel3.ResumeLayout(false);
			this.pnlSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spnValue)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdAttribs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsAttribs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblAttribs)).EndInit();
			this.tabMain.ResumeLayout(false);
			this.tabDefault.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.tabXml.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Entry point
		/// </summary>
		/// <param name="args">Commandline arguments</param>
		[STAThread]
		static void Main(string[] args) 
		{
			Application.Run(new frmMain(args));
		}

		#region EVENTS
		private void frmMain_Load(object sender, System.EventArgs e)
		{

			// Built here rather than in the constructor; with no active node yet nothing is
			// reselected.
			this.SetupTreeView();
		}

		private void InitTooltips()
		{
			ttpMain.SetToolTip(btnSave, GetResString("btnSaveTT"));
			ttpMain.SetToolTip(btnExit, GetResString("btnExitTT"));
			ttpMain.SetToolTip(btnSelInput, GetResString("btnSelInputTT"));
			ttpMain.SetToolTip(lblDesc, GetResString("lblDescTT"));
			ttpMain.SetToolTip(spnValue, GetResString("spnValueTT"));
			ttpMain.SetToolTip(cboOptions, GetResString("cboOptionsTT"));
			ttpMain.SetToolTip(txtContent, GetResString("txtContentTT"));
			ttpMain.SetToolTip(btnFile, GetResString("btnFileTT"));
			ttpMain.SetToolTip(grdAttribs, GetResString("grdAttribsTT"));
			ttpMain.SetToolTip(tvwMain, GetResString("tvwMainTT"));
			ttpMain.SetToolTip(txtXML, GetResString("txtXMLTT"));
		}

		private void InitText()
		{
			btnExit.Text			= GetResString("btnExit");
			btnSave.Text			= GetResString("btnSave");

			// Tab page 0 holds the tree editor, page 1 the XML view.
			tabMain.TabPages[0].Text = GetResString("tabMain1");
			tabMain.TabPages[1].Text = GetResString("tabMain2");

			grdAttribs.CaptionText	= GetResString("grdAttribs");

			lblText2.Text			= GetResString("lblContent");
			colName.Caption			= GetResString("colName");
			colValue.Caption		= GetResString("colValue");
			btnAppendChild.Text		= GetResString("btnAppendChild");
			btnDeleteItem.Text		= GetResString("btnDeleteItem");
			btnCopyItem.Text		= GetResString("btnCopyItem");

			// The tree context menu reuses the button strings.
			mnuInsert.Text			= GetResString("btnAppendChild");
			mnuDelete.Text			= GetResString("btnDeleteItem");
			mnuCopy.Text			= GetResString("btnCopyItem");
		}

		private void SetupTreeView()
		{
			this.Cursor	= Cursors.WaitCursor;
			// The rebuild replaces every TreeNode; the active one is found again by its label path.
			string path			= this.activeTreeNode != null ? this.activeTreeNode.FullPath : null;
			this.activeTreeNode	= null;
			try
			{
				// The root label carries its id attribute, if any, in the same format AddNode
				// uses, so FullPath values of the old and new trees match.
				XmlNode node		= configurationXml.DocumentElement.Attributes.GetNamedItem("id");	
				string name			= GetNameWithId(configurationXml.DocumentElement.Name, node == null ? null : node.InnerText);
				tvwMain.Nodes.Clear();
                tvwMain.Nodes.Add(new TreeNode(name));
				TreeNode rootNode	= tvwMain.Nodes[0];
				// AddNode fills the whole subtree recursively before the root gets its Tag.
				AddNode(configurationXml.DocumentElement, rootNode);
				rootNode.Tag		= configurationXml.DocumentElement;
				if(tvwMain.Nodes.Count > 0) {
					tvwMain.Nodes[0].Expand();
				}
				// FindNode only tests descendants of the root, so a lost path or the root's own
				// path both end with the root selected; with no previous selection (path null)
				// nothing is selected.
				if(path != null && !FindNode(tvwMain.Nodes[0], path))
				{
					tvwMain.SelectedNode	= tvwMain.Nodes[0];
				}
			}
			catch(Exception)
			{
			}
			// Any failure, such as a configuration without a root element after a failed load, is
			// swallowed and only the cursor is restored.
			this.Cursor	= Cursors.Default;
		}

		/// <summary>
		/// Dynamically create the tree elements
		/// </summary>
		/// <param name="xmlNode">Actual xml node</param>
		/// <param name="treeNode">Actual tree node</param>
		private void AddNode(XmlNode xmlNode, TreeNode treeNode)
		{
			// Only element children become tree nodes; text, comments and attributes are skipped,
			// and nodes without children end the recursion.
			if(xmlNode.HasChildNodes)
			{
				XmlNode subNode;
				TreeNode inTreeNode;
				XmlNodeList nodeList	= xmlNode.ChildNodes;
				for(int ix=0; ix <= nodeList.Count-1; ix++)
				{
					subNode		= xmlNode.ChildNodes[ix];
					if(subNode.NodeType == XmlNodeType.Element)
					{
						// Image index is offset by one for the blank placeholder: the third name
						// in iconNames (index 2) gets image 3, unknown names get image 0.
						int iconIndex			= iconNames.IndexOf(subNode.Name);
						XmlNode nodeId			= subNode.Attributes.GetNamedItem("id");
						string nameWithId		= GetNameWithId(subNode.Name, nodeId == null ? null : nodeId.InnerText);
						if(iconIndex == -1) 
						{
							inTreeNode			= new TreeNode(nameWithId, 0, 0);
						}
						else 
						{
							inTreeNode			= new TreeNode(nameWithId, iconIndex+1, iconIndex+1);
						}
						// Tag links the tree node to its XmlNode; every edit, delete and copy goes
						// through it.
						inTreeNode.Tag			= subNode;

						treeNode.Nodes.Add(inTreeNode);
						AddNode(subNode, inTreeNode);
					}
				}
			}
		}
		/// <summary>
		/// Search for a node in the tree view
		/// </summary>
		/// <param name="treeNode"></param>
		/// <param name="path"></param>
		bool FindNode(TreeNode treeNode, string path)
		{
			TreeNode	subNode;
			// Depth-first search by FullPath with separator "/", e.g. "Config/Skin  [blue]"; the
			// first match in document order wins, so siblings with identical labels cannot be told
			// apart. Selecting the match raises the selection events.
			for(int ix=0; ix <= treeNode.Nodes.Count-1; ix++)
			{
				subNode			= treeNode.Nodes[ix];
				if(path == subNode.FullPath)
				{
					tvwMain.SelectedNode	= subNode;
					subNode.Expand();
					subNode.EnsureVisible();
					return true;
				}
				else if(FindNode(subNode, path)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Format the name of a node with the id
		/// </summary>
		/// <param name="name">Name of treeNode or xmlNode</param>
		/// <param name="id">Id of xmlNode</param>
		/// <returns>Name [id]</returns>
		private string GetNameWithId(string name, string id)
		{
			// format special elements e.g. skin with the id
			if(id != null)
			{
				// Two spaces before the bracket: name Skin with id blue gives "Skin  [blue]".
				// UpdateData rebuilds the label the same way when the id changes.
				return name + "  [" + id + "]";
			}
			return name;
		}

		private void tvwMain_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void tvwMain_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Runs while activeTreeNode is still the node being left, so pending edits are
			// committed to it before the new selection replaces the controls' content.
			if(this.Valid)
			{
				UpdateData();
				this.Valid		= false;
			}
		}

		private void tvwMain_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.Cursor				= Cursors.WaitCursor;

			if(tvwMain.SelectedNode != null)
			{
				this.activeTreeNode	= tvwMain.SelectedNode;
				XmlNode xmlNode		= (XmlNode)activeTreeNode.Tag;
				// An element path such as /Config/Communication/Port is the key into the
				// description file.
				string path			= GetPathFromNode(xmlNode);
				// Runs before the content is filled in below; controls it shows may raise change
				// events that set Valid, which is reset afterwards.
				SetupContextMenu(path, xmlNode.InnerText, false);
				if(xmlNode != null)
				{
					// a working plugin node has one or no child
					if(xmlNode.HasChildNodes == false || (xmlNode.HasChildNodes && xmlNode.FirstChild.NodeType == XmlNodeType.Text))
					{
						// Only leaf or text-first elements show their text; elements with child
						// elements show an empty box rather than the joined text of their whole
						// subtree.
						this.txtContent.Text	= xmlNode.InnerText;
					}
					else {
						this.txtContent.Text	= "";
					}

					this.Valid					= false;
					// The grid is rebuilt from the element's own attributes; a missing value
					// becomes an empty string.
					this.dsAttribs.Tables[0].Rows.Clear();
					string		attribName;
					string		attribValue;
					foreach(XmlNode node in xmlNode.Attributes)
					{
						attribName		= node.Name;
						attribValue		= node.InnerText;
						if(attribValue == null) attribValue	= "";

						this.dsAttribs.Tables[0].Rows.Add(new object[] {attribName, attribValue});
					}
					
				}
			}
			// Filling the text box fires TextChanged, which sets Valid; clearing it here keeps a
			// mere selection from counting as an edit.
			this.Valid		= false;
			// The root cannot be deleted or copied, matching the guards in DeleteItem and
			// CopyItem.
			if(this.activeTreeNode != null && this.activeTreeNode == this.tvwMain.Nodes[0])
			{
				this.mnuDelete.Enabled			= false;
				this.mnuCopy.Enabled			= false;
				this.btnCopyItem.Enabled		= false;
				this.btnDeleteItem.Enabled		= false;
			}
			else 
			{
				this.mnuDelete.Enabled			= true;
				this.mnuCopy.Enabled			= true;
				this.btnCopyItem.Enabled		= true;
				this.btnDeleteItem.Enabled		= true;
			}
			this.Cursor = Cursors.Default;
		}

		private string GetPathFromNode(XmlNode xmlNode)
		{
			string actualTag		= null;
			XmlNode node			= xmlNode;
			// Walks up the parents, prepending each name, and stops below the document node:
			// element Port inside Communication inside root Config yields
			// /Config/Communication/Port.
			while(node != null)
			{
				actualTag			= "/" + node.Name + actualTag;
				node				= node.ParentNode;
				if(node == null || node.Name == "#document")
				{
					break;
				}
			}
			return actualTag;
		}
		private bool SetupContextMenu(string activeTag, string activeValue, bool isGrid)
		{
			string		desc		= null;
			int			nItems		= 0;
			XmlNode		tagNode		= null;
			XmlNodeList tagList		= null;
			
			try 
			{
				string currCulture	= currentCulture;
				// At most two passes: first with the current culture, then with the empty culture
				// id, e.g. //Culture[@id='de-DE']/Config/Skin and then
				// //Culture[@id='']/Config/Skin.
				while(true)
				{
					tagNode				= tagsXml.SelectSingleNode(String.Format("//Culture[@id='{0}']/{1}", currCulture, activeTag.Substring(1)));
					// if there is no description file for the given culture get the non-cultured description
					if(tagNode != null || currCulture == "") break;
					currCulture			= "";
				}

				if(tagNode != null) 
				{
					desc				= tagNode.InnerText;
					if(desc != "")
					{
						// InnerText also holds the text of the child descriptions, so only the
						// text before the first line break (CR LF or LF) is shown.
						desc			= desc.Split('\n')[0].TrimEnd('\r');
					}
					// Child elements of the description node are the element types that may be
					// appended to the selected node.
					tagList				= tagNode.ChildNodes;
				}
			}
			catch(Exception) {}
			
			// Both menus are emptied first so entries from the previous selection never remain.
			this.mnuInsert.MenuItems.Clear();
			this.mnuPopupAppend.MenuItems.Clear();
			if(tagList != null && tagList.Count > 0)
			{
				foreach(XmlNode node in tagList)
				{
					if(node.NodeType == XmlNodeType.Element)
					{
						mnuPopupAppend.MenuItems.Add(new MenuItem(node.Name, new System.EventHandler(mnuFreeText_Click)));
						nItems++;
					}
				}
				if(isFreeText)
				{
					// A separator divides the described children from the free-text entry added
					// below.
					mnuPopupAppend.MenuItems.Add(new MenuItem("-"));
				}
			}

			lblDesc.Text		= desc;
			if(isFreeText) 
			{
				mnuPopupAppend.MenuItems.Add(new MenuItem(this.freeText, new System.EventHandler(mnuFreeText_Click)));
				mnuInsert.Enabled		= true;
				btnAppendChild.Enabled	= true;
			} 
			else if(tagList == null || nItems == 0) 
			{
				mnuInsert.Enabled		= false;
				btnAppendChild.Enabled	= false;
			}
			else 
			{
				mnuInsert.Enabled		= true;
				btnAppendChild.Enabled	= true;
			} 
			// MergeMenu copies the append entries into the tree context menu's Append child item;
			// the button shows mnuPopupAppend directly.
			mnuInsert.MergeMenu(mnuPopupAppend);

			if(tagNode != null)
			{
				// The grid shows when free text is allowed or the description's first attribute is
				// an ordinary one; a first attribute starting with __ only configures the content
				// editor.
				grdAttribs.Visible		= isFreeText || (tagNode.Attributes.Count > 0 && !tagNode.Attributes[0].Name.StartsWith("__"));
				nItems					= 0;
				XmlAttributeCollection tagAttributes	= null;
				try 
				{
					tagAttributes		= tagNode.Attributes;
				}
				catch(Exception) {}
				// SetupControls resets the content editors only for a tree selection, so a grid
				// right-click keeps them as they are.
				if(!isGrid) 
				{
					SetupControls();
				}
				mnuPopupGrid.MenuItems.Clear();
				if(tagAttributes != null && tagAttributes.Count > 0)
				{
					// Value menu branch: only a right-click in grid column 1 on an existing row,
					// which comes from grdAttribs_MouseDown.
					if(hitTestInfo != null && hitTestInfo.Column == 1 && isGrid != false)
					{
						if(hitTestInfo.Row < this.dsAttribs.Tables[0].Rows.Count)
						{
							try 
							{
								// The row's attribute name selects the description attribute whose
								// text holds the options, e.g. mode="select::Low|High" gives the
								// entries Low and High; a name not in the description makes
								// GetNamedItem return null, the exception is swallowed and false
								// is returned.
								string attribute	= this.dsAttribs.Tables[0].Rows[hitTestInfo.Row]["Name"].ToString();
								if(attribute != null && attribute != "")
								{
									mnuPopupGrid.MenuItems.Clear();
									return EvalOptions("options", tagNode.Attributes.GetNamedItem(attribute).InnerText, activeValue, true);
								}
							}
							catch(Exception) {}
						}
						else 
						return false;
					}
					else
					{
						// Otherwise ordinary attributes not yet in the grid become add-attribute
						// entries, and __ attributes configure the content editor, __options
						// reaching EvalOptions as options.
						foreach(XmlNode node in tagAttributes)
						{
							if(!node.Name.StartsWith("__"))
							{
								if(!IsAttributeInCollection(node.Name.ToString()))
								{
									mnuPopupGrid.MenuItems.Add(new System.Windows.Forms.MenuItem(node.Name, new System.EventHandler(this.mnuAttribs_Click)));
									nItems++;
								}
							}
							else
							{
								// The text box is hidden first; EvalOptions shows it again for
								// color and file options.
								txtContent.Visible	= false;
								EvalOptions(node.Name.Substring(2), node.InnerText, activeValue, false);
							}
						}
						
						return false;
					}
				}
			}
			else 
			{
				// Without a description entry only the plain text box is offered.
				grdAttribs.Visible			= isFreeText;
				SetupControls();
			}

			// The result is true only on the value-menu path when EvalOptions added entries;
			// grdAttribs_MouseDown uses false to start in-place editing.
			return false;
		}

		/// <summary>
		/// Setup all controls to a clean status
		/// </summary>
		private void SetupControls()
		{
			txtContent.Visible			= true;
			// The text box fills the panel right of its left edge less 2 pixels; the combo box and
			// spinner get the same width because all three share one position.
			txtContent.Width			= pnlSettings.ClientSize.Width - txtContent.Left - 2;
			btnFile.Visible				= false;
			cboOptions.Visible			= false;
			cboOptions.Width			= txtContent.Width;
			spnValue.Visible			= false;
			spnValue.Width				= txtContent.Width;
		}

		/// <summary>
		/// Evaluate the content of the configuration options
		/// </summary>
		/// <param name="attributeName">Describes the type of the attribute</param>
		/// <param name="optionValue">Options for the attribute value</param>
		/// <param name="selectedValue">Actual value</param>
		/// <param name="isGrid">GRUE - Setup menu item for attrib grid selection
		/// GRID - Setup content box for manual input</param>
		/// <returns>True</returns>
		private bool EvalOptions(string attributeName, string optionValue, string selectedValue, bool isGrid)
		{
			// Empty option text builds nothing.
			if(optionValue == null || optionValue == "") return false;

			string optionNew	= optionValue;
			bool	returnValue	= false;
			if(!isGrid)
			{
				// In content mode the combo box is refilled on every call; grid mode adds to
				// mnuPopupGrid, which the caller has cleared.
				this.cboOptions.Items.Clear();
			}
			
			if(attributeName.ToLower() == "options")
			{
				// Option text is type::arguments with arguments split on |:
				// select::Low|Medium|High gives type select and three entries, value::0|100|5 a
				// spinner from 0 to 100 in steps of 5. The whole text after :: stays in optionNew
				// for file masks, which contain | themselves.
				string attributeType	= optionNew.Substring(0, optionNew.IndexOf("::"));		
				optionNew				= optionNew.Substring(optionNew.IndexOf("::")+2);
				string[] optionStatement= optionNew.Split("|".ToCharArray());

				switch(attributeType.ToLower()) 
				{
					case "select":
						string[]	strArray;
						// A leading & takes the entries from the configuration: select::&Skin|id
						// lists the id attribute of every Skin element; when GetNodesCollection
						// returns null no entries are added.
						if(optionStatement[0].StartsWith("&"))
						{
							strArray	= GetNodesCollection(optionStatement[0].Substring(1), optionStatement[1]);
							if(strArray != null)
							{
								if(!isGrid) 
								{
									this.cboOptions.Items.AddRange(strArray);
								}
								else 
								{
									foreach(string strValue in strArray)
									{
										mnuPopupGrid.MenuItems.Add(new MenuItem(strValue, new System.EventHandler(mnuAttribs2_Click)));
									}
									returnValue	= true;
								}
							}
						}
						else
						{
							if(!isGrid) 
							{
								this.cboOptions.Items.AddRange(optionStatement);
							}
							else
							{
								foreach(string strValue in optionStatement)
								{
									mnuPopupGrid.MenuItems.Add(new MenuItem(strValue, new System.EventHandler(mnuAttribs2_Click)));
								}
								returnValue	= true;
							}
						}
						if(!isGrid) 
						{
							this.cboOptions.Visible		= true;
							// Preselects the entry matching the current value, ignoring case and
							// any addendum after a no-break space (U+00A0): an entry "Blue" plus
							// addendum matches the value blue. Setting SelectedIndex fires
							// cboOptions_SelectedIndexChanged.
							for(int ix=0; ix < this.cboOptions.Items.Count; ix++)
							{
								string optionKey	= ((string)this.cboOptions.Items[ix]).ToUpper();	// This value may have an addenda !!!
								int optionIndex		= optionKey.IndexOf("\u00A0");						// Check for addenda
								if(optionIndex > -1)
								{
									optionKey	= optionKey.Substring(0, optionIndex);					// Remove addenda
								}
								if(optionKey.Equals(selectedValue.ToUpper()))
								{
									this.cboOptions.SelectedIndex		= ix;
									break;
								}
							}
						}
						break;
					case "bool": 
						if(!isGrid)
						{
							this.cboOptions.Items.AddRange(new string[] {"True", "False"});
							this.cboOptions.Visible		= true;
							// Only the text true, in any case, selects True; any other value,
							// empty included, selects False.
							this.cboOptions.SelectedIndex		= selectedValue.ToLower().Equals("true") ? 0 : 1;
						}
						else
						{
							mnuPopupGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem []{
								new MenuItem("True", new System.EventHandler(mnuAttribs2_Click)),
								new MenuItem("False", new System.EventHandler(mnuAttribs2_Click))
							});
							returnValue	= true;
						}
						break;
					case "color": 
						if(!isGrid) 
						{
							this.txtContent.Visible		= true;
							// Color values are typed into the text box, widened to the panel
							// width.
							this.txtContent.Width		= this.pnlSettings.Width - this.txtContent.Left;
						}
						break;
					case "file": 
						this.isRelativePath	= false;
						// optionNew is the full text after ::, so file::XML files|*.xml passes XML
						// files|*.xml as the dialog filter.
						returnValue			= SelectFile(optionNew, false, isGrid);
						break;
					case "rfile":
						this.isRelativePath	= true;
						returnValue			= SelectFile(optionNew, true, isGrid);
						break;
					case "value":
						if(!isGrid) 
						{
							this.spnValue.Visible	= true;
							// Minimum and maximum are required arguments, the increment optional;
							// the current value is parsed after removing %, so 75% shows 75, and
							// an unparsable or out-of-range value leaves the spinner unchanged.
							this.spnValue.Minimum	= int.Parse(optionStatement[0]);
							this.spnValue.Maximum	= int.Parse(optionStatement[1]);
							if(optionStatement.Length > 2)
							{
								this.spnValue.Increment= int.Parse(optionStatement[2]);
							}
							try 
							{
								this.spnValue.Value		= int.Parse(selectedValue.Replace("%", ""));
							}
							catch(Exception) {}
						}
						break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Activate controls for file selection
		/// </summary>
		/// <param name="fileMask">Filemask for the dialog box.</param>
		/// <param name="isRelative">Path is relative to the root path (processing name is included).</param>
		/// <param name="isGrid">GRUE - Setup menu item for attrib grid selection
		/// GRID - Setup content box for manual input</param>
		/// <returns></returns>
		private bool SelectFile(string fileMask, bool isRelative, bool isGrid)
		{
			bool returnValue	= false;
			// Content mode shows the browse button, narrows the text box to leave it room and
			// keeps the mask in the button's Tag for btnFile_Click; grid mode adds one
			// strSelectFile entry and keeps the mask in fileMask for mnuAttribs2_Click.
			if(!isGrid)
			{
				this.btnFile.Visible	= true;
				this.txtContent.Visible	= true;
				this.txtContent.Width	= this.pnlSettings.ClientSize.Width - this.txtContent.Left - this.btnFile.Width - 5;
				this.btnFile.Tag		= fileMask;					
			}
			else 
			{				
				MenuItem menuItemFile	= new MenuItem(this.GetResString("strSelectFile"), new System.EventHandler(mnuAttribs2_Click));
				this.fileMask			= fileMask;
				mnuPopupGrid.MenuItems.Add(menuItemFile);
				returnValue				= true;
			}
			return returnValue;
		}

		/// <summary>
		/// Describes the xml file.
		/// </summary>
		/// <param name="nodeName">Selects a collection of all elements within the 
		/// document that matches the specified name nodeName</param>
		/// <param name="attribute">Return the value of this attribute</param>
		/// <returns>
		/// Returns an array of value within a node with the specific name or null,
		/// if the element was not found.
		/// </returns>
		private string[] GetNodesCollection(string nodeName, string attribute)
		{
			try 
			{
				// //name matches elements at any depth. With an attribute name, an element lacking
				// that attribute throws and the whole result becomes null; without one the element
				// names are returned. No match also gives null.
				XmlNodeList nodeList	= this.configurationXml.SelectNodes("//" + nodeName);
				if(nodeList != null && nodeList.Count > 0)
				{
					string[] returnArray= new string[nodeList.Count];
					int	index			= 0;
					foreach(XmlNode node in nodeList) 
					{
						if(attribute != null)
						{
							returnArray[index]	= node.Attributes.GetNamedItem(attribute).InnerText.ToString();
						}
						else 
						{
							returnArray[index]	= node.Name;
						}
						index++;
					}
					return returnArray;
				}
				return null;
			}
			catch(Exception)
			{
				return null;
			}
		}

		private void grdAttribs_Leave(object sender, System.EventArgs e)
		{
			// Leaving the grid commits pending edits but leaves Valid set.
			if(this.Valid)
			{
				UpdateData();
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Pending edits are committed first so the saved file contains them.
			if(this.Valid)
			{
				UpdateData();
			}			
			SaveXmlFile();
		}

		/// <summary>
		/// Save the actual configuration file
		/// </summary>
		/// <returns></returns>
		private bool SaveXmlFile()
		{
			try 
			{
				// Saves to the absolute cfgName; on failure Dirty stays set and the full exception
				// text is shown.
				configurationXml.Save(this.cfgName);
				this.Dirty	= false;
			}
			catch(Exception ie)
			{
				MessageBox.Show(this, GetResString("strErrSave") + ie.ToString(), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		

		/// <summary>
		/// Load the configuration file with given config filename
		/// </summary>
		/// <returns></returns>
		private bool LoadXmlFile()
		{
			try
			{
				// A new document replaces the old one; tree nodes still refer to the old one until
				// SetupTreeView runs.
				configurationXml	= new XmlDataDocument();
				configurationXml.XmlResolver	= null;
				configurationXml.Load(cfgName);

				// init the navigator
				configurationXml.CreateNavigator();
				XmlNode freeText	= configurationXml.DocumentElement.Attributes.GetNamedItem("allowFreeText");
				if(freeText != null) 
				{
					// Only the exact text True enables free text; any other value disables it.
					this.isFreeText	= freeText.InnerText == "True";
				}
				else isFreeText		= false;
				
				this.Dirty			= false;
                tvwMain.Focus();
				return true;
			}
			catch(Exception)
			{
				// On failure configurationXml keeps the new document without a root element.
				MessageBox.Show(this, GetResString("strErrLoad"), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Update incoming data to the actual node
		/// </summary>
		private void UpdateData()
		{
			this.Cursor				= Cursors.WaitCursor;

			if(this.activeTreeNode != null)
			{
				XmlNode activeNode	= (XmlNode)this.activeTreeNode.Tag;
				if(activeNode != null) 
				{
					// mixed nodes can have attributes and content, therefore at first set the content
					// a working plugin node has one or no child
					if(activeNode.HasChildNodes == false || (activeNode.HasChildNodes && activeNode.FirstChild.NodeType == XmlNodeType.Text))
					{
						// Content is written only when it differs, so an unchanged commit does not
						// mark the document dirty.
						if(activeNode.InnerText != this.txtContent.Text) 
						{
							activeNode.InnerText	= this.txtContent.Text;
							Dirty					= true;
						}
					}
					// and then set the attributes
					XmlNode existingAttribute;
					foreach(DataRow attributeRow in this.dsAttribs.Tables[0].Rows)
					{
						// An id row also relabels the tree node in the GetNameWithId format, so
						// the tree and later FullPath lookups follow the new id.
						if(attributeRow.ItemArray[0].ToString() == "id")
						{
							string nameWithId	= GetNameWithId(activeNode.Name, attributeRow.ItemArray[1].ToString());
							if(!this.activeTreeNode.Text.Equals(nameWithId))
							{
								this.activeTreeNode.Text		= nameWithId;
								Dirty							= true;
							}
						}
						// Existing attributes are updated when changed; rows without a matching
						// attribute create one. A row added from the menu without a value holds
						// DBNull, whose text is empty, so the new attribute is empty.
						existingAttribute	= activeNode.Attributes.GetNamedItem(attributeRow.ItemArray[0].ToString());
						if(existingAttribute != null)
						{
							if(existingAttribute.InnerText != attributeRow.ItemArray[1].ToString())
							{						
								existingAttribute.InnerText	= attributeRow.ItemArray[1].ToString();
								Dirty					= true;
							}
						}
						else
						{
							if(attributeRow.ItemArray[0] != null)
							{
								XmlAttribute attrib		= configurationXml.CreateAttribute(attributeRow.ItemArray[0].ToString());
								attrib.InnerText		= attributeRow.ItemArray[1].ToString();
								activeNode.Attributes.Append(attrib);
							}
							// UpdateData only adds and updates attributes; it never removes one
							// from the element.
							Dirty					= true;
						}
					}
				}
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Display an input box to enter text.
		/// </summary>
		/// <param name="prompt">Prompt for the user, will be ignored if null.</param>
		/// <param name="text">Default will be shown in input box.</param>
		/// <returns>The user's input</returns>
		private string Input(string prompt, string text)
		{
			if(prompt != null) 
			{
				inputDialog.Prompt	= prompt;
			}
			
			inputDialog.Input		= text;

			// Returns null on any result other than OK, which AppendItem treats as nothing to add.
			if(inputDialog.ShowDialog(this) == DialogResult.OK)
			{
				return inputDialog.Input;
			}
			return null;
		}

		private void AppendItem(string name)
		{
			if(name != null)
			{
				// Spaces, colons and periods are removed first: "My Item.2" becomes "MyItem2".
				string itemName		= name.Replace(" ", "");
				itemName			= itemName.Replace(":", "");
				itemName			= itemName.Replace(".", "");
				XmlNode node;
				try
				{
					// A name that is still no element name, e.g. "1abc" or "a/b", is refused.
					node			= configurationXml.CreateElement(XmlConvert.VerifyName(itemName));
				}
				catch(Exception ie)
				{
					MessageBox.Show(this, ie.Message, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				((XmlNode)activeTreeNode.Tag).AppendChild(node);
				Dirty				= true;
				// After the rebuild the parent is selected again, not the new child.
				string path	= this.activeTreeNode.FullPath;
				SetupTreeView();
				FindNode(tvwMain.Nodes[0], path);
			}
		}

		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			DeleteItem();
		}

		private void DeleteItem()
		{
			if(this.activeTreeNode != null && this.activeTreeNode != this.tvwMain.Nodes[0])
			{
				// The XML node is removed before the rebuild; the tree node is only used to pick
				// what to select next.
				XmlNode activeNode	= (XmlNode)tvwMain.SelectedNode.Tag;
				activeNode.ParentNode.RemoveChild(activeNode);
				Dirty				= true;
				// Next selection is the previous sibling, or the parent for a first child.
				// SetupTreeView cannot find the deleted path, unless a sibling shares its label,
				// and selects the root; FindNode then moves to the chosen node.
				TreeNode nextNode	= this.activeTreeNode.PrevNode != null ? this.activeTreeNode.PrevNode : this.activeTreeNode.Parent;
				string path			= nextNode != null ? nextNode.FullPath : null;
				SetupTreeView();
				FindNode(tvwMain.Nodes[0], path);
			}
		}

		/// <summary>
		/// Try to find relative file path
		/// </summary>
		/// <param name="filename">Name of the file with absolute path</param>
		/// <returns>Name of the file wit relative path</returns>
		private string GetRelPath(string filename)
		{
			// Case-insensitive prefix test against the start-up folder: with start-up folder
			// C:\App, C:\App\Skins\a.xml becomes Skins\a.xml and other paths stay absolute.
			if(filename.ToLower().StartsWith(Application.StartupPath.ToLower())) 
			{
				return filename.Substring(Application.StartupPath.Length + 1);
			}
			return filename;
		}

		private void mnuCopy_Click(object sender, System.EventArgs e)
		{
			CopyItem();
		}

		private void CopyItem()
		{
			if(this.activeTreeNode != null && this.activeTreeNode != this.tvwMain.Nodes[0])
			{
				XmlNode activeNode	= (XmlNode)this.activeTreeNode.Tag;
				XmlNode selectedNode	= (XmlNode)tvwMain.SelectedNode.Tag;
				// A deep copy with attributes and children is inserted right after the original in
				// the same parent. The rebuild reselects by path, and since the original comes
				// first it stays selected even when the copy has the same label.
				selectedNode.ParentNode.InsertAfter(activeNode.CloneNode(true), activeNode);
				Dirty				= true;
				SetupTreeView();
			}
		}

		private void tvwMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// A right-click selects the node under the pointer before the context menu opens,
				// so its actions target that node; a click on empty space clears the selection.
				tvwMain.SelectedNode = tvwMain.GetNodeAt(e.X, e.Y);
			}
		}

		private void tvwMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F5 rebuilds the tree.
			if(e.KeyCode == Keys.F5)
			{
				SetupTreeView();
				e.Handled	= true;
			}
			// The Delete key goes through DeleteItem, which ignores the root.
			if(e.KeyCode == Keys.Delete)
			{
				DeleteItem();
				e.Handled	= true;
			}
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.Dirty)
			{
				// Cancel keeps the form open; Yes closes without saving; No saves first and keeps
				// the form open if the save fails.
				DialogResult savePrompt = MessageBox.Show(this, GetResString("strQuit"), appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(savePrompt == DialogResult.Cancel)
				{
					e.Cancel				= true;
				}
                if (savePrompt == DialogResult.No && !SaveXmlFile())
                {
                    e.Cancel = true;
                }
			}
		}

		private void mnuFreeText_Click(object sender, System.EventArgs e)
		{
			if(this.activeTreeNode != null)
			{
				// Entries are told apart by their text: the free-text entry asks for a name, any
				// other entry appends an element named by its text.
				if(((System.Windows.Forms.MenuItem)(sender)).Text == freeText)
				{
					AppendItem(Input(this.GetResString("strInpPrompt"), null));
				}
				else 
				{
					AppendItem(((System.Windows.Forms.MenuItem)(sender)).Text);
				}
			}
		}

		private bool IsAttributeInCollection(string attribute)
		{
			foreach(DataRow row in this.dsAttribs.Tables[0].Rows)
			{
				// Case-sensitive exact match on the Name column.
				if(attribute == row.ItemArray[0].ToString())
				{
					return true;
				}
			}
			return false;
		}

		private void mnuAttribs_Click(object sender, System.EventArgs e)
		{
			// Names already in the grid are ignored; otherwise a row with only a name is added,
			// and Valid makes the next commit create the attribute.
			if(IsAttributeInCollection(((System.Windows.Forms.MenuItem)(sender)).Text))
			{
				return;
			}
			DataRow row			= this.dsAttribs.Tables[0].NewRow();
			row["Name"]			= ((System.Windows.Forms.MenuItem)(sender)).Text;
			this.dsAttribs.Tables[0].Rows.Add(row);
			grdAttribs.Refresh();
			Valid				= true;
		}

		/// <summary>
		/// Set a fix value to an attribute.
		/// </summary>
		/// <param name="sender">DataWindow attribute.</param>
		/// <param name="e">EventArgs.</param>
		private void mnuAttribs2_Click(object sender, System.EventArgs e)
		{
            // Acts only after a grid right-click recorded a row; the row is released once it got a
            // value, and a cancelled file dialog keeps it.
            if (currentRow != -1)
            {
                string value = null;
				// The file entry is recognised by its localized text; the path is made relative
				// when the last file option was rfile.
				if(((System.Windows.Forms.MenuItem)(sender)).Text.Equals(GetResString("strSelectFile")))
				{
					dlgOpen.Filter	= fileMask;
					if(dlgOpen.ShowDialog(this) == DialogResult.OK && dlgOpen.FileName != "") 
					{
						if(isRelativePath)
						{
							value	= GetRelPath(dlgOpen.FileName);
						}
						else 
						{
							value	= dlgOpen.FileName;
						}
					}						
				}
				else 
				{
                    value			= ((System.Windows.Forms.MenuItem)(sender)).Text;
				}
                if (value != null)
                {
                    DataRow row			= this.dsAttribs.Tables[0].Rows[currentRow];
                    row["Value"]		= value;
                    grdAttribs.Refresh();
                    currentRow			= -1;
                    Valid				= true;
                }
            }
		}
		private void btnSelInput_Click(object sender, System.EventArgs e)
		{
			this.dlgOpen.Filter		= "XML files|*.xml|All files|*.*";
			if(dlgOpen.ShowDialog(this) == DialogResult.OK && dlgOpen.FileName != "")
			{
				// Unsaved changes are asked for as on exit: Yes drops them, No saves them first.
				DialogResult savePrompt = this.Dirty ? MessageBox.Show(this, GetResString("strOpen"), appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) : DialogResult.Yes;
				if(savePrompt == DialogResult.Cancel || (savePrompt == DialogResult.No && !SaveXmlFile()))
				{
					return;
				}
				// cfgName switches to the chosen file, so later saves go there; the tree is then
				// rebuilt from the new document.
				this.cfgName		= dlgOpen.FileName;
				LoadXmlFile();
				this.lblText1.Text	= cfgName;
				SetupTreeView();
			}			
		}

		private void mnuPopupTree_Popup(object sender, System.EventArgs e)
		{
		
		}

        private void tabMain_TabIndexChanged(object sender, System.EventArgs e)
        {
			// Reacts to changes of the TabIndex property, not to switching tabs, and shows the
			// unindented XML; tab switches are handled by tabMain_SelectedIndexChanged.
			this.txtXML.Text	= configurationXml.InnerXml;
        }

		private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pending edits are committed first so the XML view and the rebuilt tree include them.
			if(this.Valid)
			{
				UpdateData();
			}

			// Check if the tabXml is selected and set the configuration in the textbox.
			TabControl tb	= (TabControl)sender;
			// Tab 1 is the Xml tab; saving to a stream keeps the declaration and indentation.
			// Going back rebuilds the tree.
			if(tb.SelectedIndex == 1)
			{
				// The capacity is only a starting size; the stream grows as needed.
				MemoryStream mstream=new MemoryStream(32000);
				configurationXml.Save(mstream);
				this.txtXML.Text	= System.Text.Encoding.UTF8.GetString(mstream.ToArray());
			}
			else 
			{
				SetupTreeView();
			}
		}

        private void cboOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the text before the no-break space goes to the content, so the addendum is
            // display-only: an entry Blue plus addendum stores Blue.
            string value	= this.cboOptions.Text;
            int optionPos	= value.IndexOf("\u00A0");
            if(optionPos > -1)
            {
                this.txtContent.Text	= value.Substring(0, optionPos);
            }
            else 
            {
                this.txtContent.Text	= value;
            }
            this.Valid				= true;
        }

		private void spnValue_ValueChanged(object sender, System.EventArgs e)
		{
			// The spinner's value is mirrored into the text box, which is what UpdateData writes.
			txtContent.Text			= this.spnValue.Value.ToString();
			this.Valid				= true;
		}

		/// <summary>
		/// Select the file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFile_Click(object sender, System.EventArgs e)
		{
			// The filter comes from the mask SelectFile stored in the button's Tag; the resulting
			// TextChanged marks the content as an edit.
			this.dlgOpen.Filter	= (string)btnFile.Tag;
			if(dlgOpen.ShowDialog(this) == DialogResult.OK) 
			{
				if(this.isRelativePath)		// Load relative paths only !!!
				{
					this.txtContent.Text	= GetRelPath(dlgOpen.FileName);
				}
				else 
				{
					this.txtContent.Text	= this.dlgOpen.FileName;
				}
			}
		}

		/// <summary>
		/// Adjust all controls to the actual size
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlSettings_Resize(object sender, System.EventArgs e)
		{
			// Widths track the panel: with client width 345 and left edge 64, the text box gets
			// 345-64-27-5 = 249 pixels beside the 27 pixel browse button, otherwise 279 for all
			// three editors.
			if(this.btnFile.Visible) 
			{
				this.txtContent.Width	= this.pnlSettings.ClientSize.Width - this.txtContent.Left - this.btnFile.Width - 5;
			}
			else 
			{
				this.txtContent.Width	= this.pnlSettings.ClientSize.Width - this.txtContent.Left - 2;
				this.cboOptions.Width	= this.txtContent.Width;
				this.spnValue.Width		= this.txtContent.Width;
			}
		}

		private void spnValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// These Validating handlers mark content as needing a commit whenever focus leaves an
			// editor.
			Valid		= true;
			txtContent.Text			= this.spnValue.Value.ToString();
		}

		private void cboOptions_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Valid		= true;
		}

		private void txtContent_TextChanged(object sender, System.EventArgs e)
		{
			Valid		= true;
		}

		private void txtContent_Leave(object sender, System.EventArgs e)
		{
			// Leaving the text box commits right away.
			if(this.Valid)
			{
				UpdateData();
				this.Valid		= false;
			}
		}

		private void txtContent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Valid		= true;
		}

		private void grdAttribs_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Valid		= true;
		}

		#region Numeric updown / repaint
		private void spnValue_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Repaints with the back colour and a RoyalBlue frame using the control's Bounds
			// rectangle.
			e.Graphics.FillRectangle(new SolidBrush(spnValue.BackColor), spnValue.Bounds);
			e.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.RoyalBlue), 1.0f), spnValue.Bounds);
		}
		#endregion
		/// <summary>
		/// Adjust the contex menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuPopupGrid_Popup(object sender, System.EventArgs e)
		{
		}
		private void grdAttribs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The hit test is stored for SetupContextMenu, which reads it only on this grid path;
			// it is cleared again below.
			hitTestInfo		= grdAttribs.HitTest(e.X, e.Y);
			if(tvwMain.SelectedNode != null && !hitTestInfo.Equals(DataGrid.HitTestInfo.Nowhere) && e.Button == MouseButtons.Right)
			{
				XmlNode xmlNode		= (XmlNode)tvwMain.SelectedNode.Tag;
				currentRow			= hitTestInfo.Row;
				string path			= GetPathFromNode(xmlNode);
				// When no value menu was built and the click was in column 1, editing starts in
				// the first column style at that row.
				if(!SetupContextMenu(path, xmlNode.InnerText, true) && hitTestInfo.Column == 1) 
				{
                    grdAttribs.BeginEdit(grdAttribs.TableStyles[0].GridColumnStyles[0], currentRow);
				}
				hitTestInfo		= null;
			}
		}

		private void btnDeleteItem_Click(object sender, System.EventArgs e)
		{
			DeleteItem();
		}

		private void btnCopyItem_Click(object sender, System.EventArgs e)
		{
			CopyItem();
		}

		private void btnAppendChild_Click(object sender, System.EventArgs e)
		{
			// The append menu opens at the button's top-left corner.
			mnuPopupAppend.Show(btnAppendChild, new Point(0,0));
		}
		#endregion

		#region Get a string from the resource dictionary
		/// <summary>
		/// Gets a value from the resource. First the culture resource will be resolved,
		/// then the standard resource.
		/// </summary>
		/// <param name="textString">Name of the resource.</param>
		/// <returns>content of the resource element.</returns>
		private string GetResString(string textString)
		{
			// Literal \n sequences in the string file become line breaks, so Line1\nLine2 shows on
			// two lines; a missing id returns null.
			string strResource		= GetTextFromXml(textString);			
			if(strResource != null)
			{
				 strResource		= strResource.Replace("\\n", "\r\n");
			}
			return strResource;
		}

		/// <summary>
		/// Get the text from the resource dictionary xml.
		/// </summary>
		/// <param name="textId">Id of the texting</param>
		/// <returns>Content of the element or null if texting is not present</returns>
		private string GetTextFromXml(string textId)
		{
			string	retVal			= null;
			// The XPath matches on the id alone; the culture is already fixed by which file
			// InitTextSettings loaded.
			XmlNode node			= textXml.SelectSingleNode(String.Format("//Text[@id='{1}']", currentCulture, textId));
			if(node != null)
			{
				retVal				= node.InnerText;
			}
			return retVal;
		}
		#endregion
	}
}
