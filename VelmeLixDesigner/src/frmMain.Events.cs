/*
 * Handles the designer window's events: keyboard, toolbar, mouse and property-grid input are
 * routed into selection, movement, alignment, file and clipboard helpers elsewhere in the class.
 * The constructor settles the mode first, from the first argument or a vd_other file, then builds
 * the matching window properties, loads configuration and export providers, and lets SwitchMode
 * set up the toolbars. Selection state is shared through the Selected flags of the zCtlContainer
 * controls on currentPanel, together with lastSelected and isCtrlKeyPressed. The flags
 * userControlGotFocus and isNavigInProperties keep the list, the design surface and the property
 * grid from handling the same input twice. Edits typically end with SetDirty, AddToStack for undo
 * and Screenshot(false).
 */
namespace VelmeLixDesigner {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using System.IO;
	using System.Security;
	using System.Security.Permissions;
	using System.Text;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	
	public partial class frmMain : System.Windows.Forms.Form {
#region Member Variables
		// internal variables
		private WindowPropsBase windowProperties = null;
		
		/// <summary>
		/// Holds the mouse-down position while a rubber band is dragged on the window; null means
		/// no drag is in progress, so MouseMove draws nothing.
		/// </summary>
		private MouseEventArgs mouseArgs = null;
		// the selected control is the container that was last selected
		// this is needed for ordering
		private Panel currentPanel = null;
		/// <summary>
		/// The control selected most recently by click or rubber band; UserControl_GotFocus
		/// compares its contained type with a newly ctrl-clicked control to decide whether the grid
		/// must be disabled.
		/// </summary>
		private zCtlContainer lastSelected = null;
		private Stack selectionBuffer = null;
		// the grid item selected in the property grid and its value then, for the undo of a grid edit
		private GridItem selectedGridItem = null;
		/// <summary>
		/// Set in grdProps_SelectedGridItemChanged and replaced by the new value after each edit of
		/// that same row, so consecutive edits of one row each restore the value from just before
		/// them.
		/// </summary>
		private object selectedGridValue = null;
		private ApplicationProps applicationProperties = new ApplicationProps();
		private System.Resources.ResourceManager m_oResMgr = new System.Resources.ResourceManager("VelmeLixDesigner.Resource", Assembly.GetExecutingAssembly());

		// copy and past and export-providers
		private ArrayList exportProviders = new ArrayList();
		private frmExport exportDialog = new frmExport();
		private ArrayList copyAndPasteBuffer = new ArrayList();


		/// <summary>
		/// Localized text document loaded by InitTextSettings and queried by GetTextFromXml; until
		/// it is loaded GetResString only returns the not-found marker.
		/// </summary>
		XmlDocument textXml = new XmlDocument();

		/// <summary>
		/// Set on every KeyDown from the Control modifier and cleared on every KeyUp; it decides
		/// whether clicks and rubber bands add to the selection instead of replacing it.
		/// </summary>
		private bool isCtrlKeyPressed = false;
		private bool isBitmapChange = false;
		private bool isDirty = false;
		private bool dialogCancel = false;
		private bool userControlGotFocus = false;
		/// <summary>
		/// While true, UserControl_UpdateProperties skips AddToStack so changes made by an undo are
		/// not pushed as a new undo step.
		/// </summary>
		private bool isUndoInProcess = false;
		private bool isSaveInProcess = false;
		/// <summary>
		/// While true, pnlWindow_Paint draws nothing and the status bar shows the busy image, as it
		/// also does while isSaveInProcess is true.
		/// </summary>
		private bool isLoadInProcess = false;
		/// <summary>
		/// Chooses the other-skin mode: it decides the window properties class, which toolbar tools
		/// are enabled and whether delete, cut, copy and paste do anything.
		/// </summary>
		public  bool isOtherSkin = false;
		/// <summary>
		/// True once the property grid gets focus and false again when the window panel is entered;
		/// while true, arrow and delete keys are left to the grid.
		/// </summary>
		private bool isNavigInProperties = false;
		private bool isInScreenShot = false;

