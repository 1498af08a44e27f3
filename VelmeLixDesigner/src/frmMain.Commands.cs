using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Chilkat;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using zControls;

namespace VelmeLixDesigner
{
	public partial class frmMain : Form
	{
		#region " Construction, destruction, initialization "

		// --------------------------------------------------------------
		// Contructor
		// --------------------------------------------------------------
		#region MainForm - Constructor

		public void SetWindowProperty(string name, System.Object value)
		{
			string propName = null;

			// TranslatePropName is invoked by reflection on the runtime type of windowProperties.
			// A null result keeps the grid name unchanged, and an empty result means the panel
			// gets no property at all.
			propName = (string)windowProperties.GetType().InvokeMember("TranslatePropName", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, null, windowProperties, new object[]{name});
			if (propName == null)
				propName = name;

			if (propName != "")
			{
				try
				{
                    // A leading "*" marks an image property: the value must be a zBitmap, and the
                    // panel receives its Image under the name without the star.
                    if (propName.StartsWith("*"))
                        currentPanel.GetType().GetProperty(propName.Substring(1)).SetValue(currentPanel, ((zBitmap)value).Image, null);
                    else
                        currentPanel.GetType().GetProperty(propName).SetValue(currentPanel, value, null);
				}
				catch (Exception ex)
				{
				}
			}
			// The panel is repainted even when the property was skipped or setting it threw.
			currentPanel.Invalidate();
		}

