/*
 * Loads a saved skin design from XML into the designer's main panel and control list. OpenFile
 * asks about unsaved work, shows the open dialog and, after a successful LoadFile, updates the
 * status bar and toolbar. LoadFile reads the control list from VDesigner.CtlConfig.xml, clears the
 * current design, sets the window properties from the MainWindow element and builds each control
 * through the SetCtrlProperties overloads. These overloads share the file's helpers for images,
 * paths, colours and font styles. The root element name decides the mode, and so whether the
 * vdPhoCO-only or other-skin settings are read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using zControls;

namespace VelmeLixDesigner
{
	/// <summary>
	/// Summary description for frmMain_File.
	/// </summary>
	public partial class frmMain
	{
		/// <summary>
		/// Opens a dialog box and starts loading
		/// </summary>
		private void OpenFile()
		{
			// Nothing happens unless CheckForSave returns true, so a refused save prompt leaves
			// the current design untouched.
			if(CheckForSave())
			{
				// The flag is set to true before the dialog opens, and the load below runs only if
				// it has been set back to false while the dialog was shown.
				this.dialogCancel = true;

				this.dlgOpen.Filter		= this.GetResString("strFileFilter");
				this.dlgOpen.Multiselect		= false;
				this.dlgOpen.CheckFileExists	= true;
				dlgOpen.ShowDialog(this);
				// Repaints the form after the dialog closes and before the possibly long load
				// starts.
				this.Refresh();				
				
				// LoadFile returns false only when the control configuration cannot be read. A
				// skin file that fails to parse still returns true after its error message, so
				// these steps also run for a partly loaded design.
				if(!this.dialogCancel && LoadFile())
				{
					// The current file name and status bar change only after a load, so a
					// cancelled or failed open keeps the previous file name.
					this.currentFile				= this.dlgOpen.FileName;
					this.stbMain.Panels[1].Text	= this.currentFile;
					this.ultbMain.Toolbars["Standard"].Tools["BuildZip"].SharedProps.Enabled	= true;
					this.ultbMain.Toolbars["Standard"].Tools["Screenshot"].SharedProps.Enabled	= true;
					this.ultbMain.Toolbars["Standard"].Tools["Switch mode"].SharedProps.Enabled	= false;

					this.Screenshot(false);

					this.currentPanel.Focus();
					
					// isOtherSkin is checked only after LoadFile, because LoadFile sets it from
					// the root element of the file just opened.
					if(this.isOtherSkin)
						this.exportDialog.InitProviders(null, this.currentMode);
				}
			}
		}

		/// <summary>
		/// Loads the selected file into the controls
		/// </summary>
		/// <returns>false when the control configuration cannot be read</returns>
		private bool LoadFile()
		{
			#region Load Configuration

			// document holds the skin file being opened and config holds the program's control
			// configuration. All other locals are scratch values that are reused for one setting
			// after another.
			XmlDocument	document	= new XmlDocument();
			XmlDocument	config		= new XmlDocument();
			XmlNode		node		= null;
			XmlNodeList	nodes		= null;
			zTools		tools		= new zTools();
			string		itemSize	= null;
			string		itemValue	= null;
			bool		itemLock	= false;
			int			itemPos		= 0;
			float		floatValue	= 0;
			zCtlContainer ctl		= null;
			string		node_prefix	= null;

			string itemId			= null;
			string itemType			= null;
			string itemVType		= null;
			string itemParent		= null;
			string itemText			= null;
			bool	itemShown		= true;

			// With no resolver, neither document resolves external resources such as DTDs or
			// external entities while it loads.
			document.XmlResolver	= null;
			config.XmlResolver		= null;

			try
			{
				// The control configuration always comes from VDesigner.CtlConfig.xml in the
				// program folder. If it is missing, loading stops before anything is cleared, and
				// the caller keeps the current design and file.
				config.Load(Application.StartupPath + "\\VDesigner.CtlConfig.xml");
			}
			catch(Exception)
			{
				// The error box is shown only for the vdPhoCO skin. For other skins the method
				// just returns false.
				if(!this.isOtherSkin)
					MessageBox.Show(this, this.GetResString("msgNoConfig"), this.appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			this.Cursor				= Cursors.WaitCursor;

			// From here on the old design is gone, so any later failure leaves an empty or partly
			// built panel rather than the previous one.
			this.currentPanel.Controls.Clear();
			this.lstControls.Items.Clear();
			// This flag stays true until the end of the method, including when the skin file
			// throws, because the catch below does not return early.
			this.isLoadInProcess	= true;
			this.stbMain.Refresh();

			this.ultbMain.Toolbars["Tools"].Tools["Scale window"].SharedProps.Enabled = true;

			#endregion

			// Layout is paused while the controls are added and resumed after the catch, so it is
			// resumed even when reading fails.
			this.currentPanel.SuspendLayout();

			try
			{
				document.Load(this.dlgOpen.FileName);				
				// The root element name becomes the mode. A root named Main gives the prefix
				// "Main/" and the root node name "<Main/>".
				this.currentMode	= document.DocumentElement.Name.ToString();
				node_prefix			= currentMode+ "/";
				this.rootNodeName	= "<"+ node_prefix+ ">";

				#region Initializing the main window

				// The vdPhoCO mode gets the richer WindowProps type, and every other mode gets
				// WindowPropsBase. SwitchMode runs after isOtherSkin is set, so it sees the new
				// mode.
				if(this.currentMode == this.vdPhoCoMode)
				{
					this.windowProperties	= new WindowProps();
					this.isOtherSkin		= false;
					SwitchMode();
				}
				else
				{
					this.windowProperties	= new WindowPropsBase();
					this.isOtherSkin		= true;
					SwitchMode();
				}					

				// The first MainWindow element anywhere in the document supplies the window size.
				node	= document.SelectSingleNode("descendant::MainWindow");
				if(node != null)
				{
					tools.ApplySetting(node.Attributes.GetNamedItem("size"), ref itemSize);
					if(itemSize != null && itemSize != "")
					{
						// The size attribute is "width,height", for example "240,320" gives a 240
						// by 320 panel. A value without a comma or with non-numbers throws and
						// ends up in the outer catch.
						string [] strSize = itemSize.Split(',');
						this.currentPanel.Size		= new Size(Convert.ToInt32(strSize[0]), Convert.ToInt32(strSize[1]));
						this.windowProperties.Size	= this.currentPanel.Size;
						this.grdProps.Refresh();
					}
				}
				else
					throw new XmlException("The file has no MainWindow element, so it is no skin.");
			
				// Without a MainWindow element the reading has already stopped. Everything below
				// therefore assumes the window size has been applied.
				tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/BackgroundImage"), ref itemValue);
				// Image errors are swallowed here, so a missing background file leaves the
				// background unset without stopping the load.
				try
				{
					if(itemValue == null || itemValue == NOIMAGE)
						this.windowProperties.BackgroundImage	= null;
					else
						this.windowProperties.BackgroundImage	= new zBitmap(GetAbsolutePath(itemValue));
					this.currentPanel.BackgroundImage	= this.windowProperties.BackgroundImage == null ? null : this.windowProperties.BackgroundImage.Image;
				}
				catch(Exception){}

				// The casts to WindowProps below hold because this branch runs only in the vdPhoCO
				// mode, where windowProperties was created as WindowProps.
				if(!this.isOtherSkin)
				{
					#region Items for the vdPhoCO skin only

					// SMSBackgroundImage
					itemValue	= null;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/SMSBackgroundImage"), ref itemValue);
					try
					{
						if(itemValue == null || itemValue == NOIMAGE)
							((WindowProps)this.windowProperties).SMSTextBackImage	= null;
						else
							((WindowProps)this.windowProperties).SMSTextBackImage	= new zBitmap(GetAbsolutePath(itemValue));
					}
					catch(Exception){}

					// BatteryLowImage
					itemValue	= null;
					// itemSize is reused here to hold a second image path, the very-low battery
					// image, next to itemValue.
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/BatteryLowImage"), ref itemValue);
					// BatteryVeryLowImage
					itemSize	= null;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/BatteryVeryLowImage"), ref itemSize);
					try
					{
						if(itemValue == null || itemValue == NOIMAGE)
							((WindowProps)this.windowProperties).BatteryLow	= null;
						else
							((WindowProps)this.windowProperties).BatteryLow		= new zBitmap(GetAbsolutePath(itemValue));
						if(itemSize == null || itemSize == NOIMAGE)
							((WindowProps)this.windowProperties).BatteryVeryLow	= null;
						else
							((WindowProps)this.windowProperties).BatteryVeryLow	= new zBitmap(GetAbsolutePath(itemSize));
					}
					catch(Exception){}

					// ShowNumberInButton
					itemLock	= false;
					// Each variable is reset before it is read, so whenever ApplySetting leaves it
					// unchanged the reset value is what gets stored, not the value from the
					// previous setting.
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/ShowNumberInButton"), ref itemLock);
					((WindowProps)this.windowProperties).ShowNumberInButton	= itemLock;

					// ResizePhonebook
					itemLock	= false;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/ResizePhonebook"), ref itemLock);
					((WindowProps)this.windowProperties).ResizePhonebook	= itemLock;

					// Padding - Top
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Padding[@id='Top']"), ref itemPos);
					((WindowProps)this.windowProperties).PaddingTop			= itemPos;

					// Padding - Left
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Padding[@id='Left']"), ref itemPos);
					((WindowProps)this.windowProperties).PaddingLeft		= itemPos;

					// Padding - Right
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Padding[@id='Right']"), ref itemPos);
					((WindowProps)this.windowProperties).PaddingRight		= itemPos;

					// Padding - Bottom
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Padding[@id='Bottom']"), ref itemPos);
					((WindowProps)this.windowProperties).PaddingBottom		= itemPos;

					// Font Color
					itemValue	= null;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Font[@id='MainWindow']/Color"), ref itemValue);
					if(itemValue != null)
						((WindowProps)this.windowProperties).FontColor		= ColorFromName(itemValue);

					// Font
					itemValue	= null;
					itemSize	= null;
					floatValue	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Font[@id='MainWindow']/Name"), ref itemValue);
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Font[@id='MainWindow']/Style"), ref itemSize);
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Font[@id='MainWindow']/Size"), ref floatValue);
					// A font is built only when both a name and a positive size were read.
					// Otherwise the window properties keep their current font.
					if(itemValue != null && floatValue > 0)
						((WindowProps)this.windowProperties).Font	= new Font(itemValue, floatValue, GetFontStyle(itemSize));

					// Title - Top
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Title/Position[@id='Top']"), ref itemPos);
					((WindowProps)this.windowProperties).TitleTop			= itemPos;

					// Title- Left
					itemPos	= 0;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/Title/Position[@id='Left']"), ref itemPos);
					((WindowProps)this.windowProperties).TitleLeft			= itemPos;

					// SMS text font / back colors
					itemValue = null;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/SMSTextColor"), ref itemValue);
					if(itemValue != null)
						((WindowProps)this.windowProperties).SMSTextColor	= ColorFromName(itemValue);
					itemValue = null;
					tools.ApplySetting(document.SelectSingleNode("descendant::MainWindow/SMSTextBackColor"), ref itemValue);
					if(itemValue != null)
						((WindowProps)this.windowProperties).SMSTextBackColor	= ColorFromName(itemValue);

					#endregion
				}
				else
				{
					#region Items for other skins only

					// Each AdditionalInfo element contributes its inner text, in document order.
					// With none, the new WindowPropsBase keeps its default.
					XmlNodeList infos	= document.SelectNodes("descendant::MainWindow/AdditionalInfo");
					if(infos.Count > 0)
					{
						int i = 0;
						string [] arrInfo	= new string[infos.Count];
						foreach(XmlNode info in infos)
							arrInfo[i++]	= info.InnerText;
						this.windowProperties.AdditionalInfo	= arrInfo;
					}

					#endregion
				}

				#endregion
				#region Initializing controls

				// The configuration lists the controls of each mode under
				// "<mode>/Controls/Control". For the mode "Main" the query is
				// "descendant::Main/Controls/Control".
				nodes	= config.SelectNodes(string.Format("descendant::{0}Controls/Control", node_prefix));

				// Another skin with no entry in the configuration falls back to the Control
				// elements of the skin file itself, using their id, type, visual type and shown
				// attributes.
				if(nodes.Count == 0 && this.isOtherSkin)
				{
					nodes	= document.SelectNodes("descendant::Control");
					
					foreach(XmlNode n in nodes)
					{
						tools.ApplySetting(n.Attributes.GetNamedItem(XML_ID),      ref itemId);
						tools.ApplySetting(n.Attributes.GetNamedItem(XML_TYPE),    ref itemType);
						tools.ApplySetting(n.Attributes.GetNamedItem(XML_VTYPE),   ref itemVType);
						tools.ApplySetting(n.Attributes.GetNamedItem(XML_SHOW),    ref itemShown);

						// With this overload the control has no parent and its element is looked
						// up under Controls/Control.
						ctl	= SetCtrlProperties(document, itemId, itemType, itemVType, itemShown);
					}
				}
				else
				{
					foreach(XmlNode n in nodes)
					{
						// Parent and static text are reset on every pass, so one control's values
						// are not carried over to the next.
						itemParent	= null;
						itemText	= null;
						tools.ApplySetting(n.Attributes.GetNamedItem("name"),		ref itemId);
						tools.ApplySetting(n.Attributes.GetNamedItem(XML_TYPE),		ref itemType);
						tools.ApplySetting(n.Attributes.GetNamedItem("parent"),		ref itemParent);
						tools.ApplySetting(n.Attributes.GetNamedItem("staticText"), ref itemText);
						// The configuration writes line breaks as the two characters backslash and
						// n. "A\nB" becomes "A", CR LF, "B".
						if(itemText != null)
							itemText	= itemText.Replace("\\n", "\r\n");

						// A control with a parent is created only when that parent already exists.
						// Parents must therefore come earlier in the configuration, or the child
						// is skipped.
						if(itemParent != null)
						{
							ctl	= FindControl(itemParent);
							if(ctl != null)
								ctl	= SetCtrlProperties(document, itemId, itemType, ctl, null, true);
						}
						else
							ctl	= SetCtrlProperties(document, itemId, itemType);
						if(itemText != null && ctl != null)
						{
							// Buttons and panels show their fixed text through Caption and all
							// other types through Text. The "%%" prefix marks it as fixed text,
							// which CreateCaption turns into null.
							string textProperty	= (itemType == "zButton" || itemType == "zPanel") ? "Caption" : "Text";
							ctl.SetProperty(textProperty, "%%"+ itemText);
						}
					}
				}

				#endregion
			}
			catch(Exception ex)
			{
				// The message names the last control id that was read, together with the full
				// exception text, so a MainWindow error can show an empty or earlier id.
				MessageBox.Show(this, String.Format(this.GetResString("msgCtlError"), itemId, ex.ToString()), this.appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			this.currentPanel.ResumeLayout();
			this.Cursor				= Cursors.Default;

			try
			{
				// The backup is the document written back from memory, next to the opened file
				// with ".bak" added, and any write error is ignored.
				document.Save(this.dlgOpen.FileName+ ".bak");
			}
			catch(Exception){}

			this.EnableView(true);

			// In the vdPhoCO mode, the visibility of these five objects follows the checked state
			// of the matching View toolbar buttons after the load.
			if(!this.isOtherSkin)
			{
				this.ShowHideObject("Dial",		((StateButtonTool)this.ultbMain.Toolbars["View"].Tools["Dial"]).Checked);
				this.ShowHideObject("ReadSMS",	((StateButtonTool)this.ultbMain.Toolbars["View"].Tools["ReadSMS"]).Checked);
				this.ShowHideObject("ComposeSMS",((StateButtonTool)this.ultbMain.Toolbars["View"].Tools["ComposeSMS"]).Checked);
				this.ShowHideObject("CallInfo",	((StateButtonTool)this.ultbMain.Toolbars["View"].Tools["CallInfo"]).Checked);
				this.ShowHideObject("Info",		((StateButtonTool)this.ultbMain.Toolbars["View"].Tools["Info"]).Checked);

				try
				{
					// The BatteryLevel control, if present, is drawn with the battery-low image
					// read from MainWindow.
					ctl	= FindControl("BatteryLevel");
					if(ctl != null)
					{
						ctl.SetProperty("CustomDrawn", true);
						ctl.SetProperty("BackgroundImage", ((WindowProps)this.windowProperties).BatteryLow);
					}
				}
				catch(Exception){}
			}

			this.ResumeLayout();
			this.ActivateBackground();
			this.isLoadInProcess	= false;
			this.stbMain.Refresh();
			this.Screenshot(false);
			// The design counts as unchanged right after loading, so CheckForSave will not ask
			// about it.
			this.SetDirty(false);
			return true;
		}

		/// <summary>
		/// Creates a container control and fills in the container properties from the file
		/// </summary>
		/// <param name="document">XML object with parameters</param>
		/// <param name="id">Unique identifier of the control</param>
		/// <param name="type">Type of the control to create</param>
		/// <returns>New container control</returns>
		private zCtlContainer SetCtrlProperties(XmlDocument document, string id, string type)
		{
			// Passes vType null and shown true through the five-argument overload.
			return this.SetCtrlProperties(document, id, type, null, true);
		}
		/// <summary>
		/// Creates a container control and fills in the container properties from the file
		/// </summary>
		/// <param name="document">XML object with parameters</param>
		/// <param name="id">Unique identifier of the control</param>
		/// <param name="type">Type of the control to create</param>
		/// <param name="vType">Type of the visual aspect</param>
		/// <param name="shown">Whether the control should be shown when creating</param>
		/// <returns>New container control</returns>
		private zCtlContainer SetCtrlProperties(XmlDocument document, string id, string type, string vType, bool shown)
		{
			// Adds a null parent, so the new control is not added to any SubControls list.
			return this.SetCtrlProperties(document, id, type, null, vType, shown);
		}
		/// <summary>
		/// Creates a container control and fills in the container properties from the file
		/// </summary>
		/// <param name="document">XML object with parameters</param>
		/// <param name="id">Unique identifier of the control</param>
		/// <param name="type">Type of the control to create</param>
		/// <param name="parent">Parent container that receives the new control</param>
		/// <param name="vType">Type of the visual aspect</param>
		/// <param name="shown">Whether the control should be shown when creating</param>
		/// <returns>New container control</returns>
		private zCtlContainer SetCtrlProperties(XmlDocument document, string id, string type, Control parent, string vType, bool shown)
		{
			string			nodeName	= null;
			zCtlContainer	ctl			= null;
			zTools			tools		= new zTools();
			XmlNode			node		= null;

			string itemValue	= null;
			bool itemLock		= false;
			int itemPos			= 0;
			int itemSize		= 0;
			float itemFloat		= 0;

			#region Prepare for an XmlNode path

			// The type chooses the XPath to the control's element. Buttons live under
			// Buttons/Button and panels and listboxes under Panels/Panel, each matched by its id
			// attribute.
			switch(type)
			{
				case "zButton":
					nodeName	= String.Format("descendant::Buttons/Button[@id='{0}']", id);
					break;
				case "zPanel":
				case "zListbox":
					nodeName	= String.Format("descendant::Panels/Panel[@id='{0}']", id);
					break;
			}

			// For other skins every type is looked up under Controls/Control, which overrides the
			// path chosen above.
			if(this.isOtherSkin)
				nodeName	= String.Format("descendant::Controls/Control[@id='{0}']", id);

			#endregion

			// The control is created before its element is looked up. If MakeNewControl returns
			// null, the method returns null without reading anything.
			ctl	= this.MakeNewControl(type, id, vType, false, shown);

			if(ctl != null)
			{
				node	= document.SelectSingleNode(nodeName);

				// When the element is missing, node is null and the exception is swallowed, so
				// Locked is not assigned.
				try
				{
					tools.ApplySetting(node.Attributes.GetNamedItem(XML_LOCKED),  ref itemLock);
					ctl.Locked	= itemLock;
				}
				catch(Exception){}
				
				ctl.SetProperty("Id", id, false);

				// The control is added to the parent's SubControls only when the parent has such a
				// list.
				if(parent != null && ((zCtlContainer)parent).SubControls != null)
				{
					((zCtlContainer)parent).SubControls.Add(ctl);
				}

				// Without a matching element the method returns null and no further properties are
				// read. Otherwise the path ends in a slash, so child paths such as
				// "…[@id='OK']/Position[@id='Left']" can be appended.
				if(document.SelectSingleNode(nodeName) == null)
					return null;
				else
					nodeName	+= "/";

				#region Position

				itemPos	= 0;
				// The Left and Top positions default to 0 when missing.
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Position[@id='Left']"), ref itemPos);
				itemSize= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Position[@id='Top']"), ref itemSize);
				ctl.SetProperty("Location", new Point(itemPos, itemSize), false);


				#endregion
				#region Size

				// The width and height default to 100 and 45 when missing.
				itemPos	= 100;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Size[@id='Width']"), ref itemPos);
				itemSize= 45;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Size[@id='Height']"), ref itemSize);
				ctl.SetProperty("Size", new Size(itemPos, itemSize), false);

				#endregion
				#region Caption

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Caption"), ref itemValue);
				// The NOCAPTION marker stands for an intentionally empty caption, while a missing
				// Caption passes null. CreateCaption does the reverse when a caption is written.
				if(itemValue != NOCAPTION)
					ctl.SetProperty("Caption", itemValue);
				else
					ctl.SetProperty("Caption", "");

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"CaptionAlign"), ref itemValue);
				ctl.SetProperty("CaptionAlign", TranslateAlignment(itemValue), false);

				#endregion
				#region FillColor

				// Colours are set only when their element exists, so a missing colour keeps the
				// control's own default.
				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"FillColor"), ref itemValue);
				if(itemValue != null)
					ctl.SetProperty("FillColor", (itemValue == null? Color.Empty: ColorFromName(itemValue)), false);

				#endregion
				#region FocusColor

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"FocusColor"), ref itemValue);
				if(itemValue != null)
					ctl.SetProperty("FocusColor", (itemValue == null? Color.Empty: ColorFromName(itemValue)), false);
	
				#endregion
				#region OutlineColor

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"OutlineColor"), ref itemValue);
				if(itemValue != null)
					ctl.SetProperty("OutlineColor", (itemValue == null? Color.Empty: ColorFromName(itemValue)), false);

				#endregion
				#region Selection special for a listbox

				if(type == "zListbox")
				{
					itemValue	= null;
					tools.ApplySetting(document.SelectSingleNode(nodeName+"BarColor"), ref itemValue);
					if(itemValue != null)
						ctl.SetProperty("SelectbarColor", (itemValue == null? Color.Empty: ColorFromName(itemValue)), false);

					// Scroll buttons default to shown. A transparency of 0 means it is not set, so
					// it is never passed on.
					itemLock	= true;
					tools.ApplySetting(document.SelectSingleNode(nodeName+"ScrollButtons"), ref itemLock);
					ctl.SetProperty("ShowScrollButtons", itemLock, false);

					itemSize	= 0;
					tools.ApplySetting(document.SelectSingleNode(nodeName+"SelectionTransparency"), ref itemSize);
					if(itemSize != 0)
						ctl.SetProperty("SelectionTransparency", itemSize, false);

					itemSize	= 0;
					tools.ApplySetting(document.SelectSingleNode(nodeName+"FontTransparency"), ref itemSize);
					if(itemSize != 0)
						ctl.SetProperty("FontTransparency", itemSize, false);
				}

				#endregion

				#region TabIndex

				// TabIndex, Transparency and FocusTransparency are passed on only when non-zero.
				// An explicit 0 in the file is therefore the same as a missing element.
				itemSize	= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"TabIndex"), ref itemSize);
				if(itemSize != 0)
					ctl.SetProperty("TabIndex", itemSize, false);

				#endregion
				#region Transparency

				itemSize	= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Transparency"), ref itemSize);
				if(itemSize != 0)
					ctl.SetProperty("Transparency", itemSize, false);

				#endregion
				#region FocusTransparency

				itemSize	= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"FocusTransparency"), ref itemSize);
				if(itemSize != 0)
					ctl.SetProperty("FocusTransparency", itemSize, false);
				
				#endregion
				#region FontColor

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Font/Color"), ref itemValue);
				if(itemValue != null)
					ctl.SetProperty("FontColor", (itemValue == null? Color.Empty: ColorFromName(itemValue)), false);

				#endregion
				#region Font

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Font/Name"), ref itemValue);
				itemFloat	= 0f;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Font/Size"), ref itemFloat);
				string itemStyle	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Font/Style"), ref itemStyle);
				// A font needs both a name and a non-zero size. The style defaults to Regular
				// through GetFontStyle.
				if(itemValue != null && itemFloat != 0)
				{
					Font font	= new System.Drawing.Font(itemValue, itemFloat, this.GetFontStyle(itemStyle));
					ctl.SetProperty("Font", font);
				}

				#endregion
				#region OnClickSound

				if(type == "zListbox" || type == "zButton")
				{
					// Buttons and listboxes get an empty string rather than null when no click
					// sound is given.
					itemValue	= "";
					tools.ApplySetting(document.SelectSingleNode(nodeName+"OnClickSound"), ref itemValue);
					ctl.SetProperty("OnClickSound", itemValue, false);
				}

				#endregion

				#region Visible

				// A missing Visible element means visible, and a missing Export element means
				// exported.
				itemLock	= true;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Visible"), ref itemLock);
				ctl.SetProperty("Visible", itemLock, false);

				#endregion
				#region ZOrder

				itemSize	= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"ZOrder"), ref itemSize);
				ctl.SetProperty("ZOrder", itemSize, false);

				#endregion
				#region Tooltip

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Tooltip"), ref itemValue);
				ctl.SetProperty("Tooltip", itemValue, false);

				#endregion
				#region Code

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Code"), ref itemValue);
				ctl.SetProperty("Code", itemValue, false);

				#endregion
				#region Export

				itemLock	= true;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"Export"), ref itemLock);
				ctl.SetProperty("Export", itemLock, false);

				#endregion

				#region OutlineWidth

				itemSize	= 0;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"OutlineWidth"), ref itemSize);
				ctl.SetProperty("OutlineWidth", itemSize, false);

				#endregion
				#region Images

				itemValue	= null;
				// A missing or unreadable image file leaves the Image property unchanged rather
				// than stopping the control.
				try
				{
					tools.ApplySetting(document.SelectSingleNode(nodeName+"Image"), ref itemValue);
					SetImage(ctl, "Image", itemValue);
				}
				catch(Exception){}

				itemValue	= null;
				tools.ApplySetting(document.SelectSingleNode(nodeName+"ImageAlign"), ref itemValue);
				ctl.SetProperty("ImageAlign", TranslateAlignment(itemValue), false);

				#endregion

				#region Radius

				// The radius defaults to 8. The node is kept from the same lookup, so its adjustX
				// and adjustY attributes are read only when a Radius element exists.
				itemSize	= 8;
				tools.ApplySetting(node	= document.SelectSingleNode(nodeName+"Radius"), ref itemSize);
				ctl.SetProperty("Radius", itemSize, false);
				if(node != null)
				{
					try
					{
						itemSize	= 0;
						tools.ApplySetting(node.Attributes.GetNamedItem("adjustX"), ref itemSize);
						ctl.SetProperty("AdjustX", itemSize, false);
						itemSize	= 0;
						tools.ApplySetting(node.Attributes.GetNamedItem("adjustY"), ref itemSize);
						ctl.SetProperty("AdjustY", itemSize, false);
					}
					catch(Exception){}
				}

				#endregion
				#region CustomDrawn

				itemLock	= false;
				// The CustomDrawn element carries the per-type image files as attributes. Buttons
				// have three states, listboxes a select bar and background, and panels a
				// background. Any load error skips the remaining images of that control.
				tools.ApplySetting(node	= document.SelectSingleNode(nodeName+"CustomDrawn"), ref itemLock);
				ctl.SetProperty("CustomDrawn", itemLock, false);
				if(node != null)
				{
					try
					{
						switch(type)
						{
							case "zButton":
								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("normalImage"), ref itemValue);
								SetImage(ctl, "NormalImage", itemValue);

								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("clickedImage"), ref itemValue);
								SetImage(ctl, "ClickedImage", itemValue);

								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("focusedImage"), ref itemValue);
								SetImage(ctl, "FocusedImage", itemValue);
								break;
							case "zListbox":
								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("selectbarImage"), ref itemValue);
								SetImage(ctl, "SelectbarImage", itemValue);

								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("backgroundImage"), ref itemValue);
								SetImage(ctl, "BackgroundImage", itemValue);
								break;
							case "zPanel":
								itemValue	= null;
								tools.ApplySetting(node.Attributes.GetNamedItem("backgroundImage"), ref itemValue);
								SetImage(ctl, "BackgroundImage", itemValue);
								break;
						}
					}
					catch(Exception){}
				}

				if(type == "zButton")
				{
					itemValue	= null;
					tools.ApplySetting(document.SelectSingleNode(nodeName+"OnClick"), ref itemValue);
					ctl.SetProperty("OnClick", itemValue, false);
				}

				#endregion
				#region Other settings

				itemValue	= null;
				tools.ApplySetting(node	= document.SelectSingleNode(nodeName+"CutOff"), ref itemValue);
				if(node != null)
				{
					zControls.CutOff itemCutOff	= CutOff.None;
					// written as the flags' text, e.g. "Top, Left"
					try
					{
						// A value that does not parse as a CutOff leaves CutOff.None, and None is
						// still set on the control.
						itemCutOff	= (CutOff)Enum.Parse(typeof(CutOff), itemValue);
					}
					catch(Exception){}
					try
					{
						switch(type)
						{
							case "zButton":
							case "zListbox":
							case "zPanel":
								ctl.SetProperty("CutOff", itemCutOff);
								break;
						}
					}
					catch(Exception){}
				}

				itemValue	= null;
				tools.ApplySetting(node	= document.SelectSingleNode(nodeName+"TextDrawingOption"), ref itemValue);
				if(node != null)
				{
					zControls.TextDrawingOption itemTextOption	= TextDrawingOption.None;
					// Only "Outline" and "DropShadow" are recognised. Any other text, or a null
					// value, gives None.
					switch(itemValue)
					{
						case "Outline":
							itemTextOption	= TextDrawingOption.Outline;
							break;
						case "DropShadow":
							itemTextOption	= TextDrawingOption.DropShadow;
							break;
						default:
							itemTextOption	= TextDrawingOption.None;
							break;
					}
					ctl.SetProperty("TextDrawingOption", itemTextOption);
				}

				#endregion

				// This runs only after every property above has been set on the control.
				ctl.ResetUndoBuffer();
			}

			return ctl;
		}

		/// <summary>
		/// Loads an image file into a property of a container
		/// </summary>
		/// <param name="container">Container control</param>
		/// <param name="propertyName">Name of the property to load into</param>
		/// <param name="filename">Filename to load the image from</param>
		private void SetImage(zCtlContainer container, string propertyName, string filename)
		{
			// A null name or the NOIMAGE marker clears the property. Otherwise the file is loaded
			// from its absolute path, and load errors go to the caller's try block.
			if(filename == null || filename == NOIMAGE)
				container.SetProperty(propertyName, null);
			else
				container.SetProperty(propertyName, new zBitmap(GetAbsolutePath(filename)));
		}

		/// <summary>
		/// Handles internal captions
		/// </summary>
		/// <param name="caption">Caption that will be analyzed</param>
		/// <returns>Value for the caption (null, string.Empty or a value)</returns>
		private string CreateCaption(string caption)
		{
			// Captions that start with "%%" give null, an empty caption gives the NOCAPTION
			// marker, and any other caption, including null, is returned unchanged.
			if(caption != null && caption.StartsWith("%%"))
				return null;
			else if(caption != null && caption == "")
				return NOCAPTION;
			else
				return caption;
		}

		/// <summary>
		/// Gets an absolute path 
		/// </summary>
		/// <param name="filename">Filename with or without (relative) path</param>
		/// <returns>Full absolute path</returns>
		private string GetAbsolutePath(string filename)
		{
			if(filename == null || filename == "")
				return filename;			

			// When BuildAbsolutePath is on, a drive path such as "C:\a.bmp" or a UNC path starting
			// with two backslashes is kept as it is. "img\a.bmp" becomes the program folder
			// followed by "\img\a.bmp".
			if(this.applicationProperties.BuildAbsolutePath)
			{
				if(filename.Substring(1,1) == ":" || filename.StartsWith("\\\\"))
					return filename;

				return Application.StartupPath + "\\"+ filename;
			}
			else
				return filename;
		}

		/// <summary>
		/// Reads a colour written with Color.Name: a known name, or the ARGB value in hex
		/// (for example "ff336699") that Color.Name gives a colour without a name.
		/// </summary>
		private Color ColorFromName(string name)
		{
			Color color	= Color.FromName(name);
			int argb;
			// int.TryParse with HexNumber reads all 32 bits, so "ff336699" becomes a negative int
			// that FromArgb splits into alpha 255, red 0x33, green 0x66 and blue 0x99.
			if(!color.IsKnownColor && int.TryParse(name, System.Globalization.NumberStyles.HexNumber, null, out argb))
				color	= Color.FromArgb(argb);
			return color;
		}

		/// <summary>
		/// Gets the requested enumeration with Font Style values from the supplied name using ",".
		/// </summary>
		/// <param name="fontStyleName">Names of the FontStyle enumerations, seperated by ","</param>
		/// <returns>Font Style value enumeration</returns>
		private FontStyle GetFontStyle(string	fontStyleName)
		{
			if(fontStyleName == null)
				return FontStyle.Regular;

			// Names are trimmed and compared in lower case, and their flags are combined. "Bold,
			// Italic" gives Bold and Italic. Unknown names are ignored, and null gives Regular.
			string [] styles		= fontStyleName.Split(",".ToCharArray());
			FontStyle return_style	= FontStyle.Regular;
			foreach(string style in styles)
			{
				switch(style.Trim().ToLower())
				{
					case "bold":
						return_style	|= FontStyle.Bold;
						break;
					case "italic":
						return_style	|= FontStyle.Italic;
						break;
					case "underline":
						return_style	|= FontStyle.Underline;
						break;
					case "strikeout":
						return_style	|= FontStyle.Strikeout;
						break;
				}
			}
			return return_style;
		}
	}
}