		private string appName = "PhoneControl.NET VisualDesigner";
		private string lastControl = "Button";
		private string currentFile = null;
		private string configurationFile = @"VelmeLixDesigner.Config.xml";
		/// <summary>
		/// The {0} placeholder is filled in the constructor with a dot and the UI culture name when
		/// such a file exists, otherwise with nothing.
		/// </summary>
		private string toolbarConfigurationFile = @"VelmeLixDesigner.TBConfig{0}.xml";
		private string rootNodeName="<PhoneControl/>";
		private string exportProviderFile = @"VDesigner.ExportProviders.xml";
		// for localization
		private string textPath = Application.StartupPath + @"\Localization\VisualDesigner\";
		/// <summary>
		/// Falls back to en-EN in InitTextSettings when no text file for the current culture
		/// exists.
		/// </summary>
		private string currentCulture = CultureInfo.CurrentCulture.Name;
		/// <summary>
		/// Mode name shown for the other skin when none is given; a vd_other file replaces it with
		/// the file's content.
		/// </summary>
		private String vdOtherMode = "***";
		private String vdPhoCoMode = "PhoneControl";
		/// <summary>
		/// Shown in pnlMode by SwitchMode and passed to the export dialog to pick its providers.
		/// </summary>
		private String currentMode = "";
#endregion


		/// <summary>
		/// The mode flags are settled before the window properties object and the export dialog are
		/// created, because both depend on the chosen mode.
		/// </summary>
		public frmMain(string[] argv) {
			InitTextSettings();

			InitializeComponent();

			// set all style flags
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			// take care if argument is there
			string prm=null;
			int iAt=0;
			currentMode=vdPhoCoMode;
		    if (argv.Length>0) {
				prm=argv[0].ToLower();
				// The argument is lower-cased first; for example -other=MySkin gives rootNodeName
				// <myskin/> and mode myskin, while a bare -other keeps the mode shown as ***.
				if (prm.StartsWith("-other")) {
					isOtherSkin=true;
					if ((iAt=prm.IndexOf("="))>-1) {
						rootNodeName="<"+prm.Substring(iAt+1).Trim()+"/>";
						currentMode=prm.Substring(iAt+1).Trim();
					} else {
						currentMode=vdOtherMode;
					}
				}
			}
			// if there's a file "vd_other" in the directory overrule all other settings
			string sPath = Application.StartupPath + @"\vd_other";
			// A vd_other file beside the program wins over the command line: its whole UTF-8
			// content, untrimmed, becomes the root tag and the mode name.
			if (File.Exists(sPath)) {
				StreamReader sReader = new StreamReader(sPath,System.Text.Encoding.UTF8);
				prm=sReader.ReadToEnd();
				sReader.Close();
				isOtherSkin=true;
				rootNodeName="<"+prm+"/>";
				vdOtherMode=prm;
				currentMode=vdOtherMode;

			}



			// The code here works on the design surface through currentPanel, which starts as
			// pnlWindow.
			currentPanel = pnlWindow;
			if (isOtherSkin) { 
				windowProperties = new WindowPropsBase();
			} else {
				windowProperties = new WindowProps();
			}
			grdProps.SelectedObject = windowProperties;

			this.dlgOpen.FileOk += new CancelEventHandler(this.dlgOpen_FileOk);
			this.dlgSave.FileOk += new CancelEventHandler(this.dlgSave_FileOk);

			selectionBuffer = new Stack(10);

			// For a UI culture named de-DE this looks for VelmeLixDesigner.TBConfig.de-DE.xml in
			// the startup folder and otherwise uses VelmeLixDesigner.TBConfig.xml.
			prm = string.Format(toolbarConfigurationFile,"."+CultureInfo.CurrentUICulture.Name);
			if (File.Exists(Application.StartupPath + @"\" + prm)) {
			   toolbarConfigurationFile=prm; // take culture specific version
			} else {
			   toolbarConfigurationFile=string.Format(toolbarConfigurationFile,"");
			}
			LoadConfig();
			LoadExportProviders();
			exportDialog.InitProviders(exportProviders,currentMode);
			SwitchMode();
		}
	
#region FormEvents
		/// <summary>
		/// Letter keys pressed while the grid is not being navigated move focus to the property
		/// grid, so typing goes to the selected property instead of the design surface.
		/// </summary>
		private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(e.Control) {
				isCtrlKeyPressed = true;
			} else {
				isCtrlKeyPressed = false;
			}
			if (isNavigInProperties == false && (e.KeyCode >= Keys.A && e.KeyCode < Keys.Z)) {
				// select the property window to bypass event-concurrence
				grdProps.Select();
				e.Handled = false;
			}
		}

		/// <summary>
		/// Arrow keys move the selected controls with direction codes 1 up, 2 left, 3 right and 4
		/// down, passing whether Ctrl was held; while the grid is being navigated the keys are left
		/// to it.
		/// </summary>
		private void frmMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (isNavigInProperties == false) {
				switch(e.KeyCode) {
					case Keys.Up: { 
						MoveControls(1,e.Control); 
						e.Handled = true;
						break;
					}
					case Keys.Left: { 
						MoveControls(2,e.Control); 
						e.Handled = true;
						break;
					}
					case Keys.Right: { 
						MoveControls(3,e.Control); 
						e.Handled = true;
						break;
					}
					case Keys.Down: { 
						MoveControls(4,e.Control); 
						e.Handled = true;
						break;
					}
					case Keys.Delete: { 
						// Deleting controls is possible only in the other-skin mode.
						if (isOtherSkin) {
							DeleteSelectedControls(); 
						}
						break;
					}
				}
				Screenshot(false); 
			}
			// Cleared on every key release, also when some other key is released while Ctrl is
			// still held.
			isCtrlKeyPressed = false;
		}