		private ArrayList GetSelectedControls()
		{
			ArrayList result = new ArrayList();

			// Only top-level controls and their direct SubControls are visited. Every entry must
			// be a zCtlContainer, or the cast throws.
			foreach (Control ctl in currentPanel.Controls)
			{
				if (((zCtlContainer)ctl).Selected)
					result.Add(ctl);

				// Check for subcontrols selected
				if (((zCtlContainer)ctl).HasSubControls)
				{
					foreach (Control subControl in ((zCtlContainer)ctl).SubControls)
					{
						if (((zCtlContainer)subControl).Selected)
							result.Add(subControl);
					}
				}
			}
			return result;
		}
		private ArrayList GetAllControls()
		{
			ArrayList result = new ArrayList();

			foreach (Control ctl in currentPanel.Controls)
			{
				result.Add(ctl);

				// Check for subcontrols selected
				if (((zCtlContainer)ctl).HasSubControls)
				{
					foreach (Control subControl in ((zCtlContainer)ctl).SubControls)
						result.Add(subControl);
				}
			}
			return result;
		}
		private void SetPropertyOnSelected(string name, object value)
		{
			ArrayList theList = GetSelectedControls();

			foreach (zCtlContainer ctl in theList)
			{
				ctl.SetProperty(name, value);
				if (name.Equals("TabIndex"))
				{
					ctl.Invalidate();
				}
			}
		}
		private void UnselectControls()
		{
			ArrayList theList = GetSelectedControls();

			foreach (zCtlContainer ctl in theList)
				ctl.Selected = false;

			// Make sure grid is visible
			grdProps.Enabled = true;
		}
		private void Undo()
		{
			isUndoInProcess = true;

			ArrayList theList = GetSelectedControls();
			foreach (zCtlContainer ctl in theList)
				ctl.Undo();

			// selectionBuffer holds one "|"-joined id string per AddToStack call, with the current
			// selection on top. With one entry or none there is no earlier selection to restore.
			if (selectionBuffer.Count > 1)
			{
				selectionBuffer.Pop(); // pop current

				// Unselect all
				UnselectControls();

				string popItem = ((string)selectionBuffer.Pop());
				// Ids that no longer match any control are ignored when the selection is restored.
				string[] ids = popItem.Split(Convert.ToChar("|"));
				foreach (string id in ids)
				{
					zCtlContainer control = FindControl(id);
					if (control != null)
						control.Selected = true;
				}
			}
			isUndoInProcess = false;
		}
		/// <summary>
		/// Example: with the startup path "C:\App", "C:\App\img\a.png" becomes "img\a.png"; the +1
		/// drops the separator. Other paths, or any path while BuildRelativePath is off, come back
		/// unchanged.
		/// </summary>
		private string CreateRelativeFilename(string filename)
		{
			string result = filename;

			if (applicationProperties.BuildRelativePath)
				if (filename != null)
					if (filename.StartsWith(Application.StartupPath))
						result = filename.Substring(Application.StartupPath.Length + 1);

			return result;
		}
		/// <summary>
		/// This is a linear search over all controls, and the first control whose Id equals the
		/// argument wins.
		/// </summary>
		private zCtlContainer FindControl(string id)
		{
			string val = null;

			ArrayList al = GetAllControls();
			foreach (zCtlContainer control in al)
			{
				val = (string)control.GetProperty("Id");
				if (val != null)
					if (val.Equals(id))
						return control;
			}
			return null;
		}
		/// <summary>
		/// Entries are matched by their displayed text, which SetupNewControl sets to the control's
		/// id. Returns -1 when no entry matches.
		/// </summary>
		private int FindControlLst(string id)
		{
			string val = null;

			for (int ctr = 0; ctr < lstControls.Items.Count; ctr++)
			{
				val = lstControls.Items[ctr].ToString();
				if (val != null)
					if (val.Equals(id))
						return ctr;
			}
			return -1;
		}
		private void AddToStack()
		{
			ArrayList theList = GetSelectedControls();
			// Example: selected ids "a" and "b" give "a|b|". The string starts as null, so
			// concatenation treats it as empty.
			string selectedIds = null;
			foreach (zCtlContainer ctl in theList)
				selectedIds = selectedIds + (string)ctl.GetProperty("Id") + "|";

			selectionBuffer.Push(selectedIds);
		}
		/// <summary>
		/// Keeps the checklist entry and the control in step, and a hidden control is also
		/// deselected. Returns the control's visibility, or false when no control has this id.
		/// </summary>
		private bool ShowHideObject(string id, bool state)
		{
			int lstIndex = FindControlLst(id);
			if (lstIndex > -1)
				lstControls.SetItemCheckState(lstIndex, state? CheckState.Checked: CheckState.Unchecked);

			zCtlContainer control = FindControl(id);
			if (control != null)
			{
				control.Visible = state;
				if (state)
					control.BringToFront();

				if (control.Selected && ! state)
					control.Selected = false;

				return control.Visible;
			}
			return false;
		}
		private void EnableView(bool state)
		{
			ultbMain.Toolbars["View"].Tools["Dial"].SharedProps.Enabled = state;
			ultbMain.Toolbars["View"].Tools["ReadSMS"].SharedProps.Enabled = state;
			ultbMain.Toolbars["View"].Tools["ComposeSMS"].SharedProps.Enabled = state;
			ultbMain.Toolbars["View"].Tools["Info"].SharedProps.Enabled = state;
			ultbMain.Toolbars["View"].Tools["CallInfo"].SharedProps.Enabled = state;
			Screenshot(false);
		}

