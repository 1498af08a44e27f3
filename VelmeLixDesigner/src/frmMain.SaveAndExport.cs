/*
 * Writes the designer's current skin to an XML file and exports it as rendered state images, with
 * an optional COM or XSL export provider run afterwards. CreateXML writes the window-level
 * settings and then one element per control through CreateControlXML, and every element and
 * attribute goes through AddNode and AddAttribute; the layout differs by isOtherSkin. SaveFileAs
 * and SaveFile share currentFile, and the save dialog's FileOk handler sets the dialogCancel flag
 * that SaveFileAs reads. ExportAs needs a saved file first, because the images and provider output
 * are named and placed after it. The file also deletes, copies and pastes selected controls,
 * reorders controls by ZOrder and asks about unsaved changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Reflection;


namespace VelmeLixDesigner
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds a new document whose root comes from parsing rootNodeName. Window settings come
		/// first. The control sections follow, with one child element per container returned by
		/// GetAllControls.
		/// </summary>
		private System.Xml.XmlDocument CreateXML()
		{
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			XmlNode NewChild = null;
			XmlNode RootNode = null;
			XmlNode childNode = null;
			XmlNode PanelRoot = null;
			XmlNode ButtonRoot = null;
			XmlNode ControlNode = null;
			XmlNode TitleNode = null;
			// LoadXml parses rootNodeName as a complete document, and its document element becomes
			// the parent of MainWindow and of the control sections.
			document.LoadXml(rootNodeName);
			RootNode = document.DocumentElement;

			// main window properties

			NewChild = AddNode("MainWindow", null, RootNode, document);
			// The size attribute is written as "width,height", so a 320 by 240 window gives
			// size="320,240".
			AddAttribute("size", windowProperties.Size.Width.ToString() + "," + windowProperties.Size.Height.ToString(), NewChild, document);        

			if (windowProperties.BackgroundImage != null)
			{
				// Image paths pass through CreateRelativeFilename rather than being stored as the
				// bitmap's FileName unchanged.
				AddNode("BackgroundImage", CreateRelativeFilename(windowProperties.BackgroundImage.FileName), NewChild, document);
			}

            // This branch needs windowProperties to be a WindowProps instance, because every cast
            // to WindowProps below throws InvalidCastException otherwise.
            if (!isOtherSkin)
            {
                if (((WindowProps)windowProperties).BatteryLow != null)
                    AddNode("BatteryLowImage", CreateRelativeFilename(((WindowProps)windowProperties).BatteryLow.FileName), NewChild, document);
                if (((WindowProps)windowProperties).BatteryVeryLow != null)
                    AddNode("BatteryVeryLowImage", CreateRelativeFilename(((WindowProps)windowProperties).BatteryVeryLow.FileName), NewChild, document);

                if (((WindowProps)windowProperties).SMSTextBackImage != null)
                    AddNode("SMSBackgroundImage", CreateRelativeFilename(((WindowProps)windowProperties).SMSTextBackImage.FileName), NewChild, document);

                // The four Padding elements share one name and differ by their id attribute (Left,
                // Top, Right, Bottom), with the pixel value as element text.
                childNode = AddNode("Padding", ((WindowProps)windowProperties).PaddingLeft.ToString(), NewChild, document);
                AddAttribute("id", "Left", childNode, document);
                childNode = AddNode("Padding", ((WindowProps)windowProperties).PaddingTop.ToString(), NewChild, document);
                AddAttribute("id", "Top", childNode, document);
                childNode = AddNode("Padding", ((WindowProps)windowProperties).PaddingRight.ToString(), NewChild, document);
                AddAttribute("id", "Right", childNode, document);
                childNode = AddNode("Padding", ((WindowProps)windowProperties).PaddingBottom.ToString(), NewChild, document);
                AddAttribute("id", "Bottom", childNode, document);

                AddNode("ShowNumberInButton", ((WindowProps)windowProperties).ShowNumberInButton.ToString(), NewChild, document);
                AddNode("ResizePhonebook", ((WindowProps)windowProperties).ResizePhonebook.ToString(), NewChild, document);

                // the title
                TitleNode = AddNode("Title", null, NewChild, document);

                // The Title element holds two Position children, which differ by id Top and Left.
                childNode = AddNode("Position", ((WindowProps)windowProperties).TitleTop.ToString(), TitleNode, document);
                AddAttribute("id", "Top", childNode, document);
                childNode = AddNode("Position", ((WindowProps)windowProperties).TitleLeft.ToString(), TitleNode, document);
                AddAttribute("id", "Left", childNode, document);

                // This Font element hangs under MainWindow rather than Title and carries
                // id="MainWindow". Its Color child is written even when no font is set.
                childNode = AddNode("Font", null, NewChild, document);
                AddAttribute("id", "MainWindow", childNode, document);
                // a skin without a title font has none to write
                if (((WindowProps)windowProperties).Font != null)
                {
                    AddNode("Name", ((WindowProps)windowProperties).Font.Name.ToString(), childNode, document);
                    AddNode("Size", ((WindowProps)windowProperties).Font.Size.ToString(), childNode, document);
                    AddNode("Style", ((WindowProps)windowProperties).Font.Style.ToString(), childNode, document);
                }
                AddNode("Color", ((WindowProps)windowProperties).FontColor.Name, childNode, document);

                // Colors are stored through Color.Name, which is the known-color name (for example
                // "Red") or, for other colors, the ARGB value as hex text.
                AddNode("SMSTextColor", ((WindowProps)windowProperties).SMSTextColor.Name, NewChild, document);

                AddNode("SMSTextBackColor", ((WindowProps)windowProperties).SMSTextBackColor.Name, NewChild, document);
            }
            else if (windowProperties.AdditionalInfo != null)
            {
                // Other skins write only their AdditionalInfo strings here, one AdditionalInfo
                // element each. Null entries are skipped.
                foreach (string val in windowProperties.AdditionalInfo)
                {
                    if (val != null)
                        childNode = AddNode("AdditionalInfo", val, NewChild, document);
                }
            }

            // the root element of the panel area
            if (!isOtherSkin)
            {
                // Standard skins split controls into a Panels and a Buttons section. Other skins
                // put every control into a single Controls section instead.
                PanelRoot = AddNode("Panels", null, RootNode, document);
                ButtonRoot = AddNode("Buttons", null, RootNode, document);
            }
            else
            {
                ControlNode = AddNode("Controls", null, RootNode, document);
            }
            ArrayList controls = GetAllControls();
            // written back to front: loading brings each control to the front in file order
            controls.Reverse();

			// Each item of the list is cast to zCtlContainer, so the list must hold only
			// containers.
			foreach (zCtlContainer control in controls)
			{
                if (!isOtherSkin)
                {
                    // The switch works on the full type name of the wrapped control. List boxes
                    // are written as Panel elements under Panels, just like panels.
                    switch (control.ContainedControl.GetType().ToString())
                    {
                        case "zControls.zButton":
                            NewChild = AddNode("Button", null, ButtonRoot, document);
                            break;

                        case "zControls.zPanel":
                            NewChild = AddNode("Panel", null, PanelRoot, document);
                            break;

                        case "zControls.zListbox":
                            NewChild = AddNode("Panel", null, PanelRoot, document);
                            break;

                    }
                }
                else
                {
                    // Other skins record the type name after its first dot, so "zControls.zButton"
                    // is written as "zButton". XML_SHOW holds the container's own Visible state.
                    NewChild = AddNode("Control", null, ControlNode, document);
                    string sType = control.ContainedControl.GetType().ToString();
                    int pos = -1;
                    if((pos = sType.IndexOf(".")) > -1)
                        sType = sType.Substring(pos + 1);
                    AddAttribute(XML_TYPE, sType, NewChild, document);
                    AddAttribute(XML_SHOW, control.Visible.ToString(), NewChild, document);
                }

				// now call creator for control in particular
				CreateControlXML(control, document, NewChild);
			}

			return document;
		}

		/// <summary>
		/// Removes each selected container from the current panel and drops its entry from
		/// lstControls, found by Id through FindControlLst. A container with no list entry (pos -1)
		/// is only taken off the panel.
		/// </summary>
		private void DeleteSelectedControls()
		{
            ArrayList controls = GetSelectedControls();
			foreach(zCtlContainer c in controls)
			{
				currentPanel.Controls.Remove(c);
				int pos = FindControlLst((string)c.GetProperty("Id"));
				if(pos > -1)
					lstControls.Items.RemoveAt(pos);
			}
			// refocus the current panel otherwise we won't get any more keys
			currentPanel.Focus();
			Screenshot(false);
		}

		private void CopySelectedControls()
		{
            // An empty selection leaves the buffer cleared, so a later PasteControls does nothing.
            ArrayList controls = GetSelectedControls();
			// The buffer is cleared first, so each copy replaces the previous one instead of
			// adding to it.
			copyAndPasteBuffer.Clear();
			foreach(zCtlContainer c in controls)
			{
				copyAndPasteBuffer.Add(c.CopyControl());
			}
		}

		/// <summary>
		/// Each paste takes a further CopyControl of every buffered item, and only that new
		/// container goes to SetupNewControl. This keeps the buffer itself off the panel, so the
		/// same contents can be pasted again.
		/// </summary>
		private void PasteControls()
		{
			if((copyAndPasteBuffer.Count) > 0)
			{
				// The current selection is cleared first, so only the pasted controls end up
				// selected.
				UnselectControls();
				// Adding properties
				zCtlContainer newControl;
				string cntrlName;
				int pos;
				foreach(zCtlContainer c in copyAndPasteBuffer)
				{
					newControl = c.CopyControl();
					cntrlName = (string)c.GetProperty("Id");
					// The Id is cut at its first digit to form the base name for SetupNewControl,
					// so "Button12" becomes "Button". An Id with no digit is used whole.
					pos = cntrlName.IndexOfAny("1234567890".ToCharArray());
					if(pos > -1)
					{
						cntrlName = cntrlName.Substring(0, pos);
					}
					newControl.SetAllProps(newControl.PropertyObject);
					SetupNewControl(ref newControl, cntrlName, null);
					// Every pasted control starts at the panel's top-left corner. When several are
					// pasted, the property grid ends up showing the last one.
					newControl.SetProperty("Location", new Point(0, 0));
					newControl.Selected = true;
					grdProps.SelectedObject = newControl.PropertyObject;
				}
				Screenshot(false);
			}
		}

        /// <summary>
        /// Writes one container's settings under currentNode. Attributes and shared elements come
        /// first, followed by elements specific to buttons, list boxes and panels. Values are read
        /// by property name through GetProperty and cast, so each named property must exist with
        /// the cast type.
        /// </summary>
        private void CreateControlXML(zCtlContainer container, System.Xml.XmlDocument document, System.Xml.XmlNode currentNode)
        {
            XmlNode childNode = null;
            zBitmap bitmap;
            string controlClass = container.ContainedControl.GetType().ToString();


            // control properties
            childNode = AddAttribute(XML_ID, (string)container.GetProperty("Id"), currentNode, document);
            // Only other skins carry the XML_VTYPE attribute taken from the Type property.
            if (isOtherSkin)
                childNode = AddAttribute(XML_VTYPE, (string)container.GetProperty("Type"), currentNode, document);
            childNode = AddAttribute(XML_LOCKED, container.Locked.ToString(), currentNode, document);
            AddNode("FillColor", ((Color)container.GetProperty("FillColor")).Name, currentNode, document);
            AddNode("Transparency", container.GetProperty("Transparency").ToString(), currentNode, document);

            // different flavour for Buttons
            if (controlClass == "zControls.zButton")
            {
                AddNode("FocusTransparency", container.GetProperty("FocusTransparency").ToString(), currentNode, document);
                AddNode("FocusColor", ((Color)container.GetProperty("FocusColor")).Name, currentNode, document);
            }

            if (controlClass == "zControls.zListbox")
            {
                AddNode("BarColor", ((Color)container.GetProperty("SelectbarColor")).Name, currentNode, document);
                AddNode("ScrollButtons", container.GetProperty("ShowScrollButtons").ToString(), currentNode, document);
            }

            // Position and Size each appear twice. They differ by an id attribute that holds the
            // property name constant itself.
            childNode = AddNode("Position", container.GetProperty(XML_LEFT).ToString(), currentNode, document);
            AddAttribute(XML_ID, XML_LEFT, childNode, document);
            childNode = AddNode("Position", container.GetProperty(XML_TOP).ToString(), currentNode, document);
            AddAttribute(XML_ID, XML_TOP, childNode, document);
            childNode = AddNode("Size", container.GetProperty(XML_WIDTH).ToString(), currentNode, document);
            AddAttribute(XML_ID, XML_WIDTH, childNode, document);
            childNode = AddNode("Size", container.GetProperty(XML_HEIGHT).ToString(), currentNode, document);
            AddAttribute(XML_ID, XML_HEIGHT, childNode, document);

            // A control without an image still gets an Image element, holding NOIMAGE as its text.
            if ((bitmap = (zBitmap)container.GetProperty("Image")) != null)
            {
                AddNode("Image", CreateRelativeFilename(bitmap.FileName), currentNode, document);
            }
            else
            {
                AddNode("Image", NOIMAGE, currentNode, document);
            }

            // The caption is stored as returned by CreateCaption, not as the raw property value.
            AddNode("Caption", CreateCaption((string)container.GetProperty("Caption")), currentNode, document);
            AddNode("Visible", container.GetProperty("Visible").ToString(), currentNode, document);
            childNode = AddNode("Radius", container.GetProperty("Radius").ToString(), currentNode, document);
            AddAttribute("adjustX", container.GetProperty("AdjustX").ToString(), childNode, document);
            AddAttribute("adjustY", container.GetProperty("AdjustY").ToString(), childNode, document);
            AddNode("ZOrder", container.GetProperty("ZOrder").ToString(), currentNode, document);
            AddNode("TabIndex", container.GetProperty("TabIndex").ToString(), currentNode, document);
            // Null or empty Tooltip and Code values still produce an element, left without text by
            // AddNode.
            AddNode("Tooltip", (string)container.GetProperty("Tooltip"), currentNode, document);
            AddNode("Code", (string)container.GetProperty("Code"), currentNode, document);
            AddNode("Export", container.GetProperty("Export").ToString(), currentNode, document);
            // The Font element is always created. When the control has no font, it holds only the
            // Color child.
            childNode = AddNode("Font", null, currentNode, document);
            if (container.GetProperty("Font") != null)
            {
                AddNode("Name", ((Font)container.GetProperty("Font")).Name, childNode, document);
                AddNode("Size", ((Font)container.GetProperty("Font")).Size.ToString(), childNode, document);
                AddNode("Style", ((Font)container.GetProperty("Font")).Style.ToString(), childNode, document);
            }
            AddNode("Color", ((Color)container.GetProperty("FontColor")).Name, childNode, document);
            AddNode("ImageAlign", ((ContentAlignment)container.GetProperty("ImageAlign")).ToString(), currentNode, document);
            AddNode("CaptionAlign", ((ContentAlignment)container.GetProperty("CaptionAlign")).ToString(), currentNode, document);
            // childNode now points at CustomDrawn, and the image attributes below are added to
            // that element rather than to the control element.
            childNode = AddNode("CustomDrawn", container.GetProperty("CustomDrawn").ToString(), currentNode, document);

            // make the background definition
            if (controlClass == "zControls.zButton")
            {
                // Button state images become attributes of CustomDrawn, and each one is added only
                // when it is set.
                if ((bitmap = (zBitmap)container.GetProperty("NormalImage")) != null)
                    AddAttribute("normalImage", CreateRelativeFilename(bitmap.FileName), childNode, document);
                if ((bitmap = (zBitmap)container.GetProperty("FocusedImage")) != null)
                    AddAttribute("focusedImage", CreateRelativeFilename(bitmap.FileName), childNode, document);
                if ((bitmap = (zBitmap)container.GetProperty("ClickedImage")) != null)
                    AddAttribute("clickedImage", CreateRelativeFilename(bitmap.FileName), childNode, document);
                AddNode("OnClickSound", (string)container.GetProperty("OnClickSound"), currentNode, document);
                AddNode("OnClick", (string)container.GetProperty("OnClick"), currentNode, document);
            }
            else
            {
                // Any class that is not a button goes through this branch, so panels and other
                // types also get a backgroundImage attribute when one is set.
                if (controlClass == "zControls.zListbox")
                {
                    if ((bitmap = (zBitmap)container.GetProperty("SelectbarImage")) != null)
                        AddAttribute("selectbarImage", CreateRelativeFilename(bitmap.FileName), childNode, document);
                    AddNode("OnClickSound", (string)container.GetProperty("OnClickSound"), currentNode, document);
                    AddNode("SelectionTransparency", container.GetProperty("SelectionTransparency").ToString(), currentNode, document);
                    AddNode("FontTransparency", container.GetProperty("FontTransparency").ToString(), currentNode, document);
                }
                if ((bitmap = (zBitmap)container.GetProperty("BackgroundImage")) != null)
                    AddAttribute("backgroundImage", CreateRelativeFilename(bitmap.FileName), childNode, document);
            }

            // Outline and cut-off settings are written only for the three named control classes.
            // Other classes leave these elements out.
            if (controlClass == "zControls.zButton" || controlClass == "zControls.zListbox" || controlClass == "zControls.zPanel")
            {
                childNode = AddNode("CutOff", container.GetProperty("CutOff").ToString(), currentNode, document);
                childNode = AddNode("TextDrawingOption", container.GetProperty("TextDrawingOption").ToString(), currentNode, document);
                childNode = AddNode("OutlineColor", ((Color)container.GetProperty("OutlineColor")).Name, currentNode, document);
                childNode = AddNode("OutlineWidth", container.GetProperty("OutlineWidth").ToString(), currentNode, document);
            }
        }

        /// <summary>
        /// Creates an element, sets its text only for a non-empty value, and appends it as the last
        /// child, so the elements appear in call order. It returns the new element so that callers
        /// can add attributes or children to it.
        /// </summary>
        private XmlNode AddNode(string nodeName, string value, XmlNode originalNode, XmlDocument document)
        {
            XmlNode retValue = document.CreateElement(nodeName);
            if (value != null && value != "")
            {
                retValue.InnerText = value;
            }
            originalNode.AppendChild(retValue);

            return retValue;
        }

        /// <summary>
        /// Same pattern as AddNode, for attributes. A null or empty value still adds the attribute,
        /// just without a value. The attribute is returned as an XmlNode.
        /// </summary>
        private XmlNode AddAttribute(string attributeName, string value, XmlNode originalNode, XmlDocument document)
        {
            XmlAttribute retValue = document.CreateAttribute(attributeName);
            if (value != null && value != "")
            {
                retValue.InnerText = value;
            }
            originalNode.Attributes.Append(retValue);

            return retValue;
        }

		private void SaveFileAs()
		{
			// dialogCancel is set before the dialog opens, and only dlgSave_FileOk clears it on
			// confirmation. Closing the dialog any other way leaves it true, and the save is
			// skipped.
			dialogCancel = true;
			dlgSave.Filter = GetResString("strFileFilter");
			dlgSave.ShowDialog(this);
			this.Refresh();
			if (!dialogCancel)
			{
				// currentFile must be set before SaveFile, which writes to currentFile. The status
				// bar then shows the new path.
				currentFile = dlgSave.FileName;
				SaveFile();
				stbMain.Panels[1].Text = currentFile;
			}
		}

		private void SaveFile()
		{
			XmlDocument document = CreateXML();
			// isSaveInProcess is set only around the write, and the status bar is refreshed after
			// each change of the flag.
			isSaveInProcess = true;
			stbMain.Refresh();
			if (document != null)
			{
				try
				{
					// SetDirty(false) runs only after a successful write. On failure the design
					// stays dirty, and CheckForSave relies on that to report the save as failed.
					document.Save(currentFile);
					SetDirty(false);
				}
				catch (System.Exception ex)
				{
					MessageBox.Show(string.Format(GetResString("msgNoSave"), currentFile, ex.ToString()), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			isSaveInProcess = false;
			stbMain.Refresh();
		}

		/// <summary>
		/// Searches the installed image encoders for an exact MIME type match and returns the first
		/// one found, or null when none matches.
		/// </summary>
		private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			int j;
			System.Drawing.Imaging.ImageCodecInfo[] encoders;
			encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
			for(j = 0; j < encoders.Length; ++j)
			{
				if(encoders[j].MimeType == mimeType)
					return encoders[j];
			}   
			return null;
		}

		private void ExportAs()
		{
			// A design that was never saved goes through Save As first. If the user cancels that
			// dialog, currentFile stays null and the export stops.
			if(currentFile == null)
				SaveFileAs();
			if(currentFile == null)
				return;
			string provider = null;
			string providerType = null;
			string pictureExt = null;
			string pictureFile = null;
			System.Drawing.Imaging.ImageFormat storageFormat = System.Drawing.Imaging.ImageFormat.Png;
			System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.Quality;
			System.Drawing.Imaging.EncoderParameters encParams = new System.Drawing.Imaging.EncoderParameters(1);
			// One Quality parameter of 100 is passed to every image Save below.
			encParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(enc, 100L);
			System.Drawing.Imaging.ImageCodecInfo encFormat = null;

			if(exportDialog.ShowDialog(this) != DialogResult.Cancel)
			{
				Cursor = Cursors.WaitCursor;
				provider = exportDialog.ProgId;
				providerType = exportDialog.ProviderType;
				// The chosen picture format picks the encoder, the ImageFormat and the file
				// extension for the JPEG, PNG and BMP cases.
				switch (exportDialog.PictureFormat)
				{
					case "JPEG":
						encFormat = GetEncoderInfo("image/jpeg");
						storageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
						pictureExt = ".jpg";
						break;
					case "PNG":
						encFormat = GetEncoderInfo("image/png");
						storageFormat = System.Drawing.Imaging.ImageFormat.Png;
						pictureExt = ".png";
						break;
					case "BMP":
						encFormat = GetEncoderInfo("image/bmp");
						storageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
						pictureExt = ".bmp";
						break;
				}

				// Image names come from the saved file's base name and folder. For skins\phone.xml
				// with PNG chosen, the files are phone_off.png, phone_empty.png, phone_on.png and
				// phone_down.png, all in skins.
				FileInfo file = new FileInfo(currentFile);
				string baseFilename = System.IO.Path.GetFileNameWithoutExtension(file.Name);
				pictureFile = System.IO.Path.Combine(file.DirectoryName, baseFilename + "_off" + pictureExt);
				// --- off state --- no image and empty image ---
				System.Drawing.Image currentPicture = DrawScreen(1, true);
				stbMain.Panels[1].Text = pictureFile;
				currentPicture.Save(pictureFile, encFormat, encParams);
				pictureFile = System.IO.Path.Combine(file.DirectoryName, baseFilename + "_empty" + pictureExt);
				currentPicture.Save(pictureFile, encFormat, encParams);
				// --- on state ---
				currentPicture = DrawScreen(2, true);
				pictureFile = System.IO.Path.Combine(file.DirectoryName, baseFilename + "_on" + pictureExt);
				stbMain.Panels[1].Text = pictureFile;
				currentPicture.Save(pictureFile, encFormat, encParams);
				pictureFile = System.IO.Path.Combine(file.DirectoryName, baseFilename + "_down" + pictureExt);
				currentPicture.Save(pictureFile, encFormat, encParams);
				// make sure everything has been painted
				Application.DoEvents();
				// An empty ProgId skips the provider step. The provider type is compared without
				// regard to case, and any type other than COM or XSL runs no provider. The
				// finished message appears either way.
				if(provider != "")
				{
					if(string.Compare(providerType, "COM", true) == 0)
					{
						CallExportProvider(provider, file);
					}
					else if(string.Compare(providerType, "XSL", true) == 0)
					{
						CallXSLExportProvider(provider, file);
					}
				}
                MessageBox.Show(this, GetResString("msgExportFinished"), appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// The cursor and status text are restored on both paths, including when the export
			// dialog was cancelled.
			Cursor = Cursors.Default;
			stbMain.Panels[1].Text = currentFile;
		}

		/// <summary>
		/// Loads the stylesheet from the "VD ExportProviders" folder under the application's
		/// startup path and transforms the saved skin file. The output name is the skin's base name
		/// plus ".xslt", given without a folder. Any failure is reported together with
		/// msgNoProvider.
		/// </summary>
		private void CallXSLExportProvider(string xslFile, FileInfo fileInfo)
		{
			try
			{
				XslTransform xslTransform = new XslTransform();
				xslTransform.Load(Application.StartupPath + "\\VD ExportProviders\\" + xslFile);
				XmlUrlResolver resolver = new XmlUrlResolver();
				// The resolver passes the current user's default credentials for resources that
				// the transform fetches.
				resolver.Credentials = CredentialCache.DefaultCredentials;
				xslTransform.Transform(fileInfo.FullName, System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name) + ".xslt", resolver);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, GetResString("msgNoProvider") + "\r\n" + ex.ToString(), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Drives a late-bound COM provider found by ProgID. It calls IExportProvider_Initialize
		/// once with the folder, image base name, panel size and AdditionalInfo. It then calls
		/// IExportProvider_SetControlProperties for each control marked for export, and finally
		/// IExportProvider_Terminate.
		/// </summary>
		private void CallExportProvider(string provider, FileInfo fileInfo)
		{
			object comObject = null;
			string controlID = null;
			string controlType = null;

			// read ProgID and instantiate the object
			try
			{
				Type comObjectType = Type.GetTypeFromProgID(provider);
				comObject = Activator.CreateInstance(comObjectType);
			}
			catch (Exception)
			{
                // If the ProgID does not resolve or the object cannot be created, an error is
                // shown and the export to this provider ends.
                MessageBox.Show(this, GetResString("msgNoProvider"), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				BindingFlags comInvoke = BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				// Initialize Object
				string imgBaseName = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name);
				comObject.GetType().InvokeMember("IExportProvider_Initialize", comInvoke, null, comObject, new Object[] {fileInfo.DirectoryName, imgBaseName, currentPanel.Width, currentPanel.Height, windowProperties.AdditionalInfo});

				// go through all controls, find all that shall be exported
				foreach(zCtlContainer cntrl in currentPanel.Controls)
				{
					object ctrl = cntrl.PropertyObject;
					Type ctrlType = ctrl.GetType();
					// Export is read through reflection from the container's PropertyObject, so
					// every such object needs a bool Export property.
					bool doExport = (bool)ctrlType.GetProperty("Export").GetValue(ctrl, null);
					if(doExport)
					{
						PropertyInfo[] propInfo = ctrlType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
						// prepare a list for storing the information
						ArrayList exportList = new ArrayList();
						foreach(PropertyInfo prop in propInfo)
						{
							// Each public property becomes a [name, value] string pair, and the
							// value defaults to "" when nothing is read.
							string[] ctrlProps = new string[2];
							ctrlProps[0] = prop.Name;
							ctrlProps[1] = "";
							// convert to string, we can't pass any other type through COM
							switch(prop.PropertyType.ToString())
							{
								case "VelmeLixDesigner.zBitmap":
									zBitmap picture = (zBitmap)prop.GetValue(ctrl, null);
									if(picture != null)
										ctrlProps[1] = picture.FileName;
									break;
								case "System.Drawing.Color":
									Color col = (Color)prop.GetValue(ctrl, null);
									// A color is passed as "R,G,B,#argb". For example, opaque red
									// gives "255,0,0,#ffff0000", because {0:x} prints the negative
									// ARGB int in two's complement.
									ctrlProps[1] = col.R.ToString() + "," + col.G.ToString() + "," + col.B.ToString() + ",#" + String.Format("{0:x}", col.ToArgb());
									break;
								case "System.Drawing.Font":
									Font font = (Font)prop.GetValue(ctrl, null);
									ctrlProps[1] = "[Font: Name=" + font.Name + ", ";
									ctrlProps[1] += "Size=" + font.Size.ToString() + ", ";
									ctrlProps[1] += "Bold=" + font.Bold.ToString() + ", ";
									ctrlProps[1] += "Italic=" + font.Italic.ToString() + ", ";
									ctrlProps[1] += "Underline=" + font.Underline.ToString() + ", ";
									ctrlProps[1] += "Strikeout=" + font.Strikeout.ToString() + "]";
									break;
								default:
									if (prop.GetValue(ctrl, null) != null)
										ctrlProps[1] = prop.GetValue(ctrl, null).ToString();
									break;
							}
							// Id is captured for the first call argument and also stays in the
							// list. Type is captured but left out of the list, because the else
							// belongs only to the Type check.
							if(ctrlProps[0] == "Id")
							{
								controlID = ctrlProps[1];
							}
							if(ctrlProps[0] == "Type")
							{
								controlType = ctrlProps[1];
							}
							else
							{
								exportList.Add(ctrlProps);
							}
						}
						// Pass them along ...
						Object[] comArgs = new Object[3];
						comArgs[0] = controlID;
						comArgs[1] = controlType;
						comArgs[2] = exportList;
						comObject.GetType().InvokeMember("IExportProvider_SetControlProperties", comInvoke, null, comObject, comArgs);
					}
				}
				comObject.GetType().InvokeMember("IExportProvider_Terminate", comInvoke, null, comObject, null);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, GetResString("msgNoProvider") + "\r\n" + ex.ToString(), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Renders the current panel into a new bitmap of the panel's size. The background image is
		/// scaled to that size, or the panel's BackColor is used when there is no image. Each
		/// container's control is then painted through reflection with DoPaintBackground, which
		/// receives the state, and then DoPaint.
		/// </summary>
		private System.Drawing.Image DrawScreen(int state, bool export)
		{
			Bitmap retValue;
			if(currentPanel.BackgroundImage != null)
				retValue = new System.Drawing.Bitmap(currentPanel.BackgroundImage, currentPanel.Width, currentPanel.Height);
			else
			{
				retValue = new System.Drawing.Bitmap(currentPanel.Width, currentPanel.Height);
				using(Graphics g = Graphics.FromImage(retValue))
				{
					g.FillRectangle(new System.Drawing.SolidBrush(currentPanel.BackColor), currentPanel.ClientRectangle);
				}
			}
			// Draw all stuff
			using(Graphics g = Graphics.FromImage(retValue))
			{
				// use reflection to draw the image -- real C++ style
				BindingFlags pubInst = BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic;
				foreach(zCtlContainer cont in currentPanel.Controls)
				{
					Type controlType = cont.ContainedControl.GetType();
					// The bounds start at the origin with the container's size. The container's
					// Location is passed separately to both paint methods.
					Rectangle bounds = new Rectangle(new Point(0, 0), cont.Size);
					object[] paintArgs = new object[2];
					paintArgs[0] = new PaintEventArgs(g, bounds);
					paintArgs[1] = cont.Location;
					object[] backgroundArgs = new object[3];
					backgroundArgs[0] = new PaintEventArgs(g, bounds);
					backgroundArgs[1] = cont.Location;
					backgroundArgs[2] = state;
					string storedCaption = null;
					zBitmap bitmap = null;
					try
					{
						// For export, label captions and slider images are blanked and list boxes
						// leave design mode so the state images show only the skin background;
						// each change is undone after painting, without undo snapshots.
						if(export)
						{
							switch (cont.GetProperty("Type").ToString())
							{
								case "Label":
									storedCaption = cont.GetProperty("Caption").ToString();
									cont.SetProperty("Caption", "", false);
									break;
								case "Slider":
									bitmap = (zBitmap)cont.GetProperty("Image");
									cont.SetProperty("Image", new zBitmap(""), false);
									break;
								case "Listbox":
									cont.ContainedControl.GetType().GetProperty("DesignMode").SetValue(cont.ContainedControl, false, null);
									break;
							}
						}
						// A control is drawn only when both its Visible property and the
						// container's Visible are true. An exception during painting is swallowed,
						// so the remaining controls are still drawn.
						if((bool)cont.GetProperty("Visible") && cont.Visible)
						{
							try
							{
								controlType.InvokeMember("DoPaintBackground", pubInst, null, cont.ContainedControl, backgroundArgs);
								controlType.InvokeMember("DoPaint", pubInst, null, cont.ContainedControl, paintArgs);
							}
							catch(System.Exception)
							{
							}
						}
						// The restore pass must mirror the blanking above. It runs even when
						// painting throws, so the caption, image or design mode gets back its value.
						if(export)
						{
							switch (cont.GetProperty("Type").ToString())
							{
								case "Label":
									cont.SetProperty("Caption", storedCaption, false);
									break;
								case "Listbox":
									cont.ContainedControl.GetType().GetProperty("DesignMode").SetValue(cont.ContainedControl, true, null);
									break;
								case "Slider":
									cont.SetProperty("Image", bitmap, false);
									break;
							}
						}
					}
					catch(System.Exception)
					{
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Reorders the current panel's children so that lower ZOrder values end up nearer the
		/// front, keeping the current order within equal ZOrders.
		/// </summary>
		private void SortZOrder()
		{
			int newOrder;
			int oldOrder;
			// SortedList keeps keys ascending and rejects duplicates. Each child index from 0 to
			// count-1 occurs once, so no two controls share a key.
			SortedList sorted = new SortedList();
			foreach(Control cntrl in currentPanel.Controls)
			{
				newOrder = (int)((zCtlContainer)cntrl).GetProperty("ZOrder");
				oldOrder = currentPanel.Controls.GetChildIndex(cntrl, false);
				// Multiplying by the control count lets ZOrder dominate while the current index
				// breaks ties inside one ZOrder. For example, with 10 controls ZOrder 2 at index 5
				// sorts as 25.
				sorted.Add(newOrder * currentPanel.Controls.Count + oldOrder, cntrl);
			}
			// Placing the controls front to back in sorted order leaves those already placed
			// in front of each new one where they are.
			for(int i = 0; i < sorted.Count; i++)
				currentPanel.Controls.SetChildIndex((Control)sorted.GetByIndex(i), i);
		}

		private void dlgSave_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// FileOk fires only when the user accepts a file. It copies e.Cancel into
			// dialogCancel, which clears the flag that SaveFileAs set beforehand.
			dialogCancel = e.Cancel;
		}

		/// <summary>
		/// Returns true when the caller may go ahead: the design was not dirty, the user chose No,
		/// or the save succeeded. Cancel, or closing the prompt, returns false.
		/// </summary>
		private bool CheckForSave()
		{
			// true, if we can continue
			if(!isDirty)
				return true;
			DialogResult answer = MessageBox.Show(this, GetResString("msgPromptSave"), appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (answer)
			{
				case DialogResult.Yes:
					// A design never saved gets a file name first; the caller continues only when
					// the save cleared the dirty flag.
					if(currentFile == null)
						SaveFileAs();
					else
						SaveFile();
					return !isDirty;
				case DialogResult.No:
					return true;
				default:
					return false;
			}
		}

		private void dlgOpen_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This mirrors the save dialog handler, so the open path can read dialogCancel in the
			// same way.
			dialogCancel = e.Cancel;
		}

    }
}