		private void frmMain_Load(object sender, System.EventArgs e) {
			InitToolbars();
		}

		private void frmMain_KeyPress(object sender, KeyPressEventArgs e) {
		}

		
		private void frmMain_Closing(object sender, CancelEventArgs e) {
			// CheckForSave returning false cancels closing, so the form stays open.
			if(!CheckForSave()) {
				e.Cancel = true;
			}
		}

		private void frmMain_Closed(object sender, System.EventArgs e) {
			SaveConfig();
		}
#endregion
	
#region ctrEvents
		// user has checked or unchecked an item in the list of controls
		private void lstControls_ItemCheck(object sender, ItemCheckEventArgs e) {
			// The list holds control Ids as text; FindControl maps the name back to its container,
			// and an unknown name changes nothing but the screenshot.
			string name = lstControls.Items[e.Index].ToString();
			zCtlContainer zCtl = FindControl( name );
			if(zCtl != null) {
				// Unchecked converts to false, while Checked and Indeterminate (1 and 2) both
				// convert to true.
				zCtl.Visible = Convert.ToBoolean(e.NewValue);
				if(e.NewValue == CheckState.Checked) {
					zCtl.BringToFront();
				}
			}
			Screenshot(false); 
		}

		// user selectes a new control from the list of controls
		private void lstControls_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lstControls.SelectedItem == null) {
				return;
			}
			string name = lstControls.SelectedItem.ToString();
			// the list-event is also fired if user navigates with [tab]
			// so for not causing event-concurrences this is checked
			if (userControlGotFocus) { return; }

			// With Ctrl held, choosing a list entry leaves the selection as it is; otherwise the
			// chosen control becomes the only selected one, is brought to front and shown in the
			// grid.
			if(!isCtrlKeyPressed) {
				zCtlContainer zCtl = FindControl( name );
				if(zCtl != null) {
					UnselectControls();
					zCtl.Selected = true;
					zCtl.BringToFront();
					grdProps.SelectedObject = zCtl.PropertyObject;
				}
			}
		}

		// user has selected another container by clicking
		private void UserControl_GotFocus(object sender, System.EventArgs e) {
			// an event of the user-control is fired, so
			zCtlContainer zCtl = (zCtlContainer)sender;
			ArrayList selected = GetSelectedControls();
			// Clicking the only selected control again returns early, so its selection is not
			// toggled off.
			if (selected.Count == 1 && selected[0].Equals(zCtl) ) { return; }
			// event stack is set to avoid concurrences
			userControlGotFocus = true; 
			// control has to be unselected only if ctrl is not pressed 
			// or the current control is of a different type
			if (!isCtrlKeyPressed) {
				UnselectControls();
			} 
			
			if (isCtrlKeyPressed && lastSelected != null && lastSelected.ContainedControl.GetType().ToString() != zCtl.ContainedControl.GetType().ToString()) {
				// different types and ctrl -> disable propertygrid
				grdProps.Enabled = false;
			} 
			// The click toggles the control: with Ctrl a selected control leaves the selection;
			// without Ctrl everything was just unselected, so it becomes selected.
			if (zCtl.Selected) {
				zCtl.Selected = false;
			} else {
				zCtl.Selected = true;}
			// refresh the list selection and the grid
			grdProps.SelectedObject = zCtl.PropertyObject;
			// Changing the list selection raises lstControls_SelectedIndexChanged, which returns
			// at once because userControlGotFocus is still true; a ctrl-click clears the list
			// entry instead of showing one Id.
			string sId=(string)zCtl.GetProperty("Id");
			if (sId != null && ! isCtrlKeyPressed) {
				lstControls.SelectedItem = sId;
			} else {
				lstControls.SelectedItem = null;
			}


			lastSelected = zCtl;
			// clear event stack to avoid events beeing called twice
			userControlGotFocus = false;
		}

		// user has updated a property
		private void UserControl_UpdateProperties(object sender, System.EventArgs e)
		{
		    // The grid is refreshed so it shows the values the container has just changed.
		    grdProps.Refresh();
			SetDirty(true);
			if(!isUndoInProcess) {
			   AddToStack();
			}
			Screenshot(false); 
		}
#endregion