		private void ShowConfig()
		{
			ApplicationProps appProps = new ApplicationProps();

			// The dialog edits a copy, so Cancel leaves applicationProperties untouched. Only on
			// OK is the copy taken back, applied to the grid, and saved.
			applicationProperties.Copy(ref appProps);
			frmOptions f = new frmOptions(appProps);
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				appProps.Copy(ref applicationProperties);
				SetupGrid();
				this.currentPanel.Invalidate();
				SaveConfig();
			}
		}
		private void SetupGrid()
		{
			// Configured for grid snap
			ArrayList controls = GetAllControls();

			foreach (zCtlContainer control in controls)
			{
				// Grid settings are pushed to every existing control. New controls get the same
				// values in SetupNewControl.
				control.UseGrid = applicationProperties.UseGrid;
				control.GridX = applicationProperties.Grid.X;
				control.GridY = applicationProperties.Grid.Y;
			}

			ultbMain.Toolbars["Tools"].Tools["Align to Grid"].SharedProps.Enabled = applicationProperties.UseGrid;
			ultbMain.Toolbars["Tools"].Tools["Snap on Grid"].SharedProps.Enabled = applicationProperties.UseGrid;
		}
		private void SaveConfig()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ApplicationProps));

			StreamWriter sr = null;

			try
			{
				sr = new StreamWriter(Application.StartupPath + "\\" + configurationFile);
				serializer.Serialize(sr, applicationProperties);
				sr.Close();
			}
			catch (Exception ex)
			{
			}
			// Preview visibility follows the setting even if writing the file failed.
			pnlPreview.Visible = applicationProperties.ShowPreview;
		}
		private void LoadConfig()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ApplicationProps));

			StreamReader sr = null;

			try
			{
				sr = new StreamReader(Application.StartupPath + "\\" + configurationFile);
				// If the file is missing or unreadable, applicationProperties keeps the value it
				// already had.
				this.applicationProperties = (ApplicationProps)serializer.Deserialize(sr);
				sr.Close();
				pnlPreview.Visible = applicationProperties.ShowPreview;
			}
			catch (Exception ex)
			{
				if (sr != null)
					sr.Close();
			}
		}
		private void LoadExportProviders()
		{
			XmlDocument doc = new XmlDocument();
			zTools tools = new zTools();
			XmlNodeList providers;
			ExportProvider p = null;
			string type = null ;
			string name = null;
			string application = null;

			try
			{
				doc.Load(Application.StartupPath + "\\" + exportProviderFile);
				providers = doc.DocumentElement.SelectNodes("//ExportProvider");

				foreach (XmlNode provider in providers)
				{
					tools.ApplySetting(provider.Attributes.GetNamedItem(XML_TYPE), ref type );
					tools.ApplySetting(provider.Attributes.GetNamedItem("name"), ref name);
					tools.ApplySetting(provider, ref application);

					// A provider is added only when both a name and an application text were
					// obtained.
					if ((name != null) && (application != null))
					{
						p = new ExportProvider();
						p.ProgId = application;
						p.Name = name;
						p.Type = type;
						exportProviders.Add(p);
					}
				}
			}
			catch (Exception ex)
			{
			}
		}
		#endregion

		#endregion

		#region " Application commands "

		// --------------------------------------------------------------
		// Application commands
		// --------------------------------------------------------------
		#region MainForm - Commands
		private void DoExit()
		{
			if (CheckForSave())
			{
				SaveConfig();
				// answered: Application.Exit raises Closing, which must not ask again
				isDirty = false;
				Application.Exit();
			}
		}

		private void ScaleWindow()
		{
			if (MessageBox.Show(this, GetResString("msgScaling"), appName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				this.Cursor = Cursors.WaitCursor;

				try
				{
					// Example: OrgSize 240x320 scaled to 480x640 gives factors 2.0 and 2.0. Fonts
					// below follow the vertical factor only.
					float scaleWidth = (float)applicationProperties.ScaleSize.Width / applicationProperties.OrgSize.Width;
					float scaleHeight = (float)applicationProperties.ScaleSize.Height / applicationProperties.OrgSize.Height;

					// This scales the main window
					currentPanel.Scale(scaleWidth, scaleHeight);
					picPreview.Scale(scaleWidth, scaleHeight);

					//    'Scale the other windows
					picPreview.Top = (int)(picPreview.Top * scaleHeight);
					picPreview.Left = (int)(picPreview.Left * scaleWidth);

					//    'This fixes the background image scaling:  'WindowProps' cannot be scaled due to invalid property values.
					this.windowProperties.Size = this.currentPanel.Size;

					//    'Need to go to each control to make sure it forces and internal redraw
					//    'Find out the style of control, and scale all the property values

					ArrayList controls = GetAllControls();
					Font f;
					foreach (zCtlContainer control in controls)
					{
                        control.ContainedControl.GetType().InvokeMember("Invalidate", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, control.ContainedControl, null);

                        // the hosted control was scaled again as the container's child, so it takes the container's size
                        control.ContainedControl.GetType().GetProperty("Size").SetValue(control.ContainedControl, control.Size, null);
                        f = (Font)control.ContainedControl.GetType().GetProperty("Font").GetValue(control.ContainedControl, null);
                        // Example: an 8 pt font with a height factor of 2 becomes 16 pt.
                        control.SetProperty("Font", new Font(f.FontFamily, f.Size * scaleHeight));
                        control.SetProperty("Location", control.Location, false);
                        control.SetProperty("Size", control.Size, false);
					}
					grdProps.Refresh();
					// This tool is disabled only after a pass that did not throw, which keeps a
					// second run from compounding the factors.
					ultbMain.Toolbars["Tools"].Tools["Scale window"].SharedProps.Enabled = false;
				}
				catch (Exception ex)
				{
				}
				// generate a screenshot
				this.Screenshot(false);
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// With ShowPreview off this does nothing at all. BuildZip calls the two-argument overload,
		/// so its screenshot is taken regardless.
		/// </summary>
		private void Screenshot(bool save)
		{
			// Default do dialog
			if (applicationProperties.ShowPreview)
				Screenshot(save, true);
		}
		private void Screenshot(bool save, bool showDialog)
		{
			string imageFilename = null;

			// isInScreenShot stops re-entry, and nothing is drawn while a load is in progress.
			if (isLoadInProcess || isInScreenShot)
				return;

			isInScreenShot = true;

			Image screen = DrawScreen(0, false);
			// Build thumbnail
			picPreview.Image = new Bitmap(screen, picPreview.Size);

			// The thumbnail is rebuilt on every call, but a .jpg is written only when a document
			// file is set and save is true.
			if (currentFile != null)
			{
				if (save)
				{
					imageFilename = Path.ChangeExtension(currentFile, ".jpg");

					Image screenshot = new Bitmap(screen, applicationProperties.ScreenshotSize);
					screenshot.Save(imageFilename, ImageFormat.Jpeg);

					if (showDialog)
						MessageBox.Show(this, string.Format(GetResString("msgScreenshot"), imageFilename), appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			isInScreenShot = false;
		}

		// Generate the ZIP file
		private void BuildZip()
		{
			ArrayList allControls = GetAllControls();
			ArrayList filenameList = new ArrayList();
			string targetFile = currentFile;

			// First - check for dirty
			if (currentFile == null || allControls.Count == 0)
				return;

			if (! CheckForSave())
                return;
			
			UnselectControls();
			Application.DoEvents();
			Thread.Sleep(500); // check all PBs finished drawing

			this.Cursor = Cursors.WaitCursor;

			// Add PCD file
			this.AddToList(filenameList, currentFile);

			// Generate and add screenshot
			this.Screenshot(true, false);
			// ChangeExtension treats "jpg" and ".jpg" alike, so this names the same file
			// Screenshot just wrote.
			this.AddToList(filenameList, Path.ChangeExtension(currentFile, "jpg"));

			// Add background image
			if (windowProperties.BackgroundImage != null)
				this.AddToList(filenameList, windowProperties.BackgroundImage.FileName);

			// If skin
			if (! isOtherSkin)
			{
				if (((WindowProps)windowProperties).BatteryLow != null)
					this.AddToList(filenameList, ((WindowProps)windowProperties).BatteryLow.FileName);
				if (((WindowProps)windowProperties).BatteryVeryLow != null)
					this.AddToList(filenameList, ((WindowProps)windowProperties).BatteryVeryLow.FileName);
				if (((WindowProps)windowProperties).SMSTextBackImage != null)
					this.AddToList(filenameList, ((WindowProps)windowProperties).SMSTextBackImage.FileName);
			}

			foreach (zCtlContainer control in allControls)
			{
				if (control.GetProperty("Image") != null)
					AddToList(filenameList, ((zBitmap)control.GetProperty("Image")).FileName);

				// zPanel never contributes a click sound, and empty sound names are skipped.
				if (control.ContainedControl.GetType().ToString() != "zControls.zPanel")
					if (control.GetProperty("OnClickSound") != null)
						if (((string)control.GetProperty("OnClickSound")) != "")
							AddToList(filenameList, (string)control.GetProperty("OnClickSound"));

				// Controls are matched by full type name, so any other type contributes only its
				// Image and sound.
				switch (control.ContainedControl.GetType().ToString())
				{
					case "zControls.zButton":
						if ((bool)control.GetProperty("CustomDrawn"))
						{
							if (control.GetProperty("NormalImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("NormalImage")).FileName);
							if (control.GetProperty("FocusedImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("FocusedImage")).FileName);
							if (control.GetProperty("ClickedImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("ClickedImage")).FileName);
						}
						break;
					case "zControls.zPanel":
						if ((bool)control.GetProperty("CustomDrawn"))
						{
							if (control.GetProperty("BackgroundImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("BackgroundImage")).FileName);
						}
						break;
					case "zControls.zListbox":
						if ((bool)control.GetProperty("CustomDrawn"))
						{
							if (control.GetProperty("BackgroundImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("BackgroundImage")).FileName);
							if (control.GetProperty("SelectbarImage") != null)
								AddToList(filenameList, ((zBitmap)control.GetProperty("SelectbarImage")).FileName);
						}
						break;
				}
			}
			// The zip always goes to the startup directory and is named after the document; for
			// example, "phone.pcd" becomes "phone.zip".
			targetFile = Application.StartupPath + "\\" + Path.GetFileNameWithoutExtension(currentFile) + ".zip";
			// Relative names in the list, and "Zip.log.xml", are resolved against the startup
			// directory.
			Environment.CurrentDirectory = Application.StartupPath;

			Chilkat.Zip z = new Chilkat.Zip();
			z.AppendFromDir = Application.StartupPath;
			z.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");

			z.OnFileAdded += new Chilkat.Zip.FileAddedEventHandler(this.ZIP_OnFileAdded);
			z.OnToBeAdded += new Chilkat.Zip.ToBeAddedEventHandler(this.ZIP_OnToBeAdded);
			z.NewZip(targetFile);

			string displayFilename = null;

			foreach (string filename in filenameList)
			{
				// Only the status text is shortened; the full name is still passed to
				// AppendFilesEx.
				displayFilename = CreateRelativeFilename(filename);
				this.stbMain.Panels[1].Text = GetResString("strPacking") + displayFilename;
				z.AppendFilesEx(filename, false, true, false, false, false);
			}

			try
			{
				// Chilkat reports a failure by returning false, not by throwing
				if (z.WriteZipAndClose())
					MessageBox.Show(this, GetResString("msgZipCreated"), appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
				{
					z.SaveLastError("Zip.log.xml");
					MessageBox.Show(this, GetResString("msgZipError") + File.ReadAllText("Zip.log.xml"), appName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, GetResString("msgZipError") + ex.ToString(), appName);
				z.SaveLastError("Zip.log.xml");
			}

			this.Cursor = Cursors.Default;
			this.stbMain.Panels[1].Text = currentFile;
		}
		/// <summary>
		/// Duplicates are detected by exact string comparison, so the same file written in another
		/// case or path form is added twice.
		/// </summary>
		private void AddToList(ArrayList list, string item)
		{
			if (! list.Contains(item))
				list.Add(item);
		}

		#endregion

		#endregion

		#region " Misc support "

		// --------------------------------------------------------------
		// Misc support
		// --------------------------------------------------------------
		#region MainForm - Misc support

		private zCtlContainer MakeNewControl(string control, string id)
		{
			return MakeNewControl(control, id, null, false, true);
		}
		private zCtlContainer MakeNewControl(string control, string id, string controlType, bool selectControl, bool shown)
		{
			this.Cursor = Cursors.WaitCursor;

			zCtlContainer container = new zCtlContainer();
			container.CreateControl(control, control, controlType);
			container.Visible = shown;

			SetupNewControl(ref container, control, id);

			if (selectControl)
			{
				UnselectControls();
				container.Selected = true;
				grdProps.SelectedObject = container.PropertyObject;
			}
			this.Cursor = Cursors.Default;
			return container;
		}
		private void SetupNewControl(ref zCtlContainer container, string control, string id)
		{
			container.GotFocus += new EventHandler(this.UserControl_GotFocus);
			container.UpdateProperties += new EventHandler(this.UserControl_UpdateProperties);

			// Configured for grid snap
			container.UseGrid = applicationProperties.UseGrid;
			container.GridX = applicationProperties.Grid.X;
			container.GridY = applicationProperties.Grid.Y;
			container.Selected = false;
			container.LockedImage = GetEmbeddedImage("Locked.png");
			// The container is added before an id is chosen, so the count already includes it;
			// with three controls present the first candidate is the control name plus "4", and
			// the loop moves past any id still in use.
			currentPanel.Controls.Add(container);
			// the first free number from the control count on, so a deleted control's id is not taken twice
			if (id == null)
				for (int n = currentPanel.Controls.Count; id == null || FindControl(id) != null; n++)
					id = control + n;
			container.SetProperty("Id", id);
			container.BringToFront();

			// Make sure control saves baseline
			container.ResetUndoBuffer();

			//             Make sure we do a refresh
			grdProps.Refresh();

			// Add control to the list
			lstControls.Items.Add(id, container.Visible);
			SetDirty(true);
		}

		private void SetDirty(bool state)
		{
			isDirty = state;
			// Save and Save as are enabled exactly while there are unsaved changes.
			ultbMain.Toolbars["Standard"].Tools["Save"].SharedProps.Enabled = state;
			ultbMain.Toolbars["Standard"].Tools["Save as"].SharedProps.Enabled = state;
		}
		/// <summary>
		/// Directions are 1 up, 2 left, 3 right and 4 down, and other values are ignored. A step is
		/// one grid cell while the grid is on and Ctrl is not held, otherwise one pixel; for
		/// example, an 8 grid moves right by 8.
		/// </summary>
		private void MoveControls(int pi_iDir, bool pi_fCtrlPressed)
		{
			switch (pi_iDir)
			{
				case 1: // UP
					this.NudgeControls(0, applicationProperties.UseGrid && !(pi_fCtrlPressed) ? -applicationProperties.Grid.Y : -1);
					break;

				case 2: // LEFT
					this.NudgeControls(applicationProperties.UseGrid && !(pi_fCtrlPressed) ? -applicationProperties.Grid.X : -1, 0);
					break;

				case 3: // RIGHT
					this.NudgeControls(applicationProperties.UseGrid && !( pi_fCtrlPressed ) ? applicationProperties.Grid.X : 1, 0);
					break;

				case 4: // DOWN
					this.NudgeControls(0, applicationProperties.UseGrid && !( pi_fCtrlPressed ) ? applicationProperties.Grid.Y : 1);
					break;
			}
		}
		private void NudgeControls(int pi_iX, int pi_iY)
		{
			ArrayList theList = GetSelectedControls();
			foreach(zCtlContainer control in theList)
			{
				if( pi_iX != 0 )
				{
					control.SetProperty(XML_LEFT, (int)control.GetProperty(XML_LEFT) + pi_iX);
				}
				if( pi_iY != 0 )
				{
					control.SetProperty(XML_TOP, (int)control.GetProperty(XML_TOP) + pi_iY);
				}
			}

			grdProps.Refresh();
		}
		#endregion

		#endregion

		#region " Alignment Tools "

		// --------------------------------------------------------------
		// Alignment Tools
		// --------------------------------------------------------------
		#region MainForm - Alignment Tools

		private void SnapOnGrid()
		{
			ArrayList theList = GetSelectedControls();
			int propLeft = 0;
			int propTop = 0;

			foreach (zCtlContainer c in theList)
			{
				propLeft = (int)c.GetProperty(XML_LEFT);
				propTop = (int)c.GetProperty(XML_TOP);

				// Rounds toward zero to a multiple of the grid: left 13 on an 8 grid becomes 8,
				// and left -3 becomes 0 because C# keeps the sign in %. A grid value of 0 throws
				// DivideByZeroException.
				c.SetProperty(XML_LEFT, propLeft - (propLeft % applicationProperties.Grid.X));
				c.SetProperty(XML_TOP, propTop - (propTop % applicationProperties.Grid.Y));
			}

			grdProps.Refresh();
		}
		private void AlignToGrid()
		{
			ArrayList theList = GetSelectedControls();
			int propWid = 0;
			int propHgt = 0;

			// First snap the positions to the grid if they are not already
			// Next align their sizes
			this.SnapOnGrid();
            
			foreach (zCtlContainer c in theList)
			{
				propWid = (int)c.GetProperty(XML_WIDTH);
				propHgt = (int)c.GetProperty(XML_HEIGHT);

				// Rounds sizes up to the next grid multiple: width 13 on an 8 grid becomes 16, and
				// exact multiples stay as they are. Positions were already snapped, so both edges
				// end on the grid.
				if ((propWid % applicationProperties.Grid.X) > 0)
					c.SetProperty(XML_WIDTH, propWid + applicationProperties.Grid.X - (propWid % applicationProperties.Grid.X));

				if ((propHgt % applicationProperties.Grid.Y) > 0)
					c.SetProperty(XML_HEIGHT, propHgt + applicationProperties.Grid.Y - (propHgt % applicationProperties.Grid.Y));
			}

			grdProps.Refresh();
		}
		private void AlignControlsX(ContentAlignment pi_iAlignment)
		{
			int controlL = 0;
			int controlW = 0;
			// -1 marks that no value has been taken yet. With nothing selected both loops do
			// nothing, and alignment values not listed move no control.
			int maxL = -1;
			int maxW = -1;
			ArrayList theList = GetSelectedControls();

			foreach (zCtlContainer c in theList)
			{
				controlL = (int)c.GetProperty(XML_LEFT);
				controlW = (int)c.GetProperty(XML_WIDTH);

				switch(pi_iAlignment)
				{
					case ContentAlignment.MiddleLeft:
						if (controlL < maxL || maxL == -1)
							maxL = controlL;
						break;

					// Center and right both use the band from the leftmost left edge to that edge
					// plus the widest width, even if that control lies further right.
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						if (controlL < maxL || maxL == -1)
							maxL = controlL;

						if (controlW > maxW || maxW == -1)
							maxW = controlW;
						break;
				}
			}

			foreach (zCtlContainer c in theList)
			{
				switch(pi_iAlignment)
				{
					case ContentAlignment.MiddleLeft:
						c.SetProperty(XML_LEFT, maxL);
						break;

					case ContentAlignment.MiddleCenter:
						// Example: left edge 10, widest width 100, control width 40 gives 10 + 30
						// = 40 for center, and 10 + 100 - 40 = 70 for right.
						c.SetProperty(XML_LEFT, maxL + ((maxW - (int)c.GetProperty(XML_WIDTH)) / 2));
						break;

					case ContentAlignment.MiddleRight:
						c.SetProperty(XML_LEFT, maxL + maxW - (int)c.GetProperty(XML_WIDTH));
						break;
				}
			}

			grdProps.Refresh();
		}

		private void AlignControlsY(ContentAlignment pi_iAlignment)
		{
			int maxT = -1;
			int maxH = -1;
			int controlT = 0;
			int controlH = 0;
			ArrayList theList = GetSelectedControls();

			foreach (zCtlContainer c in theList)
			{
				controlT = (int)c.GetProperty(XML_TOP);
				controlH = (int)c.GetProperty(XML_HEIGHT);

				switch(pi_iAlignment)
				{
					case ContentAlignment.TopCenter:
						if (controlT < maxT || maxT == -1)
							maxT = controlT;
						break;

					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						if (controlT < maxT || maxT == -1)
							maxT = controlT;

						if (controlH > maxH || maxH == -1)
							maxH = controlH;
						break;
				}
			}

			foreach (zCtlContainer c in theList)
			{
				switch(pi_iAlignment)
				{
					case ContentAlignment.TopCenter:
						c.SetProperty(XML_TOP, maxT);
						break;

					case ContentAlignment.MiddleCenter:
						// Same scheme vertically: top 20, tallest 60, control height 30 gives 35
						// for middle and 50 for bottom.
						c.SetProperty(XML_TOP, maxT + (maxH - (int)c.GetProperty(XML_HEIGHT)) / 2);
						break;

					case ContentAlignment.BottomCenter:
						c.SetProperty(XML_TOP, maxT + maxH - (int)c.GetProperty(XML_HEIGHT));
						break;
				}
			}

			grdProps.Refresh();
		}

		#endregion

		#endregion
	}
}
