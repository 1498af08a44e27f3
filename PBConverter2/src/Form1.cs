/*
 * Loads a delimited text file into lvwData, lets the user map its columns to a name and six
 * contact fields, previews that mapping on the selected row in lvwAssign, and writes an XML phone
 * book. The mapping is held as '+'-joined format strings in m_sName and m_sNumbers. SetupString
 * resolves those strings against one row, for both the preview and BuildContent. The separator,
 * skip flag and mapping are read from an XML config in the constructor. They are written back into
 * the same loaded document on closing, but only after an accepted edit of the mapping. ReadConfig
 * must run after InitializeComponent because it sets the checkbox and combo box, whose change
 * handlers reread the input file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using System.Text;
using System.IO;

namespace PBConverter2
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblText2;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.ListView lvwData;
		private System.Windows.Forms.ComboBox cboSep;
		private System.Windows.Forms.Label lblText3;
		private System.Windows.Forms.CheckBox chkSkipFirstLine;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMobile;
		private System.Windows.Forms.ColumnHeader colHome;
		private System.Windows.Forms.ColumnHeader colWork;
		private System.Windows.Forms.ColumnHeader colFax;
		private System.Windows.Forms.ColumnHeader colOther;
		private System.Windows.Forms.ColumnHeader colMail;
		private System.Windows.Forms.Label lblText4;
		private System.Windows.Forms.ListView lvwAssign;
		private System.Windows.Forms.Button btnEditAssign;
		private System.Windows.Forms.Button btnMake;
		private System.Windows.Forms.ProgressBar pgbMakePB;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.Button btnSelInput;
		private System.Windows.Forms.TextBox txtInputFile;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string applicationName = "PBConverter";
		private string		m_sName		   					= null;
		/// <summary>
		/// Six format strings in the fixed order Mobile, Work, Home, Fax, Other, EMail; a null
		/// entry means the field is unassigned, so BuildContent skips it and the preview clears it.
		/// </summary>
		private string[]	m_sNumbers						= new String[6];
		/// <summary>
		/// Type codes written into each entry's Type element, matched to m_sNumbers by index.
		/// </summary>
		private string[]	m_sTypes						= { "/M", "/W", "/H", "/F", "/O", "/@" };
		/// <summary>
		/// Seven captions offset by one from m_sNumbers: index 0 labels the name and index i+1
		/// labels m_sNumbers[i].
		/// </summary>
		private string[]	m_sTypesTxt						= { "Name", "Mobile", "Work", "Home", "Fax", "Other", "EMail" };
		private string      m_sAddress                      = null;
		/// <summary>
		/// Text form of the skip flag as stored in the config; m_fSkipFirstLine is the value the
		/// code actually uses.
		/// </summary>
		private string      m_sSkipFirstLine                = null;
		private bool		m_fSkipFirstLine				= false;
		/// <summary>
		/// Split uses every character of this string as a delimiter, so a multi-character value
		/// from the config splits on any of its characters.
		/// </summary>
		private string      m_sSeparator                    = "\t";
		/// <summary>
		/// Replaced by a new document on each build; BuildContent appends to its root element, so
		/// it is only valid after btnMake_Click creates that root.
		/// </summary>
		private XmlDocument m_oPB							= null;
		/// <summary>
		/// The loaded config stays in memory so SaveConfig can write the current values into the
		/// same nodes and save the whole document.
		/// </summary>
		private XmlDataDocument m_oXMLCfg					= new XmlDataDocument();
		/// <summary>
		/// Set only when the assignment dialog ends with OK; Form1_Closing reads it to decide
		/// whether to offer a save.
		/// </summary>
		private bool		m_fIsDirty						= false;
		private string		m_sCfgFile						= System.Windows.Forms.Application.StartupPath + "\\PBConverter.Config.xml";

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Read Config file
			this.ReadConfig(m_sCfgFile);

			// Any exception that is not caught on the UI thread reaches
			// Application_ThreadException, which reports it and exits.
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "",
																													  "",
																													  "",
																													  "",
																													  "",
																													  "",
																													  ""}, -1, System.Drawing.Color.Empty, System.Drawing.Color.LightSteelBlue, null);
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.lvwData = new System.Windows.Forms.ListView();
			this.lblText2 = new System.Windows.Forms.Label();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.cboSep = new System.Windows.Forms.ComboBox();
			this.lblText3 = new System.Windows.Forms.Label();
			this.chkSkipFirstLine = new System.Windows.Forms.CheckBox();
			this.lvwAssign = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colMobile = new System.Windows.Forms.ColumnHeader();
			this.colHome = new System.Windows.Forms.ColumnHeader();
			this.colWork = new System.Windows.Forms.ColumnHeader();
			this.colFax = new System.Windows.Forms.ColumnHeader();
			this.colOther = new System.Windows.Forms.ColumnHeader();
			this.colMail = new System.Windows.Forms.ColumnHeader();
			this.lblText4 = new System.Windows.Forms.Label();
			this.btnEditAssign = new System.Windows.Forms.Button();
			this.btnMake = new System.Windows.Forms.Button();
			this.pgbMakePB = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSelInput = new System.Windows.Forms.Button();
			this.txtInputFile = new System.Windows.Forms.TextBox();
			this.lblText1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwData
			// 
			this.lvwData.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvwData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvwData.ForeColor = System.Drawing.Color.Black;
			this.lvwData.FullRowSelect = true;
			this.lvwData.GridLines = true;
			this.lvwData.Location = new System.Drawing.Point(12, 136);
			this.lvwData.MultiSelect = false;
			this.lvwData.Name = "lvwData";
			this.lvwData.Size = new System.Drawing.Size(616, 196);
			this.lvwData.TabIndex = 8;
			this.lvwData.View = System.Windows.Forms.View.Details;
			this.lvwData.SelectedIndexChanged += new System.EventHandler(this.lvwData_SelectedIndexChanged);
			// 
			// lblText2
			// 
			this.lblText2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblText2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText2.ForeColor = System.Drawing.Color.Black;
			this.lblText2.Location = new System.Drawing.Point(12, 116);
			this.lblText2.Name = "lblText2";
			this.lblText2.Size = new System.Drawing.Size(76, 16);
			this.lblText2.TabIndex = 7;
			this.lblText2.Text = "CSV &Data:";
			// 
			// cboSep
			// 
			this.cboSep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cboSep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboSep.ForeColor = System.Drawing.Color.Black;
			this.cboSep.Items.AddRange(new object[] {
														"Comma (,)",
														"Semicolon (;)",
														@"Tab (\t)",
														@"Newline (\n)"});
			this.cboSep.Location = new System.Drawing.Point(528, 112);
			this.cboSep.Name = "cboSep";
			this.cboSep.Size = new System.Drawing.Size(100, 21);
			this.cboSep.TabIndex = 6;
			this.cboSep.SelectedIndexChanged += new System.EventHandler(this.cboSep_SelectedIndexChanged);
			// 
			// lblText3
			// 
			this.lblText3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblText3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblText3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText3.ForeColor = System.Drawing.Color.Black;
			this.lblText3.Location = new System.Drawing.Point(464, 116);
			this.lblText3.Name = "lblText3";
			this.lblText3.Size = new System.Drawing.Size(60, 16);
			this.lblText3.TabIndex = 5;
			this.lblText3.Text = "&Separator:";
			// 
			// chkSkipFirstLine
			// 
			this.chkSkipFirstLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkSkipFirstLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSkipFirstLine.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkSkipFirstLine.ForeColor = System.Drawing.Color.Black;
			this.chkSkipFirstLine.Location = new System.Drawing.Point(360, 116);
			this.chkSkipFirstLine.Name = "chkSkipFirstLine";
			this.chkSkipFirstLine.Size = new System.Drawing.Size(88, 16);
			this.chkSkipFirstLine.TabIndex = 4;
			this.chkSkipFirstLine.Text = "S&kip first line";
			this.chkSkipFirstLine.CheckedChanged += new System.EventHandler(this.chkSkipFirstLine_CheckedChanged);
			// 
			// lvwAssign
			// 
			this.lvwAssign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwAssign.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colName,
																						this.colMobile,
																						this.colHome,
																						this.colWork,
																						this.colFax,
																						this.colOther,
																						this.colMail});
			this.lvwAssign.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvwAssign.ForeColor = System.Drawing.Color.Black;
			this.lvwAssign.FullRowSelect = true;
			this.lvwAssign.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																					  listViewItem1});
			this.lvwAssign.LabelEdit = true;
			this.lvwAssign.Location = new System.Drawing.Point(12, 352);
			this.lvwAssign.MultiSelect = false;
			this.lvwAssign.Name = "lvwAssign";
			this.lvwAssign.Size = new System.Drawing.Size(616, 60);
			this.lvwAssign.TabIndex = 10;
			this.lvwAssign.View = System.Windows.Forms.View.Details;
			this.lvwAssign.DoubleClick += new System.EventHandler(this.lvwAssign_DoubleClick);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 90;
			// 
			// colMobile
			// 
			this.colMobile.Text = "Mobile";
			this.colMobile.Width = 90;
			// 
			// colHome
			// 
			this.colHome.Text = "Home";
			this.colHome.Width = 90;
			// 
			// colWork
			// 
			this.colWork.Text = "Work";
			this.colWork.Width = 90;
			// 
			// colFax
			// 
			this.colFax.Text = "Fax";
			this.colFax.Width = 90;
			// 
			// colOther
			// 
			this.colOther.Text = "Other";
			this.colOther.Width = 90;
			// 
			// colMail
			// 
			this.colMail.Text = "E-Mail";
			this.colMail.Width = 90;
			// 
			// lblText4
			// 
			this.lblText4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblText4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblText4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText4.ForeColor = System.Drawing.Color.Black;
			this.lblText4.Location = new System.Drawing.Point(12, 336);
			this.lblText4.Name = "lblText4";
			this.lblText4.Size = new System.Drawing.Size(308, 16);
			this.lblText4.TabIndex = 9;
			this.lblText4.Text = "Active field assignment and &Preview:";
			// 
			// btnEditAssign
			// 
			this.btnEditAssign.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnEditAssign.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEditAssign.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEditAssign.Location = new System.Drawing.Point(12, 416);
			this.btnEditAssign.Name = "btnEditAssign";
			this.btnEditAssign.Size = new System.Drawing.Size(100, 24);
			this.btnEditAssign.TabIndex = 11;
			this.btnEditAssign.Text = "&Edit assignment";
			this.btnEditAssign.Click += new System.EventHandler(this.btnEditAssign_Click);
			// 
			// btnMake
			// 
			this.btnMake.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnMake.Enabled = false;
			this.btnMake.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMake.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnMake.Location = new System.Drawing.Point(480, 416);
			this.btnMake.Name = "btnMake";
			this.btnMake.Size = new System.Drawing.Size(148, 24);
			this.btnMake.TabIndex = 12;
			this.btnMake.Text = "&Build PhoCo Phonebook";
			this.btnMake.Click += new System.EventHandler(this.btnMake_Click);
			// 
			// pgbMakePB
			// 
			this.pgbMakePB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pgbMakePB.Location = new System.Drawing.Point(120, 420);
			this.pgbMakePB.Name = "pgbMakePB";
			this.pgbMakePB.Size = new System.Drawing.Size(352, 18);
			this.pgbMakePB.TabIndex = 12;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.btnSelInput);
			this.panel1.Controls.Add(this.txtInputFile);
			this.panel1.Controls.Add(this.lblText1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(648, 108);
			this.panel1.TabIndex = 13;
			// 
			// btnSelInput
			// 
			this.btnSelInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelInput.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelInput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelInput.Location = new System.Drawing.Point(596, 78);
			this.btnSelInput.Name = "btnSelInput";
			this.btnSelInput.Size = new System.Drawing.Size(28, 20);
			this.btnSelInput.TabIndex = 3;
			this.btnSelInput.Text = "...";
			this.btnSelInput.Click += new System.EventHandler(this.btnSelInput_Click);
			// 
			// txtInputFile
			// 
			this.txtInputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtInputFile.Font = new System.Drawing.Font("Tahoma", 7.25F);
			this.txtInputFile.Location = new System.Drawing.Point(92, 78);
			this.txtInputFile.Name = "txtInputFile";
			this.txtInputFile.Size = new System.Drawing.Size(496, 19);
			this.txtInputFile.TabIndex = 2;
			this.txtInputFile.Text = "";
			this.txtInputFile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInputFile_KeyPress);
			// 
			// lblText1
			// 
			this.lblText1.BackColor = System.Drawing.Color.Transparent;
			this.lblText1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblText1.Location = new System.Drawing.Point(12, 80);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(80, 16);
			this.lblText1.TabIndex = 1;
			this.lblText1.Text = "Input &CSV file:";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(640, 446);
			this.Controls.Add(this.pgbMakePB);
			this.Controls.Add(this.btnMake);
			this.Controls.Add(this.btnEditAssign);
			this.Controls.Add(this.lblText4);
			this.Controls.Add(this.lvwAssign);
			this.Controls.Add(this.chkSkipFirstLine);
			this.Controls.Add(this.lblText3);
			this.Controls.Add(this.cboSep);
			this.Controls.Add(this.lblText2);
			this.Controls.Add(this.lvwData);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "PhoneControl.NET PhoneBook Converter";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The form runs on an STA thread, as Windows Forms dialogs such as the open-file
			// dialog require.
			Application.Run(new Form1());
		}


		/// <summary>
		/// Rebuilds lvwData from scratch on every call and returns false for an empty path or any
		/// read failure. Only the first line creates columns, so a longer later line adds subitems
		/// that have no header.
		/// </summary>
		private bool ReadCSV( string pi_sInputFile)
		{
			if( pi_sInputFile == null || pi_sInputFile == "" )
			{
				return false;
			}

			try
			{
				// Encoding.Default reads the file using the system ANSI code page.
				StreamReader	fin = new StreamReader( pi_sInputFile, Encoding.Default );
				string			sLine = null;
				int				iLine = 1;

				lvwData.Columns.Clear();
				lvwData.Items.Clear();

				// Each line is filtered first so commas inside quotes survive the Split. With the
				// newline separator, ReadLine has already removed line breaks, so each line gives
				// exactly one field.
				while( (sLine=fin.ReadLine()) != null )
				{
					sLine = FilterComma( sLine );
					string[] cols = sLine.Split( m_sSeparator.ToCharArray());

					// Create header
					if( iLine == 1)
					{
						// Example with skip off: three fields give columns "Column 0", "Column 1"
						// and "Column 2". With skip on, a first line of Name,"Tel" gives "0: Name"
						// and "1: Tel". The number prefix is the index to use in a format string.
						int		index = 0;
						int		width = 0;
						string	sColumnName = null;
						Graphics g = this.CreateGraphics();

						foreach( string s in cols )
						{
							if( !m_fSkipFirstLine)
								sColumnName = "Column " + index++;
							else
								sColumnName = index++ + ": " + s.Replace( "\"", "" );

							// Adds 15 pixels to the measured text width so the caption is not
							// clipped.
							width = (int)g.MeasureString( sColumnName, lvwData.Font ).ToSize().Width + 15;
							lvwData.Columns.Add( sColumnName, width, System.Windows.Forms.HorizontalAlignment.Left );
						}
					}

					// When skipping, the first line only provides headers and is never added as a
					// row.
					if( !m_fSkipFirstLine || iLine > 1 )
					{
						int				index = 0;
						ListViewItem    litem = null;

						// The first field becomes the item text and the rest become subitems, so
						// SubItems[0] is column 0, matching the indexes SetupString expects.
						foreach( string s in cols )
						{
							// Quotes are removed first, then the \x1A markers from FilterComma
							// become commas again.
							string buf = s.Replace( "\"", "" );
							buf = buf.Replace( "\x1A", "," );
							if( index++ == 0 )
								litem = lvwData.Items.Add( buf );
							else
								litem.SubItems.Add( buf );
						}

						// iLine counts file lines from 1, so the row shading follows line numbers
						// even when the first line is skipped.
						if( iLine%2 == 0 )
							litem.BackColor = Color.WhiteSmoke;
						else
							litem.BackColor = Color.White;
					}

					iLine++;
				}
				fin.Close();
			}
			catch( Exception )
			{
				MessageBox.Show( this, "Failure reading the input CSV file!", applicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return false;
			}

			// Selecting the first row raises SelectedIndexChanged, which fills the preview through
			// ShowSampleData.
			if( lvwData.Items.Count > 0 )
				lvwData.Items[0].Selected = true;

			return true;
		}


		private string FilterComma( string pi_sText )
		{
			int iStart = 0;
			int iEnd   = 0;
			int iComma = 0;
			string buffer = pi_sText;

			try
			{
				// An unmatched quote leaves iEnd at -1, so the next IndexOf throws and the method
				// returns null; ReadCSV then fails on Split and shows its read error.
				while( (iStart=buffer.IndexOf("\"", iEnd)) >= 0 )
				{
					// The closing quote is searched from the character after the opening one, so
					// each pair of quotes is handled as one field.
					iEnd = buffer.IndexOf( "\"", iStart + 1 );

					if( iEnd > 0 )
					{
						// Every comma between each pair of quotes is swapped for \x1A, so Split no
						// longer breaks that field there; ReadCSV turns \x1A back into a comma.
						// Example: "Doe, John",123 becomes "Doe\x1A John",123 and splits into two
						// fields.
						while( (iComma = buffer.IndexOf( ",", iStart + 1, iEnd - iStart - 1 )) > 0 )
							buffer = buffer.Substring( 0, iComma ) + "\x1A" + buffer.Substring( iComma + 1 );

						// A substitution replaces one character with one, so iEnd still marks the
						// closing quote; the increment moves the next search past it.
						iEnd++;
					}
				}
			}
			catch( Exception e)
			{
				// A null result here reaches ReadCSV, where Split then throws.
				return null;
			}

			return buffer;
		}


		/// <summary>
		/// Removes separators but keeps '+'. Example: "+49 (0)30/123-45" becomes "+4903012345".
		/// </summary>
		private string FilterNumber( string pi_sNumber )
		{
			pi_sNumber = pi_sNumber.Replace( " ", "" );
			pi_sNumber = pi_sNumber.Replace( "(", "" );
			pi_sNumber = pi_sNumber.Replace( ")", "" );
			pi_sNumber = pi_sNumber.Replace( "/", "" );
			pi_sNumber = pi_sNumber.Replace( ",", "" );
			pi_sNumber = pi_sNumber.Replace( "-", "" );
			// Characters other than the six removed ones, such as dots or letters, pass through
			// unchanged.
			return pi_sNumber;
		}


		/// <summary>
		/// Each part of format is either a column index or literal text, and a literal \n becomes a
		/// newline. Example: "2+ +1" yields column 2, a space, then column 1. An index beyond the
		/// row's columns makes the whole result null.
		/// </summary>
		private string SetupString( string[] format, ListViewItem.ListViewSubItemCollection pi_oItems )
		{
			// sRet starts as null, and appending a string to null yields that string, so the first
			// part needs no special case.
			string sRet = null;
			int    iColIndex = 0;

			if( format == null )
				return null;

			foreach( string s in format )
			{
				try
				{
					// Whatever parses as an integer is taken as a column index. "-1" becomes
					// literal text through the -1 marker, while another negative number fails on
					// the indexer below and makes the result null.
					iColIndex = Int32.Parse( s );
				}
				catch( Exception e )
				{
					iColIndex = -1;
				}

				if( iColIndex == -1 )
				{
					sRet += s.Replace("\\n", "\n");
				}
				else
				{
				    try
				    {
                        // remove quotes when assignment
					    sRet += pi_oItems[iColIndex].Text.Replace( "\"", "" );
					}
					catch( Exception e )
					{
						return null;
					}
				}
			}

			// TrimStart drops leading blanks, for example when the first referenced column is
			// empty and a literal space follows it.
			return sRet.TrimStart();
		}


		/// <summary>
		/// Writes one PhoneBookEntry per filled number type, each repeating the name. A row whose
		/// name comes out empty writes nothing. m_sTypes[i] must stay aligned with m_sNumbers[i]
		/// and with the config element order Mobile, Work, Home, Fax, Other, EMail.
		/// </summary>
		private void BuildContent( ListViewItem.ListViewSubItemCollection pi_oItems )
		{
			string[] format = null;
			char[]	 cSep = { '+' };
			string   buffer = null;
			XmlNode  root = null;
			XmlNode  xNode = null;

			// build name attribute 
			try
			{
				// If m_sName is null, Split throws and the catch below leaves buffer null, so the
				// row is skipped.
				format = m_sName.Split( cSep );
				buffer = SetupString( format, pi_oItems );
			}
			catch
			{
				buffer = null;
			}

			if( buffer != null && buffer.Trim() != "" )
			{
				try
				{
					// The catch covers the whole loop, so an exception while building one type
					// drops the remaining types of that row only.
					for( int i = 0; i < m_sNumbers.Length; i++ )
					{
						if( m_sNumbers[i] != null )
						{
							format = m_sNumbers[i].Split( cSep );
							string number = SetupString( format, pi_oItems );

							if( number != null && number != "" )
							{
								// The e-mail address is no number and is written as it is.
								if( m_sTypes[i] != "/@" )
									number = FilterNumber( number );

								// Each entry has the form PhoneBookEntry containing Name, Number
								// and Type. For example, a name with mobile and e-mail filled
								// yields two entries of type /M and /@.
								root = m_oPB.CreateElement( "PhoneBookEntry" );

								xNode = m_oPB.CreateElement( "Name" );
								xNode.InnerText = buffer;
								root.AppendChild( xNode );

								xNode = m_oPB.CreateElement( "Number" );
								xNode.InnerText = number;
								root.AppendChild( xNode );

								xNode = m_oPB.CreateElement( "Type" );
								xNode.InnerText = m_sTypes[i];
								root.AppendChild( xNode );

								m_oPB.DocumentElement.AppendChild( root );
							}
						}
					}
				}
				catch( Exception e )
				{
				}
			}
		}

		/// <summary>
		/// Only writes elements that already exist in the loaded config and never creates missing
		/// ones. If the config failed to load, nothing is written back.
		/// </summary>
		private bool SaveConfig( string pi_sConfigFile )
		{
			// The document itself is the context, so each descendant:: query finds the first
			// matching element anywhere in the file.
			XmlNode rootnode = m_oXMLCfg;

			if( m_oXMLCfg.DocumentElement == null )
				return false;

			// Saved as ReadConfig reads them: "True"/"False", and tab and newline as the texts \t and \n.
			m_sSkipFirstLine = m_fSkipFirstLine.ToString();
			// The escaped text goes into a local copy so m_sSeparator keeps the real character for
			// the rest of the session.
			string sSeparator = m_sSeparator.Replace( "\t", "\\t" ).Replace( "\n", "\\n" );

			MakeSetting( rootnode.SelectSingleNode( "descendant::SkipFirstLine"    ), ref m_sSkipFirstLine );
			MakeSetting( rootnode.SelectSingleNode( "descendant::Separator"	       ), ref sSeparator );
			MakeSetting( rootnode.SelectSingleNode( "descendant::Name"			   ), ref m_sName );
			MakeSetting( rootnode.SelectSingleNode( "descendant::MobileNumber"	   ), ref m_sNumbers[0] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::WorkNumber"	   ), ref m_sNumbers[1] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::HomeNumber"	   ), ref m_sNumbers[2] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::FaxNumber" 	   ), ref m_sNumbers[3] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::OtherNumber" 	   ), ref m_sNumbers[4] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::EMail" 		   ), ref m_sNumbers[5] );
			MakeSetting( rootnode.SelectSingleNode( "descendant::Address"		   ), ref m_sAddress );

			m_oXMLCfg.Save( pi_sConfigFile );

			return true;
		}

		private bool ReadConfig( string pi_sConfigFile )
		{
			XmlElement rootnode = null;

			try
			{
				// If the file is missing or malformed, Load throws and the catch reports it. The
				// fields then keep their initial values, and SaveConfig later refuses to write
				// because DocumentElement stays null.
				m_oXMLCfg.Load( pi_sConfigFile );
				rootnode = m_oXMLCfg.DocumentElement;

				ApplySetting( rootnode.SelectSingleNode( "descendant::SkipFirstLine" ), ref m_sSkipFirstLine );
				ApplySetting( rootnode.SelectSingleNode( "descendant::Separator"	 ), ref m_sSeparator );
				ApplySetting( rootnode.SelectSingleNode( "descendant::Name"			 ), ref m_sName );
				ApplySetting( rootnode.SelectSingleNode( "descendant::MobileNumber"	 ), ref m_sNumbers[0] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::WorkNumber"	 ), ref m_sNumbers[1] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::HomeNumber"	 ), ref m_sNumbers[2] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::FaxNumber" 	 ), ref m_sNumbers[3] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::OtherNumber" 	 ), ref m_sNumbers[4] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::EMail" 		 ), ref m_sNumbers[5] );
				ApplySetting( rootnode.SelectSingleNode( "descendant::Address"		 ), ref m_sAddress );

				// Runs after all fields are read, so the column captions show the loaded formats.
				SetPreviewHeaders();

				// Convert.ToBoolean accepts only "True" or "False" in any case; any other value
				// throws and ends up in the catch below.
				if( m_sSkipFirstLine != null )
					m_fSkipFirstLine = Convert.ToBoolean( m_sSkipFirstLine );
				// Changing Checked raises chkSkipFirstLine_CheckedChanged. No file is chosen yet,
				// so its ReadCSV call returns false at once.
				chkSkipFirstLine.Checked = m_fSkipFirstLine;

				// The switch compares the raw config text, so tab and newline must appear as
				// escaped text rather than as real characters.
				switch( m_sSeparator )
				{
					case ",":
						cboSep.SelectedIndex = 0;
						break;

					case ";":
						cboSep.SelectedIndex = 1;
						break;

					// The config stores tab and newline as the two-character text \t and \n.
					// Setting SelectedIndex raises cboSep_SelectedIndexChanged, which replaces
					// m_sSeparator with the real character and rereads the file.
					case "\\t":
						cboSep.SelectedIndex = 2;
						break;

					case "\\n":
						cboSep.SelectedIndex = 3;
						break;
	
					// An unknown separator becomes item 4. The change handler has no case for it,
					// so m_sSeparator keeps the value read from the file.
					default:
						cboSep.Items.Add( m_sSeparator );
						cboSep.SelectedIndex = 4;
						break;
				}


			}
			catch( Exception e )
			{
				MessageBox.Show( this, "PBConverter.Config.xml not found!!" );
				return false;
			}

			return true;

		}


		private void SetPreviewHeaders()
		{
			// The designer captions are overwritten so that each header follows the m_sNumbers
			// order (Work before Home) rather than the designer order.
			lvwAssign.Columns[0].Text = m_sTypesTxt[0] + ": " + m_sName;
			// Example: m_sNumbers[1] = "3" sets column 2 to "Work: 3", although the designer
			// created that column as Home.
			for( int i = 0; i < 6; i++ )
				lvwAssign.Columns[i+1].Text = m_sTypesTxt[i+1] + ": " + m_sNumbers[i];
		}


		/// <summary>
		/// A missing or empty element keeps the field's current default.
		/// </summary>
		private void ApplySetting( XmlNode pi_oNode, ref string pi_oProperty )
		{
			// Both a missing node and an empty element leave the field unchanged.
			if( pi_oNode != null && pi_oNode.InnerText != "" )
			{
				pi_oProperty = pi_oNode.InnerText;
			}
		}


		private void MakeSetting( XmlNode pi_oNode, ref string pi_oProperty )
		{
			// An element that is absent from the config is not created, so that value is not
			// saved.
			if( pi_oNode != null )
			{
				pi_oNode.InnerText = pi_oProperty;
			}
		}


		private void btnSelInput_Click(object sender, System.EventArgs e)
		{
			// The dialog result is not checked; only the FileName test decides whether to load.
			dlgOpen.ShowDialog( this );

			if( dlgOpen.FileName != null && dlgOpen.FileName != "" )
			{
				txtInputFile.Text = dlgOpen.FileName;

				ReadCSV( dlgOpen.FileName );

				// The build button is enabled whether or not ReadCSV succeeded.
				btnMake.Enabled = true;
			}
		}

		private void cboSep_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch( cboSep.SelectedIndex )
			{
				case 0:
					m_sSeparator = ",";
					break;

				case 1:
					m_sSeparator = ";";
					break;
	
				case 2:
					m_sSeparator = "\t";
					break;
	
				case 3:
					m_sSeparator = "\n";
					break;
			}

			// Index 4, the custom separator from the config, has no case above, so the file is
			// reread with the separator unchanged. A value of -1 means no selection and no reread.
			if( cboSep.SelectedIndex > -1 )
				ReadCSV( txtInputFile.Text );
		}

		private void chkSkipFirstLine_CheckedChanged(object sender, System.EventArgs e)
		{
			m_fSkipFirstLine = chkSkipFirstLine.Checked;

			// A TextBox's Text is empty rather than null when nothing is entered, and ReadCSV
			// returns false for an empty path without touching the view.
			if( txtInputFile.Text != null )
			{
				ReadCSV( txtInputFile.Text );
			}
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
		
		}

		private void lvwData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when the selection is cleared; ShowSampleData then does
			// nothing.
			ShowSampleData();
		}


		private void ShowSampleData()
		{
			if( lvwData.SelectedItems.Count > 0 )
			{
				try
				{
					// When m_sName is null, Split throws and the preview is left unchanged.
					string[] format = m_sName.Split( "+".ToCharArray() );
					string buffer = SetupString( format, lvwData.SelectedItems[0].SubItems );
					// The first preview cell gets the name. Cell i+1 gets m_sNumbers[i], the same
					// order SetPreviewHeaders uses for the captions.
					lvwAssign.Items[0].Text = buffer;

					for( int i = 0; i < 6; i++ )
					{
						if( m_sNumbers[i] != null )
						{
							format = m_sNumbers[i].Split( "+".ToCharArray() );
							lvwAssign.Items[0].SubItems[i+1].Text = SetupString( format, lvwData.SelectedItems[0].SubItems );
						}
						else
						{
							// An unassigned field clears its preview cell instead of keeping the
							// value from the previous row.
							lvwAssign.Items[0].SubItems[i+1].Text = null;
						}
					}
				}
				catch( Exception e )
				{
				}
			}
		}


		private void lvwAssign_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on the preview runs the same handler as the button.
			this.InvokeOnClick( btnEditAssign, new EventArgs());

		}

		private void btnEditAssign_Click(object sender, System.EventArgs e)
		{
			// The dialog receives the current column headers, and its Assignment is read only when
			// it closes with OK.
			frmFieldAssign dlg = new frmFieldAssign( lvwAssign.Columns );
			DialogResult result = dlg.ShowDialog( this );

			if( result == System.Windows.Forms.DialogResult.OK )
			{
				string[] Assign = dlg.Assignment;
				m_sName = Assign[0];

				for( int i = 0; i < 6; i++ )
					m_sNumbers[i] = ( Assign[i+1].Trim() == "" ) ? null : Assign[i+1];

				// The captions are refreshed first, then the preview is recomputed with the new
				// formats.
				SetPreviewHeaders();
				ShowSampleData();

				m_fIsDirty = true;
			}
		}


		private void btnMake_Click(object sender, System.EventArgs e)
		{
			// Value rises by one per row, so it reaches Maximum exactly when every row is
			// processed. A row whose name is empty still advances the bar.
			pgbMakePB.Maximum = lvwData.Items.Count;
			pgbMakePB.Value   = 0;

			// create base content
			m_oPB = new XmlDocument();
			m_oPB.AppendChild( m_oPB.CreateElement( "PhoneBook" ));
			// The declaration has to come before the PhoneBook root element, so it is inserted in
			// front of the first child.
			XmlDeclaration xdecl = m_oPB.CreateXmlDeclaration( "1.0", "UTF-8", "yes" );
			m_oPB.InsertBefore( xdecl, m_oPB.FirstChild );

			// Only loaded rows are processed; a skipped first line was never added to lvwData.
			foreach( ListViewItem item in lvwData.Items )
			{
				BuildContent( item.SubItems );
				pgbMakePB.Value++;
			}

			try
			{
                // XmlDocument.Save does not create folders, so the PhoneBooks folder must already
                // exist beside the executable, or the failure message is shown.
                m_oPB.Save( System.Windows.Forms.Application.StartupPath + "\\PhoneBooks\\VelmeLix.PB.xml" );
				MessageBox.Show( this, "Phonebook has been created.", applicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			catch( Exception )
			{
				MessageBox.Show( this, "Phonebook creation failed.", applicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// exit
			if( m_fIsDirty )
			{
				DialogResult result = MessageBox.Show( this, "Do you want to save the field assignment?", applicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );

				// Cancel keeps the form open, and No closes it without saving.
				if( result == System.Windows.Forms.DialogResult.Cancel )
				{
					e.Cancel = true;
				}

				if( result == System.Windows.Forms.DialogResult.Yes )
				{
					// The result of SaveConfig is not checked, so the form closes even if the
					// config was never loaded.
					SaveConfig( m_sCfgFile );
				}
			}
		}

	    /// <summary>
	    /// Static because it is registered on Application and uses no form state; the message is
	    /// shown without an owner window.
	    /// </summary>
	    private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			MessageBox.Show( null, "A unhandled exception has occured:\n"+e.Exception.ToString(), "PBConverter", MessageBoxButtons.OK, MessageBoxIcon.Error );
			Application.Exit();
		}

		private void txtInputFile_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// '\r' is the character Enter produces in KeyPress.
			if( e.KeyChar == '\r' )
			{
				// Enter loads the typed path, with surrounding spaces removed.
				ReadCSV( txtInputFile.Text.Trim() );
				// As with the file dialog, the build button is enabled whether or not the read
				// succeeded.
				btnMake.Enabled = true;
			}
		}
	}
}