#region ToolbarEvents
		/// <summary>
		/// The New tool repeats the control type created last, kept in lastControl; every tool ends
		/// with a non-forced screenshot.
		/// </summary>
		private void ultbMain_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			ArrayList selectedControls = GetSelectedControls();
			string tool;
			if (e.Tool.Key == "New") {
				tool = lastControl;
			} else {
				tool = e.Tool.Key;
			}
			switch(tool) {
			   case "Switch mode": { 
			     isOtherSkin=!isOtherSkin;
				 if (isOtherSkin) {					
					currentMode=vdOtherMode;
				 } else {
					currentMode=vdPhoCoMode;
				 }
				 SwitchMode();
				 break;
			   }
			   case "Screenshot": { 
			     Screenshot(true);
				 break;
			   }
				case "BuildZip": { 
					BuildZip();
					break;
				}
				case "Button": { 
					lastControl = tool;
					MakeNewControl("zButton", null, "Button", true, true);
					break;}
				case "Panel": { 
					lastControl = tool;
					MakeNewControl("zPanel", null, "Panel", true, true);
					break;}
				case "Listbox": { 
					lastControl = tool; 
					MakeNewControl("zListbox", null, "Listbox", true, true);
					break;}
				case "Label": { 
					lastControl = tool;
					// Label, Image and Slider are custom-drawn zPanel containers that differ only
					// in the caption and picture set after creation.
					zCtlContainer zCtl = MakeNewControl("zPanel", null, "Label", true, true);
					zCtl.SetProperty("CustomDrawn",true);
					zCtl.SetProperty("Caption","Label");
					break;}
				case "Image": { 
					lastControl = tool;
					zCtlContainer zCtl = MakeNewControl("zPanel", null, "Image", true, true);
					zCtl.SetProperty("CustomDrawn",true);
					zCtl.SetProperty("Caption","");
					zBitmap zBmp=new zBitmap("");
					// GetEmbeddedImage returns null when the resource is not found, so the bitmap
					// may carry no image.
					zBmp.Image= GetEmbeddedImage("Logo 3D.png");
					zCtl.SetProperty("Image",zBmp);
					break;}
				case "Slider": { 
					lastControl = tool;
					zCtlContainer zCtl = MakeNewControl("zPanel", null, "Slider", true, true);
					zCtl.SetProperty("CustomDrawn",true);
					zCtl.SetProperty("Caption","");
					zBitmap zBmp=new zBitmap("");
					zBmp.Image= GetEmbeddedImage("Slider.png");
					zCtl.SetProperty("Image",zBmp);
					break;}
				case "Open": { 
						OpenFile(); break;}
				case "Save": { 
						// A document never saved has no currentFile, so Save falls back to Save
						// as.
						if (currentFile == null) {
							SaveFileAs();
						} else {
							SaveFile();
						}
						break;
					}
				case "Save as": { 
						SaveFileAs();
						break;
					}
				case "Export": { 
					 ExportAs();
					 break;}
				case "Exit": { 
						DoExit(); 
						break;}
				case "Dial":
				case "ReadSMS":
				case "ComposeSMS":
				case "CallInfo":
				case "Info":
					{
						// These view tools are state buttons; the tool key and its checked state
						// are passed on to show or hide the matching object.
						ShowHideObject(e.Tool.Key.ToString(),((Infragistics.Win.UltraWinToolbars.StateButtonTool)e.Tool).Checked);
						break;
					}
				case "Nudge up": { 
						// Nudges move by one grid step; with a grid of 8 by 8, Nudge up moves by
						// (0, -8) and Nudge left by (-8, 0).
						NudgeControls(0,-applicationProperties.Grid.Y);
						break;
					}
				case "Nudge down": { 
						NudgeControls(0,applicationProperties.Grid.Y);
						break;
					}
				case "Nudge left": { 
						NudgeControls(-applicationProperties.Grid.X,0);
						break;
					}
				case "Nudge right": { 
						NudgeControls(applicationProperties.Grid.X,0);
						break;
					}
				case "Align left": { 
						// Horizontal alignments are passed in the Middle row of ContentAlignment
						// and vertical ones in the Center column.
						AlignControlsX(ContentAlignment.MiddleLeft);
						break;
					}
				case "Align center": { 
						AlignControlsX(ContentAlignment.MiddleCenter);
						break;
					}
				case "Align right": { 
						AlignControlsX(ContentAlignment.MiddleRight);
						break;
					}
				case "Align top": { 
						AlignControlsY(ContentAlignment.TopCenter);
						break;
					}
				case "Align middle": { 
						AlignControlsY(ContentAlignment.MiddleCenter);
						break;
					}
				case "Align bottom": { 
						AlignControlsY(ContentAlignment.BottomCenter);
						break;
					}
				case "Bring2front": {
						// After bringing to front, only the selected controls are marked InFront.
						foreach (zCtlContainer control in currentPanel.Controls) {
							if (control.Selected) {
								control.BringToFront();
								control.InFront = true;
							} else {
								control.InFront = false;
							}
						}
						break;
					}
				case "Send2back": {
						// The reverse of Bring2front: selected controls go to the back and are
						// marked not in front, all others are marked in front.
						foreach (zCtlContainer control in currentPanel.Controls) {
							if (control.Selected) { 
								control.SendToBack();
								control.InFront = false;
							} else {
							  control.InFront = true;
							}
						}
						break;
					}
				case "Grid": {
						// Toggling the grid invalidates the surface so pnlWindow_Paint draws or
						// drops the grid lines.
						applicationProperties.ShowGrid = !applicationProperties.ShowGrid;
						currentPanel.Invalidate();
						SetupGrid();
						Screenshot(false); 
						break;
					}
				case "Undo": { 
						Undo();
						break;
					}
				case "Lock position": {
						// Each selected control's lock is flipped on its own, so a mixed selection
						// stays mixed.
						foreach(zCtlContainer control in selectedControls) {
							control.Locked = !control.Locked;
						}
						break;
					}
				case "Config":
					{
						ShowConfig();
						break;
					}
				case "About": 
					{
						frmAbout aboutBox=new frmAbout();
						aboutBox.ShowDialog(this);
						break;
					}
				case "Snap on Grid": {
					SnapOnGrid();
					break;}
				case "Align to Grid": {
					AlignToGrid();
					break;}
				case "Cut": {
					if ( isOtherSkin) {
					  // Cut copies before deleting, so the copy buffer holds the controls that are
					  // removed.
					  CopySelectedControls();
					  DeleteSelectedControls();
					}
					break;}
				case "Copy": {
					if ( isOtherSkin) {
						CopySelectedControls();
					}
					break;}
				case "Paste": {
					if ( isOtherSkin) {
					  PasteControls();
					}
					break;}
				case "Scale window": {
					ScaleWindow();
					break;
				}
				case "TabIndex": {
						if (currentPanel.Controls.Count > 0 ) {
							// The new state is the opposite of the first control's, and it is
							// applied to all controls, so they end up alike.
							ShowTabIndex(!((zCtlContainer) currentPanel.Controls[0]).ShowTabIndex );
						}
						break;
					}
		} // switch
			Screenshot( false ); 
		}

		// translates an alignment name into its content alignment
		private ContentAlignment TranslateAlignment(string alignment) {
			// Matching ignores case, so bottomRight gives BottomRight; null or an unknown name
			// gives MiddleCenter.
			if (alignment == null) {
				return ContentAlignment.MiddleCenter;
			}
			switch(alignment.ToUpper()) {
				case "TOPLEFT":      return ContentAlignment.TopLeft;
				case "TOPCENTER":    return ContentAlignment.TopCenter;
				case "TOPRIGHT":     return ContentAlignment.TopRight;
				case "MIDDLELEFT":   return ContentAlignment.MiddleLeft;
				case "MIDDLECENTER": return ContentAlignment.MiddleCenter;
				case "MIDDLERIGHT":  return ContentAlignment.MiddleRight;
				case "BOTTOMLEFT":   return ContentAlignment.BottomLeft;
				case "BOTTOMCENTER": return ContentAlignment.BottomCenter;
				case "BOTTOMRIGHT":  return ContentAlignment.BottomRight;
			}
			return ContentAlignment.MiddleCenter;
		}
#endregion

#region WindowEvents

		private void ActivateBackground() {
			// Clicking the empty window unselects every control and shows the window's own
			// properties in the grid.
			UnselectControls();
			grdProps.SelectedObject = windowProperties;
		}

		private void pnlWindow_Click(object sender, System.EventArgs e) {
			ActivateBackground();
			currentPanel.Focus();
		}
		private void pnlWindow_Enter (object sender, EventArgs e) {
			isNavigInProperties = false;
		}

		private void pnlWindow_Paint(object sender, PaintEventArgs e) {
			if (isLoadInProcess) {
				return;
			}
			// The grid is drawn only when it is both shown and in use, with the grid step as cell
			// size.
			if (applicationProperties.ShowGrid && applicationProperties.UseGrid) {
				ControlPaint.DrawGrid(e.Graphics, 
				                           currentPanel.ClientRectangle, 
										   new Size(applicationProperties.Grid.X,applicationProperties.Grid.Y) ,
				                           Color.Silver);
			}
			// The title is drawn twice: first in black at alpha 200, one pixel right and two down
			// as a shadow, then in FontColor at the title position; errors while drawing it are
			// ignored.
			if (! isOtherSkin) { 
				try {
					Font f=((WindowProps)windowProperties).Font;
					SolidBrush brush=new SolidBrush(Color.FromArgb(200,Color.Black));
					String sTitle=((WindowProps)windowProperties).Title;
					e.Graphics.TextRenderingHint=System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
					e.Graphics.DrawString(sTitle,f,brush,((WindowProps)windowProperties).TitleLeft+1,((WindowProps)windowProperties).TitleTop+2);
					brush.Dispose();
					brush=new SolidBrush((((WindowProps)windowProperties).FontColor));
					e.Graphics.DrawString(sTitle,f,brush,((WindowProps)windowProperties).TitleLeft,((WindowProps)windowProperties).TitleTop);
					brush.Dispose();
				} catch (Exception) {
				}
			}
		}

		private void pnlWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			mouseArgs = e;
		}

		private void pnlWindow_MouseUp(object sender, MouseEventArgs e) {
			// Clearing mouseArgs ends the drag, and Refresh erases the last rubber band before
			// ApplySelection evaluates it.
			mouseArgs = null;
			currentPanel.Refresh();
			ApplySelection();
		}

		private void pnlWindow_MouseMove(object sender, MouseEventArgs e) {
			if (mouseArgs != null) {
				// erase last selection rectangle painted
                currentPanel.Refresh();
				// calculate where the selectionRectangle is
				Rectangle r = new Rectangle(mouseArgs.X, mouseArgs.Y, (e.X - mouseArgs.X), (e.Y - mouseArgs.Y));
                // The inner rectangle is inset by 2 pixels on each side; dragging from (10,10) to
                // (50,30) gives an outer frame of 40 by 20 and an inner one at (12,12) of 36 by
                // 16.
                Rectangle inside = new Rectangle(mouseArgs.X + 2, mouseArgs.Y + 2, (e.X - mouseArgs.X - 4), (e.Y - mouseArgs.Y - 4));
				selectionRectangle = r;
				// paint it 
				using (Graphics g = currentPanel.CreateGraphics())
					ControlPaint.DrawSelectionFrame(g, false, r, inside, Color.White);

			}
		}

		// selects the controls the rubber band drawn in pnlWindow_MouseMove touches
		private void ApplySelection() {
			// Dragging up or left gives negative sizes, so the rectangle is rebuilt from its min
			// and max edges; a drag from (50,30) to (10,10) becomes (10,10)-(50,30).
			Rectangle r = Rectangle.FromLTRB(Math.Min(selectionRectangle.Left, selectionRectangle.Right),
				Math.Min(selectionRectangle.Top, selectionRectangle.Bottom),
				Math.Max(selectionRectangle.Left, selectionRectangle.Right),
				Math.Max(selectionRectangle.Top, selectionRectangle.Bottom));
			selectionRectangle = Rectangle.Empty;
			// A click without a drag leaves a zero-size rectangle, so the selection is not changed
			// here.
			if (r.Width == 0 || r.Height == 0) {
				return;
			}
			if (!isCtrlKeyPressed) {
				UnselectControls();
			}
			zCtlContainer last = null;
			// Every visible control touching the band is selected; if two of them contain
			// different types the grid is disabled, and the last one found is shown in the grid
			// and kept as lastSelected.
			foreach (zCtlContainer zCtl in currentPanel.Controls) {
				if (zCtl.Visible && zCtl.Bounds.IntersectsWith(r)) {
					if (last != null && last.ContainedControl.GetType() != zCtl.ContainedControl.GetType()) {
						grdProps.Enabled = false;
					}
					zCtl.Selected = true;
					last = zCtl;
				}
			}
			if (last != null) {
				grdProps.SelectedObject = last.PropertyObject;
				lastSelected = last;
			}
		}

		private void pnlWindow_BackgroundImageChanged(object sender, EventArgs e) {
			// Assigning the resized copy raises this event again; isBitmapChange stops that nested
			// call from resizing once more.
			if (isBitmapChange == false && currentPanel.BackgroundImage != null) {
				isBitmapChange = true;
				// set back to saved size
				currentPanel.BackgroundImage=new Bitmap(currentPanel.BackgroundImage,currentPanel.Size);
				isBitmapChange = false;
			}
		}

		private void pnlWindow_Resize(object sender, EventArgs e) {
			if (currentPanel.BackgroundImage != null) {
				// The background image is stretched to the new panel size on every resize.
				currentPanel.BackgroundImage=new Bitmap(currentPanel.BackgroundImage,currentPanel.Size);
			}
		}
#endregion		

#region PGEvents
		// Propertygrid-event... handle changed property values for behaviour-tasks
		private void grdProps_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
			SetDirty(true);
			e.ChangedItem.GetType().GetProperties();
			// The undo snapshot is taken before the value is applied to the window or the selected
			// controls.
			AddToStack();
			if (grdProps.SelectedObject.Equals(windowProperties)) {
				// When the window itself is shown in the grid, the change is applied by its label
				// through SetWindowProperty.
				SetWindowProperty(e.ChangedItem.Label.ToString(),e.ChangedItem.Value);
			} else {
				// In PhoneControl mode a changed Id is not passed on to the controls and no
				// screenshot is taken; in the other mode the list entry with the old Id (the
				// value kept for the selected item, as e.OldValue holds the new one under Mono)
				// is renamed.
				if (e.ChangedItem.Label.ToString() == "Id") {
					if (isOtherSkin) {
					    object oldId = e.ChangedItem == selectedGridItem ? selectedGridValue : e.OldValue;
					    for(int i=0 ; i < lstControls.Items.Count ; i ++) {
						if(lstControls.Items[i].ToString() == oldId.ToString()) {
							lstControls.Items[i] = e.ChangedItem.Value;
						}
					  }
					} else {	
						return;
					}
				}
				// The grid has already written the new value into its object (under Mono e.OldValue
				// holds it too), so the value kept when the item was selected is put back for the
				// undo snapshot that SetProperty takes.
				object value = e.ChangedItem.Value;
				if (e.ChangedItem == selectedGridItem) {
					try {
						grdProps.SelectedObject.GetType().GetProperty(e.ChangedItem.Label).SetValue(grdProps.SelectedObject, selectedGridValue, null);
					} catch (Exception) {
					}
					selectedGridValue = value;
				}
				SetPropertyOnSelected(e.ChangedItem.Label.ToString(), value);
			}
			Screenshot(false); 
		}

		// Also handles SelectedObjectsChanged: under Mono the grid highlights a row of a newly
		// shown object without raising SelectedGridItemChanged.
		private void grdProps_SelectedGridItemChanged(object sender, EventArgs e) {
			// When no row is highlighted the kept value is cleared as well.
			selectedGridItem = grdProps.SelectedGridItem;
			selectedGridValue = selectedGridItem == null ? null : selectedGridItem.Value;
		}

		private void grdProps_Enter(object sender, System.EventArgs e) {
			isNavigInProperties=true;
		}

		private void grdProps_Leave(object sender, System.EventArgs e) {
		}

#endregion	
		/// <summary>
		/// A fresh window properties object replaces the old one, so window settings from the
		/// previous mode are not carried over; only the size is taken from the design surface.
		/// </summary>
		private void SwitchMode() {
			if (isOtherSkin) { 
				windowProperties = new WindowPropsBase();
			} else {
				windowProperties = new WindowProps();
			}
			// the new window starts with the size of the design surface
			windowProperties.Size = currentPanel.Size;
			pnlMode.Text=currentMode;
			InitToolbars();
			
			currentPanel.Refresh();
			grdProps.SelectedObject = windowProperties;
			grdProps.Refresh();
		}

		private void InitToolbars() {
		// A lookup of a tool key that fails throws, and the catch then leaves the remaining tools
		// unchanged.
		try {
		  ultbMain.Toolbars["Tools"].Tools["Align to Grid"].SharedProps.Enabled=applicationProperties.UseGrid;
		  ultbMain.Toolbars["Tools"].Tools["Snap on Grid"].SharedProps.Enabled=applicationProperties.UseGrid;
			EnableView(false); 
		  ultbMain.Toolbars["Standard"].Tools["New"].SharedProps.Enabled=isOtherSkin; 
		  // BuildZip and Screenshot are disabled first and enabled again only in the other-skin
		  // mode.
		  ultbMain.Toolbars["Standard"].Tools["BuildZip"].SharedProps.Enabled=false; 
		  ultbMain.Toolbars["Standard"].Tools["Screenshot"].SharedProps.Enabled=false; 

		  if (isOtherSkin) {
			ultbMain.Toolbars["View"].Visible=false; 
			ultbMain.Toolbars["Standard"].Tools["Cut"].SharedProps.Enabled=true; 
			ultbMain.Toolbars["Standard"].Tools["Copy"].SharedProps.Enabled=true; 
			ultbMain.Toolbars["Standard"].Tools["Paste"].SharedProps.Enabled=true; 
			ultbMain.Toolbars["Standard"].Tools["Export"].SharedProps.Enabled=true; 
		    ultbMain.Toolbars["Standard"].Tools["BuildZip"].SharedProps.Enabled=true; 
		    ultbMain.Toolbars["Standard"].Tools["Screenshot"].SharedProps.Enabled=true; 
		  } else {
			ultbMain.Toolbars["View"].Visible=true; 
			ultbMain.Toolbars["Standard"].Tools["Cut"].SharedProps.Enabled=false; 
			ultbMain.Toolbars["Standard"].Tools["Copy"].SharedProps.Enabled=false; 
			ultbMain.Toolbars["Standard"].Tools["Paste"].SharedProps.Enabled=false; 
			ultbMain.Toolbars["Standard"].Tools["Export"].SharedProps.Enabled=false; 
		    ultbMain.Toolbars["Standard"].Tools["BuildZip"].SharedProps.Enabled=false; 
		    ultbMain.Toolbars["Standard"].Tools["Screenshot"].SharedProps.Enabled=false; 
		  }

		  } catch (Exception) {
			  /* may happen if standard-toolbox is not localized */
		  }
		}

		private void ShowTabIndex(bool pi_fState) {
			// Layout is suspended so that changing every control's tab index display is laid out
			// once.
			currentPanel.SuspendLayout();
			foreach(zCtlContainer oControl in currentPanel.Controls) {
				oControl.ShowTabIndex=pi_fState;
			} 
			currentPanel.ResumeLayout();
		}

		// loads embeddeed images for default controls image and slider
		private System.Drawing.Image GetEmbeddedImage(string resourceName) {
			// Resources are read from the entry assembly with the prefix "VelmeLixDesigner.", so
			// the name must match exactly, for example "VelmeLixDesigner.Slider.png".
			Stream bitmap = Assembly.GetEntryAssembly().GetManifestResourceStream("VelmeLixDesigner." + resourceName);
			// A missing resource returns null instead of throwing, so callers get no image.
			if (bitmap == null) {
				return null;
			}
			return Image.FromStream(bitmap);

		}

		private void stbMain_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
			// While a load or save runs, image 12 of the toolbar image list is drawn at the
			// top-left of the status bar panel.
			if (isSaveInProcess || isLoadInProcess) {
			   sbdevent.Graphics.DrawImage(imlToolbar.Images[12], new Rectangle(sbdevent.Bounds.Location,imlToolbar.Images[12].Size));
			}        	
		}		
		public string GetResString(string pi_sResString) {
			try {
                // Literal backslash-n pairs in the text file become Windows line breaks; a missing
                // id or any failure gives the not-found marker instead of null.
                string sResStr = GetTextFromXml(pi_sResString);
				if (sResStr != null) {
					sResStr = sResStr.Replace(@"\n", "\r\n");
				} else {
					sResStr = "{-- ResString not found --}";
				}
				return sResStr;
			} catch (Exception) {
                return "{-- ResString not found --}";
			}
		}

		private void InitTextSettings() {
		   // The text file is named after the culture, for example de-DE.xml in
		   // Localization\VisualDesigner under the startup folder; without it en-EN.xml is tried,
		   // and without that an error is shown and exit requested.
		   String sFile=currentCulture+".xml";
		   if (!System.IO.File.Exists(textPath+sFile)) {
				currentCulture="en-EN";
				sFile=currentCulture+".xml";
				// if there is no file available the system has to be shut down
				if (!System.IO.File.Exists(textPath+sFile)) {
					String s="Fatal error:\r\n\r\n"+
						"There is no valid text file available.\n"+
						"Please check your installation!";
					MessageBox.Show(s,appName,MessageBoxButtons.OK,MessageBoxIcon.Error);
					Application.Exit();
				}
		   } 
		   try {
			  textXml.Load(textPath+sFile);
		   } catch (Exception e) {
				// Exceptions from System.Xml are reported as badly formed content, all others as a
				// load failure; in both cases exit is requested.
				if (e.Source.ToLower()=="system.xml") {
					MessageBox.Show(this,sFile+string.Format("The content of the XML file is misspelled.\nFailure:\n\n{0}",e.Message)
						,appName
						,MessageBoxButtons.OK
						,MessageBoxIcon.Error);
				} else {
					MessageBox.Show(this,string.Format("Cannot load text file!\nFailure:\n\n{0}",e.Message)
						,appName
						,MessageBoxButtons.OK
						,MessageBoxIcon.Error);
				}
				Application.Exit();
		   }
		}

		private string GetTextFromXml(String text) {
		   String s=null;
		   // Looks up the first Text element anywhere in the document whose id attribute equals
		   // the given text; its inner text is returned, or null when none matches.
		   XmlNode node=textXml.SelectSingleNode(string.Format("//Text[@id='{1}']", currentCulture,text)); 
		   if (node !=null) {
			   s = node.InnerText;
		   }
		   return s;
		}
	}
}
