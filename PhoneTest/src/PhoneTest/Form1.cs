/*
 * Lists the machine's serial ports, lets the user pick one and sends a list of AT commands to it,
 * echoing each command and reply to the output box and a log file. The constructor reads the
 * command-line option, loads the localized text XML, checks running processes to set the
 * isMRouter, isActiveSync and isBTStackSvr flags, and may set up the Bluetooth helper. It then
 * fills the port list through InitCOMS and loads the command list. btnTest_Click writes each
 * command and blocks on waitForData, which com_OnRead sets when a reply holds a final result such
 * as OK or ERROR. The Bluetooth wizard blocks on events that the BTHelper callbacks set in the
 * same way.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using SerialNET;
using lanleVo;
using System.Threading;
using System.IO;
using System.Xml;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Diagnostics;

namespace PhoneTest
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Written before and after an exception's text in the output, so a failure during a test
        /// run stands out from the command log.
        /// </summary>
        private const string lineDelimiter = "\r\n___________________________________________________________________________\r\n";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.StatusBarPanel pnlOne;
		private System.Windows.Forms.StatusBarPanel pnlStatus;
		private System.Windows.Forms.StatusBarPanel pnlThree;
		private System.Windows.Forms.StatusBarPanel pnlVendor;
        private System.Windows.Forms.StatusBar stbMain;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.TextBox txtOutput;
		private System.Windows.Forms.ImageList imlGrid;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnDevMgr;
		private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.StatusBarPanel pnlFendetia;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnBTWiz;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnSelInput;
        private System.Windows.Forms.ListView lvwPorts;
        private System.Windows.Forms.ColumnHeader col1;
        private System.Windows.Forms.ColumnHeader col2;
        private System.Windows.Forms.ColumnHeader col3;

        /// <summary>
        /// Folder holding one text XML per culture, such as de-DE.xml. InitTextSettings builds the
        /// file name from currentCulture.
        /// </summary>
        private string textPath = Application.StartupPath + @"\Localization\PhoneTest\";
        /// <summary>
        /// Optional command list. ReadCommands replaces the atCommands defaults with its lines when
        /// the file can be read.
        /// </summary>
        private string atCommandFile = Application.StartupPath + @"\AT-Commands.txt";
        private string appName = "PhoneControl.NET PhoneTest";
        private bool isMRouter = false;
        private bool isFendetiaOS = false;
        private bool isActiveSync = false;
        private bool isBTStackSvr = false;
        /// <summary>
        /// Set once InquireBT has run, even if the inquiry timed out, so the wizard starts an
        /// inquiry only the first time it is used.
        /// </summary>
        private bool isInquired = false;
        /// <summary>
        /// Written by com_OnRead on each received chunk and read by btnTest_Click after each wait.
        /// It reflects only the latest chunk.
        /// </summary>
        private bool isError = false;
        /// <summary>
        /// Set by Escape in Form1_KeyDown and polled by the test loop between commands. It is
        /// cleared at the start of each run.
        /// </summary>
        private bool interrupt = false;
        /// <summary>
        /// 99 means no Bluetooth port has been seen yet. InitCOMS lowers it to the smallest port
        /// whose device name contains btport.
        /// </summary>
        private int firstBtPort = 99;
        /// <summary>
        /// Stays 99 unless a btport port numbered exactly firstBtPort + 1 is met after firstBtPort
        /// has been set.
        /// </summary>
        private int secondBtPort = 99;
        /// <summary>
        /// Largest btport port number found; 0 means none.
        /// </summary>
        private int lastBtPort = 0;
        /// <summary>
        /// Ports numbered above this are still listed, but they get image 0 and the unsupported
        /// hint, and btnTest_Click warns about them.
        /// </summary>
        private int maxCOM = 1024;
        /// <summary>
        /// Default rate. Only a -baud: argument with one of the listed rates changes it.
        /// </summary>
        private int baudrate = 19200; 

        private XmlDocument textXml = new XmlDocument();
        /// <summary>
        /// Stays null unless a Bluetooth stack process was found and its device is up. The wizard
        /// and Dispose test for null.
        /// </summary>
        private BTHelper btHelper = null;
        private BTDevice btDevice = null;
        /// <summary>
        /// Null until the first test. Each later test disposes the old Port and makes a new one.
        /// </summary>
        private Port com = null;
        private SerialNET.License license = new SerialNET.License();

        /// <summary>
        /// Parts of the assembly's full name split on commas. The constructor takes the
        /// PublicKeyToken part from it for pkt.
        /// </summary>
        private string[] assemblyInfo = 
            Assembly.GetExecutingAssembly().FullName.Split(",".ToCharArray());
        private string pkt = null;
        /// <summary>
        /// Joined with String.Concat and decrypted with pkt to give the license key when the first
        /// Port is created.
        /// </summary>
        private string[] lic = {"ENCRYPTED_LICENSE_KEY_PLACEHOLDER"};

        /// <summary>
        /// Manual-reset events. Each is Reset before a request, set by the matching callback, and
        /// waited on with a timeout, so a stale signal from an earlier request cannot end a new
        /// wait.
        /// </summary>
        private ManualResetEvent waitForInqry = new ManualResetEvent(false);
        private ManualResetEvent waitForDiscover = new ManualResetEvent(false); 
        private ManualResetEvent waitForConnect = new ManualResetEvent(false); 
        private ManualResetEvent waitForData = new ManualResetEvent(false); 

        private string preferredInPhoCo = null;
        private string forFendetiaOS = null;
        private string preferredInMRouter = null;
        private string unsupportedByPhoCo = null;
        private string comPort = null;
        private System.Windows.Forms.CheckBox checkBox1;
        /// <summary>
        /// Default command bodies. The test loop puts AT in front of each, so +CSCS\r is sent as
        /// AT+CSCS\r.
        /// </summary>
        private string[] atCommands = { "+CSCS\r", "+CRC\r", "+CLIP\r", "+CNMI\r", "+CMER\r" };
        /// <summary>
        /// Picks the text XML. A first command-line argument that is not a -baud: option replaces
        /// it.
        /// </summary>
        private string currentCulture = CultureInfo.CurrentCulture.Name;

		public Form1(string[] args)
		{
            // Only args[0] is read. For example -baud:57600 takes Substring(6) = 57600, which is
            // in the list, so baudrate becomes 57600. A value such as 300 matches no case and
            // leaves 19200.
            if (args.Length > 0)
            {
                if (args[0].ToLower().StartsWith("-baud:"))
                {
                    int rate = Int32.Parse(args[0].Substring(6));
                    switch (rate)
                    {
                        case 1200:
                        case 2400:
                        case 4800:
                        case 9600:
                        case 14400:
                        case 19200:
                        case 38400:
                        case 57600:
                        case 115200:
                        case 230400:
                            baudrate = rate;
                            break;
                    }
                }
                else
                {
                    currentCulture = args[0];
                }
            }

            // Both run before InitializeComponent and before any GetResString call. Without the
            // loaded XML, every text lookup would return the not-found marker.
            CheckPerformanceCounters();
            InitTextSettings();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Hint texts that InitCOMS writes into the third list column. They must be loaded
            // before InitCOMS runs at the end of the constructor.
            preferredInPhoCo = GetResString("strRecommendedPhoCo");
            forFendetiaOS = GetResString("strOnFendetia");
            preferredInMRouter = GetResString("strRecommendedmRouter");
            unsupportedByPhoCo = GetResString("strNotSupported");
            comPort = GetResString("strCOM");

            // For isMRouter and isBTStackSvr, a second, shorter process name is tried when the
            // first name finds nothing.
            Process[] processCollection = Process.GetProcessesByName("mRouterRuntime");

            isMRouter = processCollection.Length > 0;

            if (!isMRouter)
            {
                processCollection = Process.GetProcessesByName("mRoute~2");
                isMRouter = processCollection.Length > 0;
            }

            processCollection = Process.GetProcessesByName("wcescomm");

            isActiveSync = processCollection.Length > 0;

            processCollection = Process.GetProcessesByName("BtTray");

            isBTStackSvr = processCollection.Length > 0;

            if (!isBTStackSvr)
            {
                processCollection = Process.GetProcessesByName("BtStac~1");
                isBTStackSvr = processCollection.Length > 0;
            }

            // When DeviceUp returns 0, the wizard button is hidden. Otherwise the SPP, DUN and HSP
            // parts are initialised, and the four handlers are attached that release the wizard's
            // waits. Any exception hides the button and clears isBTStackSvr, but btHelper may
            // already hold the object.
            if (isBTStackSvr)
            {
                try
                {
                    btHelper = new BTHelper();

                    if (btHelper.DeviceUp() == 0)
                    {
                        MessageBox.Show(this, GetResString("msgBTNotRunning"), appName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnBTWiz.Visible = false;
                    }
                    else
                    {
                        btHelper.InitSPP();
                        btHelper.InitDUN();
                        btHelper.InitHSP();

                        btHelper.InquiryComplete += new BTHelper.InquiryCompleteHandler(
                            btHelper_InquiryComplete);

                        btHelper.Discovery += new BTHelper.DiscoveryEventHandler(
                            btHelper_Discovery);

                        btHelper.SPPStateChange += new BTHelper.SPPStateChangeHandler(
                            btHelper_SPPStateChange);

                        btHelper.DUNStateChange += new BTHelper.SPPStateChangeHandler(
                            btHelper_DUNStateChange);

                        btnBTWiz.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    btnBTWiz.Visible = false;
                    isBTStackSvr = false;
                    MessageBox.Show(this, "BTInit:\n" + ex.ToString(), appName, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            // The user's answer sets isFendetiaOS in either branch. In the isMRouter branch a Yes
            // also writes to the fifth status panel and checks that the runtime registry key
            // exists, only to show an information message if it is missing.
            if (isMRouter)
            {
                DialogResult result = MessageBox.Show(this,
                    GetResString("msgmRouter"),
                    appName, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    isFendetiaOS = true;
                    // Panel 4 is pnlFendetia, the fifth panel added to stbMain.
                    stbMain.Panels[4].Text = "FendetiaOS";

                    RegistryKey LocalMachine = Registry.LocalMachine;
                    RegistryKey ValteVanRunTime =
                        LocalMachine.OpenSubKey(@"SOFTWARE\Fendetia\ValteVanRunTime");

                    if (ValteVanRunTime == null)
                    {
                        MessageBox.Show(this, GetResString("msgFendetiaRuntime"),
                                appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                DialogResult result = MessageBox.Show(this, GetResString("msgMoto"), 
                    appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    isFendetiaOS = true;
                }
            }

            // Takes the value after = in the PublicKeyToken part of the assembly name. Trim strips
            // spaces and any letter a from both ends of it. pkt stays null if no such part exists.
            foreach (string text in assemblyInfo)
            {
                if (text.Trim().StartsWith("PublicKeyToken"))
                {
                    string[] pktAssembly = text.Split("=".ToCharArray());

                    if (pktAssembly.Length == 2)
                    {
                        pkt = pktAssembly[1].Trim("a ".ToCharArray());
                    }
                }
            }

            // isFendetiaOS and isMRouter must be set before InitCOMS, because the port hints depend
            // on them.
            InitCOMS();
            ReadCommands();
            // The third status panel shows the rate that will be used for the test.
            stbMain.Panels[2].Text = baudrate.ToString();
        }

        /// <summary>
        /// Rebuilds the port list from the SERIALCOMM registry map, then adds Bluetooth ports found
        /// under the Applications registry key, then writes hint texts and icons. Any exception,
        /// including a missing SERIALCOMM key, ends the scan with an error message, and the list
        /// keeps whatever was added so far.
        /// </summary>
        public void InitCOMS()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey COMs =
                    LocalMachine.OpenSubKey(@"Hardware\Devicemap\Serialcomm");

                // Value names are device paths and the values are port names such as COM4.
                string[] strCOMList = COMs.GetValueNames();

                ListViewItem item = null;

                // Only the list is cleared. firstBtPort, secondBtPort and lastBtPort keep their
                // values from earlier scans on a refresh.
                lvwPorts.Items.Clear();

                foreach (string strCOM in strCOMList)
                {
                    string sCOM = COMs.GetValue(strCOM).ToString();

                    string s = null;
                    int com = 0;
                    char[] sa = sCOM.ToCharArray();

                    // Drops one trailing non-digit, so a value such as COM4 followed by a stray
                    // character still parses as 4.
                    if(sa[sa.Length - 1] < '0' || sa[sa.Length - 1] > '9')
                        sCOM = sCOM.Substring(0, sCOM.Length - 1);

                    try
                    {
                        // COM12 gives Substring(3) = 12. If the parse fails, com stays 0 and the
                        // entry is skipped.
                        com = Int32.Parse(sCOM.Substring(3), NumberStyles.AllowTrailingWhite);
                    }
                    catch(Exception) {}

                    if(com != 0)
                    {
                        // Image 0 marks ports above maxCOM. Every later icon change checks for
                        // ImageIndex 0, so this mark is never replaced.
                        if(com > maxCOM)
                        {
                            item = lvwPorts.Items.Add(
                                comPort + com, 0);
                            s = unsupportedByPhoCo;
                        }
                        else
                        {
                            item = lvwPorts.Items.Add(sCOM);
                        }

                        item.SubItems.Add(strCOM.Replace(@"\Device\", ""));

                        // First/second/last tracking depends on the order of the registry values.
                        // btport ports 4 then 5 give first 4, second 5, last 5. The order 5 then 4
                        // gives first 4 and leaves second at 99, because 4 is not first + 1 when
                        // it is seen.
                        if (strCOM.ToLower().IndexOf("btport") > -1)
                        {
                            if(com < firstBtPort)
                                firstBtPort = com;
                            if(com == firstBtPort + 1)
                                secondBtPort = com;
                            if(com > lastBtPort)
                                lastBtPort = com;
                            
                            if(item.ImageIndex != 0)
                                item.ImageIndex = 3;
                        }

                        // The checks run in order, so a later match wins. A name with both serial
                        // and modem ends with image 6. bthmodem is excluded from the last check
                        // because it also contains modem.
                        if (strCOM.ToLower().IndexOf("bthmodem") > -1 && item.ImageIndex != 0)
                            item.ImageIndex = 7;

                        if (strCOM.ToLower().IndexOf("ircomm") > -1 && item.ImageIndex != 0)
                            item.ImageIndex = 5;

                        if (strCOM.ToLower().IndexOf("serial") > -1 && item.ImageIndex != 0)
                            item.ImageIndex = 4;

                        if (strCOM.ToLower().IndexOf("modem") > -1 && 
                            strCOM.ToLower().IndexOf("bthmodem") == -1 && item.ImageIndex != 0)
                                item.ImageIndex = 6;

                        // Third column: the unsupported text for ports above maxCOM, otherwise
                        // null here and possibly filled by the hint loop below.
                        item.SubItems.Add(s);
                    }
                }

                COMs.Close();

                //
                // Possible BT Endpoints
                //
                COMs = LocalMachine.OpenSubKey(@"Software\Widcomm\BTConfig\Applications");

                if (COMs != null)
                {
                    // The wizard button is enabled only when this key exists and the Bluetooth
                    // helper was created.
                    btnBTWiz.Enabled = btHelper != null;
                    strCOMList = COMs.GetSubKeyNames();

                    foreach (string strCOM in strCOMList)
                    {
                        RegistryKey COMApp = COMs.OpenSubKey(strCOM);
                        // Convert.ToInt32 of a missing value gives 0, so entries without UUID are
                        // skipped. Only entries whose UUID is 4355 are considered.
                        int uuid = System.Convert.ToInt32(COMApp.GetValue("UUID"));

                        if (uuid == 4355)
                        {
                            int portNumber = System.Convert.ToInt32(
                                COMApp.GetValue("ComPortNumber"));

                            // A port already in the list from SERIALCOMM is not added again.
                            // portNumber is zeroed on the first text match.
                            if (portNumber > 0)
                            {
                                for (int i = 0; i < lvwPorts.Items.Count; i++)
                                {
                                    if (lvwPorts.Items[i].Text.Equals(comPort + portNumber))
                                    {
                                        portNumber = 0;
                                        break;
                                    }
                                }

                                if (portNumber > 0)
                                {
                                    item = lvwPorts.Items.Add(comPort + portNumber);
                                    item.SubItems.Add(COMApp.GetValue(
                                        "Name").ToString());

                                    if (isFendetiaOS)
                                    {
                                        item.SubItems.Add(preferredInPhoCo + forFendetiaOS);
                                    }
                                }
                            }
                        }
                        COMApp.Close();
                    }
                    COMs.Close();
                }


                    // A hint is set only where the hint column is still empty, so an earlier hint
                    // is never replaced. Without Fendetia, COM<firstBtPort> gets the mRouter hint
                    // and COM<secondBtPort> gets the PhoneControl hint.
                    for(int i = 0; i < lvwPorts.Items.Count; i++)
                {
                    // With isFendetiaOS, the highest btport port is marked as preferred for
                    // PhoneControl. For example, btport ports 3 to 6 give COM6 this hint when its
                    // hint column is still empty.
                    if (lvwPorts.Items[i].Text.Equals(comPort + lastBtPort) && isFendetiaOS && 
                        lvwPorts.Items[i].SubItems[2].Text == "")
                    {
                        lvwPorts.Items[i].SubItems[2].Text = preferredInPhoCo + forFendetiaOS;
                        if (lvwPorts.Items[i].ImageIndex != 0)
                            lvwPorts.Items[i].ImageIndex = 1;
                    }

                    // Runs after the check above for the same item. When lastBtPort equals
                    // firstBtPort and isFendetiaOS is set, the earlier hint already fills the
                    // column and this one is skipped.
                    if (lvwPorts.Items[i].Text.Equals(comPort + firstBtPort) && isMRouter 
                        && lvwPorts.Items[i].SubItems[2].Text == "")
                    {
                        lvwPorts.Items[i].SubItems[2].Text = preferredInMRouter;
                        if (lvwPorts.Items[i].ImageIndex != 0)
                            lvwPorts.Items[i].ImageIndex = 2;
                    }

                    if (lvwPorts.Items[i].Text.Equals(comPort + secondBtPort) && !isFendetiaOS 
                        && lvwPorts.Items[i].SubItems[2].Text == "")
                    {
                        lvwPorts.Items[i].SubItems[2].Text = preferredInPhoCo;
                        if (lvwPorts.Items[i].ImageIndex != 0)
                            lvwPorts.Items[i].ImageIndex = 1;
                    }
                }

                lvwPorts.View = View.Details;
                // Sorting compares item text as strings, so COM10 comes before COM2.
                lvwPorts.Sort();
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, GetResString("msgExInitComs") + ex.ToString(), 
                    appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // The Bluetooth helper is disposed here. The serial port is released in
                // Form1_Closing.
                if(btHelper != null)
                    btHelper.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PhoneTest.Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.imlGrid = new System.Windows.Forms.ImageList(this.components);
            this.stbMain = new System.Windows.Forms.StatusBar();
            this.pnlOne = new System.Windows.Forms.StatusBarPanel();
            this.pnlStatus = new System.Windows.Forms.StatusBarPanel();
            this.pnlThree = new System.Windows.Forms.StatusBarPanel();
            this.pnlVendor = new System.Windows.Forms.StatusBarPanel();
            this.pnlFendetia = new System.Windows.Forms.StatusBarPanel();
            this.btnTest = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.btnDevMgr = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnBTWiz = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSelInput = new System.Windows.Forms.Button();
            this.lvwPorts = new System.Windows.Forms.ListView();
            this.col1 = new System.Windows.Forms.ColumnHeader();
            this.col2 = new System.Windows.Forms.ColumnHeader();
            this.col3 = new System.Windows.Forms.ColumnHeader();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVendor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFendetia)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(628, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Please select an COM port and click on \"Test\" or click Close to leave this appli" +
                "cation. ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imlGrid
            // 
            this.imlGrid.ImageSize = new System.Drawing.Size(16, 16);
            this.imlGrid.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlGrid.ImageStream")));
            this.imlGrid.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // stbMain
            // 
            this.stbMain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.stbMain.Location = new System.Drawing.Point(0, 546);
            this.stbMain.Name = "stbMain";
            this.stbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                        this.pnlOne,
                                                                                        this.pnlStatus,
                                                                                        this.pnlThree,
                                                                                        this.pnlVendor,
                                                                                        this.pnlFendetia});
            this.stbMain.ShowPanels = true;
            this.stbMain.Size = new System.Drawing.Size(644, 20);
            this.stbMain.TabIndex = 11;
            // 
            // pnlOne
            // 
            this.pnlOne.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.pnlOne.Text = "Status:";
            this.pnlOne.Width = 49;
            // 
            // pnlStatus
            // 
            this.pnlStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.pnlStatus.Text = "...";
            this.pnlStatus.Width = 269;
            // 
            // pnlThree
            // 
            this.pnlThree.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.pnlThree.Width = 10;
            // 
            // pnlVendor
            // 
            this.pnlVendor.Width = 200;
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Enabled = false;
            this.btnTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnTest.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnTest.Location = new System.Drawing.Point(532, 112);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(104, 24);
            this.btnTest.TabIndex = 1;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtOutput.ForeColor = System.Drawing.Color.Black;
            this.txtOutput.Location = new System.Drawing.Point(12, 288);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(508, 252);
            this.txtOutput.TabIndex = 13;
            this.txtOutput.Text = "";
            this.txtOutput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtOutput_KeyUp);
            this.txtOutput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOutput_KeyPress);
            // 
            // btnDevMgr
            // 
            this.btnDevMgr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDevMgr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDevMgr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnDevMgr.Location = new System.Drawing.Point(532, 176);
            this.btnDevMgr.Name = "btnDevMgr";
            this.btnDevMgr.Size = new System.Drawing.Size(104, 24);
            this.btnDevMgr.TabIndex = 3;
            this.btnDevMgr.Text = "Device manager";
            this.btnDevMgr.Click += new System.EventHandler(this.btnDevMgr_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(532, 240);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(104, 24);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clear output";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnRefresh.Location = new System.Drawing.Point(532, 144);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(104, 24);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnBTWiz
            // 
            this.btnBTWiz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBTWiz.Enabled = false;
            this.btnBTWiz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBTWiz.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnBTWiz.Location = new System.Drawing.Point(532, 208);
            this.btnBTWiz.Name = "btnBTWiz";
            this.btnBTWiz.Size = new System.Drawing.Size(104, 24);
            this.btnBTWiz.TabIndex = 4;
            this.btnBTWiz.Text = "Bluetooth Wizard";
            this.btnBTWiz.Click += new System.EventHandler(this.btnBTWiz_Click);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.btnSelInput);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(790, 108);
            this.panel3.TabIndex = 17;
            // 
            // btnSelInput
            // 
            this.btnSelInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelInput.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelInput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSelInput.Location = new System.Drawing.Point(738, 78);
            this.btnSelInput.Name = "btnSelInput";
            this.btnSelInput.Size = new System.Drawing.Size(28, 20);
            this.btnSelInput.TabIndex = 3;
            this.btnSelInput.Text = "...";
            // 
            // lvwPorts
            // 
            this.lvwPorts.AllowColumnReorder = true;
            this.lvwPorts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwPorts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.col1,
                                                                                       this.col2,
                                                                                       this.col3});
            this.lvwPorts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lvwPorts.ForeColor = System.Drawing.Color.Black;
            this.lvwPorts.FullRowSelect = true;
            this.lvwPorts.GridLines = true;
            this.lvwPorts.HideSelection = false;
            this.lvwPorts.Location = new System.Drawing.Point(12, 112);
            this.lvwPorts.MultiSelect = false;
            this.lvwPorts.Name = "lvwPorts";
            this.lvwPorts.Size = new System.Drawing.Size(508, 172);
            this.lvwPorts.SmallImageList = this.imlGrid;
            this.lvwPorts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwPorts.TabIndex = 18;
            this.lvwPorts.View = System.Windows.Forms.View.Details;
            this.lvwPorts.SelectedIndexChanged += new System.EventHandler(this.lvwPorts_SelectedIndexChanged);
            this.lvwPorts.DoubleClick += new System.EventHandler(this.lvwPorts_DoubleClick);
            // 
            // col1
            // 
            this.col1.Text = "Port";
            // 
            // col2
            // 
            this.col2.Text = "Name";
            this.col2.Width = 120;
            // 
            // col3
            // 
            this.col3.Text = "Hint";
            this.col3.Width = 400;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.Location = new System.Drawing.Point(536, 288);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(100, 24);
            this.checkBox1.TabIndex = 19;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(644, 566);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.lvwPorts);
            this.Controls.Add(this.btnBTWiz);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnDevMgr);
            this.Controls.Add(this.stbMain);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.panel3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Text = "PhoneControl.NET Phone Test";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVendor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFendetia)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Mono ends the program on an exception in a handler; .NET shows it in this dialog.
			Application.ThreadException += new ThreadExceptionEventHandler(ShowThreadException);
			// Any exception thrown in the constructor, such as a bad -baud: number, happens before
			// Run and is not routed to ShowThreadException.
			Application.Run(new Form1(args));
		}

		private static void ShowThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Abort in the dialog ends the application. Continue returns to the message loop.
			if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
				Application.Exit();
		}

        /// <summary>
        /// Returns the text for a resource id from the loaded XML. Literal \n sequences in the XML
        /// become CR LF. A missing id, or any exception during lookup, gives the not-found marker
        /// instead of null, so callers can always use the result.
        /// </summary>
        private string GetResString(string textString)
        {
            try
            {
                string resString = GetTextFromXml(textString);
                
                if(resString != null)
                    resString = resString.Replace("\\n", "\r\n");
                else
                    resString = "{-- ResString not found --}";
    
                return resString;
            }
            catch(Exception) 
            {
                return "{-- ResString not found --}";
            }
        }

        /// <summary>
        /// Returns the text which belongs to an id
        /// </summary>
        /// <param name="text">
        /// The XML-Id of a text
        /// </param>
        /// <returns>
        /// The text or <code>null</code> if id not found
        /// </returns>
        private string GetTextFromXml(string text)
        {
            string s = null;
            // The id is placed into the XPath between single quotes. An id with an apostrophe
            // makes the expression invalid and SelectSingleNode throws, which GetResString turns
            // into the marker. The first matching Text element in document order wins.
            XmlNode xmlNode = textXml.SelectSingleNode(String.Format("//Text[@id='{0}']", text));
            if (xmlNode != null)
            {
                s = xmlNode.InnerText;
            }
            return s;
        }

        /// <summary>
        /// Opens the selected port, runs every command line, and logs the exchange. It runs on the
        /// UI thread and keeps the form responsive only through the Application.DoEvents calls
        /// between commands.
        /// </summary>
        private void btnTest_Click(object sender, System.EventArgs e)
        {
            if(lvwPorts.SelectedIndices.Count == 0)
                return;

            this.Cursor = Cursors.WaitCursor;

            btnTest.Enabled = false;
            btnRefresh.Enabled = false;

            stbMain.Panels[1].Text = "...";

            // Item text is a port name such as COM7, so Substring(3) gives 7.
            string input = lvwPorts.SelectedItems[0].Text;
            
            if(input != "")
            {
                int opened = 0;
                string reply = ""; 
                int comNo = Convert.ToInt32(input.Substring(3));

                // This is only a warning. The test goes on with the large port number.
                if(comNo > maxCOM)
                {
                    MessageBox.Show(String.Format(GetResString("msgMaxCom"), maxCOM), GetResString("strAttention"));
                }

                // The old port is disabled and disposed before the new Port is created, so the
                // device is released first.
                if(com != null)
                {
                    com.Enabled = false;
                    com.Dispose();
                    com = new Port();
                }
                else
                {
                    com = new Port();


                    // The license key is derived only once, when the first Port object is created.
                    license.LicenseKey = VelmeLix.NET.Crypting.DecryptString(String.Concat(lic), pkt);
                }

                com.ComPort = comNo;
                com.BaudRate = baudrate;
                // This runs on every click; the handler is taken off first, so it is attached once.
                com.OnRead -= new OnRead(com_OnRead);
                com.OnRead += new OnRead(com_OnRead);

                // 1 means opened, 0 means the port does not exist, 2 means it is in use. Only
                // those two exception messages change the value, so any other failure leaves 1 and
                // the test goes ahead.
                opened = 1;

                try
                {
                    com.Enabled = true;
                }
                catch(Exception ex)
                {
                    switch(ex.Message)
                    {
                        case "Port does not exist":
                            opened = 0;
                            break;

                        case "Port in use":
                            opened = 2;
                            break;
                    }

                }

                // A fixed half-second pause after opening, taken in every case before the outcome
                // is checked.
                Thread.Sleep(500);

                if(opened == 1)
                {
                    // Eight data bits, one stop bit, no parity and no handshake. The 6000 ms
                    // timeout matches the wait used for each reply below.
                    com.EndTrigger = "\r\n";
                    com.ByteSize = 8;
                    com.StopBits = StopBits.one;
                    com.Parity = Parity.none;
                    com.Handshake = Handshake.none;
                    com.Timeout = 6000;
                    // Both buffers are emptied so that leftover data cannot end the wait on the
                    // first command.
                    com.Purge(true, true);

                    stbMain.Panels[1].Text = GetResString("strPortAvailable");
                    Application.DoEvents();
                    interrupt = false;

                    try
                    {
                        SetOutput("\r\n[~~~~~~~~~~~~~~~~~~~~~~START~~~~~~~~~~~~~~~~~~~~~~~~~]\r\n");
                        SetOutput("COM port: " + comNo.ToString() + "\r\n");

                        // A line may hold several commands separated by semicolons. Each part gets
                        // the AT prefix and a trailing CR, so +CMGF=1;+CMGL sends AT+CMGF=1\r and
                        // then AT+CMGL\r. The check only skips lines made entirely of spaces.
                        foreach (string commandLine in atCommands)
                        {
                            if(commandLine.Trim(" ".ToCharArray()) != "")
                            {
                                string[] sequence = commandLine.Split(";".ToCharArray());

                                int cmdCount = 0;

                                foreach(string command in sequence)
                                {
                                    waitForData.Reset();

                                    reply = "AT" + command;

                                    if(reply.EndsWith("\r") == false)
                                        reply += "\r";

                                    SetOutput(reply);
                                    com.Write(reply);

                                    // The wait ends when com_OnRead sees a final result or after 6
                                    // seconds. After a timeout the loop still goes on with the
                                    // next part.
                                    if(waitForData.WaitOne(6000, true) == false)
                                        SetOutput("\r\n*** Timeout ***\r\n");

                                    // Only an error on the first part stops the rest of its line.
                                    // isError is not cleared before a command, so after a timeout
                                    // it still holds the result of the previous reply.
                                    if(isError == true && cmdCount == 0)
                                        break;

                                    cmdCount++;
                                    // Lets the form handle keys here, so an Escape press can set
                                    // interrupt before the next part is sent.
                                    Application.DoEvents();

                                    if(interrupt == true)
                                        break;
                                }

                                SetOutput(" ------------------------------------------------------------------ \r\n");
                                
                                if(interrupt == true)
                                {
                                    SetOutput("\r\n*** Interrupted ***\r\n");
                                    break;
                                }
                            }
                        }

                        SetOutput("\r\n[~~~~~~~~~~~~~~~~~~~~~~~END~~~~~~~~~~~~~~~~~~~~~~~~~~]\r\n");
                    }
                    catch(Exception ex)
                    {
                        SetOutput(lineDelimiter + ex.ToString() + lineDelimiter);
                        stbMain.Panels[1].Text = GetResString("strNoResponse");
                        MessageBox.Show(this, stbMain.Panels[1].Text, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // The absent or occupied status is both shown in a dialog and logged.
                    if(opened == 0)
                    {
                        stbMain.Panels[1].Text = GetResString("strPortAbsent");
                    }
                    else if(opened == 2)
                    {
                        stbMain.Panels[1].Text = GetResString("strPortOccupied");
                    }

                    MessageBox.Show(this, stbMain.Panels[1].Text, appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    WriteLog(stbMain.Panels[1].Text);
                }
            }

            // The buttons are enabled again and the cursor restored on every path that reaches the
            // end of the method.
            btnTest.Enabled = true;
            btnRefresh.Enabled = true;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs after the constructor, so the designer's English captions are replaced by the
        /// loaded texts.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            btnBTWiz.Text = GetResString("btnBTWiz");
            btnTest.Text = GetResString("btnTest");
            btnRefresh.Text = GetResString("btnRefresh");
            btnDevMgr.Text = GetResString("btnDevMgr");
            btnClear.Text = GetResString("btnClear");
            label1.Text = GetResString("lblText");
            col1.Text = GetResString("strPort");
            col2.Text = GetResString("strName");
            col3.Text = GetResString("strHint");
            stbMain.Panels[0].Text = GetResString("strStatus");
        }

        /// <summary>
        /// With checkBox1 checked, line ends are made visible: OK\r\n becomes
        /// OK&lt;cr&gt;&lt;lf&gt;\r\n. Otherwise CR LF and a lone CR both end up as CR LF, so
        /// AT+CSCS\r shows as AT+CSCS\r\n. A lone LF is left as it is. Each chunk is then appended
        /// to the box and the log.
        /// </summary>
        private void SetOutput(string text)
        {
            string sOut = text;

            if(checkBox1.Checked)
            {
                sOut = sOut.Replace("\r", "<cr>");
                sOut = sOut.Replace("\n", "<lf>\r\n");
            }
            else
            {
                sOut = sOut.Replace("\r\n", "\r");
                sOut = sOut.Replace("\r", "\r\n");
            }

            txtOutput.AppendText(sOut);
            WriteLog(sOut);
        }

        // The port's thread and the UI thread both log; one call at a time opens the file.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void WriteLog(string logEntry)
        {
            // The path is relative, so the log is written to the current working directory.
            // OpenOrCreate plus the seek to the end appends to an existing log.
            FileStream fileStream = new
                System.IO.FileStream("PhoneTestLog.txt", System.IO.FileMode.OpenOrCreate,
                System.IO.FileAccess.ReadWrite);

            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.BaseStream.Seek(0, SeekOrigin.End);
            // Each entry starts with the local time in the current culture's default format,
            // followed by a tab.
            string s = string.Format("{0}\t{1}\r\n",
                System.DateTime.Now.ToString(), logEntry);

            streamWriter.Write(s);
            streamWriter.Flush();
            streamWriter.Close();
        }

        /// <summary>
        /// Called by the Port with received data. A chunk ending in CR gets an LF, so OK\r becomes
        /// OK\r\n and matches the OK\r\n test below. isError and the end-of-reply test look only at
        /// this one chunk.
        /// </summary>
        private void com_OnRead(string Data)
        {
            if(Data != null)
            {
                if(Data.EndsWith("\r"))
                    Data += "\n";

                SetOutput(Data);

                if (Data.IndexOf("ERROR") > -1)
                {
                    isError = true;
                }
                else
                {
                    isError = false;
                }

                // Final results, plus the > prompt, end the wait in btnTest_Click. Any other text,
                // such as an unsolicited line, is only logged.
                if (Data.IndexOf("OK\r\n") > -1 || 
                    Data.IndexOf("> ") > -1 || 
                    Data.IndexOf("ERROR\r\n") > -1 || 
                    Data.IndexOf("+CME ERROR:") > -1 || 
                    Data.IndexOf("NO DIALTONE\r\n") > -1 || 
                    Data.IndexOf("NO CARRIER\r\n") > -1 || 
                    Data.IndexOf("NO ANSWER\r\n") > -1)
                {
                    waitForData.Set();
                }
            }
        }

        private void lvwPorts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A test becomes possible once any item has been selected.
            btnTest.Enabled = true;
        }

        private void btnDevMgr_Click(object sender, System.EventArgs e)
        {

            try
            {
                ProcessStartInfo info = new ProcessStartInfo();
                Process p = new Process();

                // UseShellExecute must be false for the EnvironmentVariables set on info to take
                // effect. The two variables ask Device Manager to show non-present devices and
                // details.
                info.FileName = "mmc";
                info.Arguments = @"%systemroot%\system32\devmgmt.msc";
                info.EnvironmentVariables.Add("DEVMGR_SHOW_NONPRESENT_DEVICES", "1");
                info.EnvironmentVariables.Add("DEVMGR_SHOW_DETAILS", "1");
                info.UseShellExecute = false;

                p.StartInfo = info;
                p.Start();
            }
            catch(Exception)
            {
                MessageBox.Show(this, GetResString("msgNoDevManager"), 
                    appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            txtOutput.Text = "";
        }

        private void lvwPorts_DoubleClick(object sender, EventArgs e)
        {
            // A double-click runs the same handler as the Test button.
            InvokeOnClick(btnTest, e);
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            InitCOMS();
        }

        /// <summary>
        /// Blocks the UI thread for up to 20 seconds, until btHelper_InquiryComplete sets the
        /// event.
        /// </summary>
        private void InquireBT()
        {
            waitForInqry.Reset();
            btHelper.StartInquiry();
            waitForInqry.WaitOne(20000, false);
            isInquired = true;
        }

        /// <summary>
        /// Runs the inquiry once, lets the user pick a device, finds its services, and connects to
        /// SPP or DUN to learn the COM port number the stack assigns. It then selects that port in
        /// the list, tells the user, and disconnects again.
        /// </summary>
        private void btnBTWiz_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            stbMain.Panels[1].Text = GetResString("strDiscoverBTDevices");
            Application.DoEvents();

            if (!isInquired)
            {
                InquireBT();
            }

            string[] btTexts =
                {
                    GetResString("strBTWizCaption"),
                    GetResString("strOK"),
                    GetResString("strCancel"),
                    GetResString("strBTWizLabel"),
                    GetResString("strDevice"),
                    GetResString("strType")
                };

            frmBTManager frmBTMgr = new frmBTManager(btTexts);
            frmBTMgr.ShowDialog(this);
            // The device is read before Close. A cancelled dialog leaves it null and skips the
            // rest.
            btDevice = frmBTMgr.SelectedDevice;
            frmBTMgr.Close();

            if (btDevice != null)
            {
                this.Cursor = Cursors.WaitCursor;

                stbMain.Panels[1].Text = GetResString("strDiscoverBTSvcs");
                Application.DoEvents();
                // Waits up to 20 seconds for btHelper_Discovery. After a timeout, BTServices may
                // still be empty, which leads to the no-services message.
                waitForDiscover.Reset();
                btHelper.GetServices(btDevice);
                waitForDiscover.WaitOne(20000, false);

                if (btDevice.BTServices.Count > 0)
                {
                    BTService scanSvc = btDevice.FindService(BTHelper.GuidSPP);

                    // DUN is used on Fendetia, or when the device offers no SPP service.
                    if (isFendetiaOS || scanSvc == null)
                        scanSvc = btDevice.FindService(BTHelper.GuidDUN);

                    if (scanSvc != null)
                    {
                        stbMain.Panels[1].Text = String.Format(
                            GetResString("strConnectTo"), scanSvc.Name);
                        waitForConnect.Reset();

                        if (scanSvc.Guid.Equals(BTHelper.GuidSPP))
                        {
                            btHelper.SPPConnect(btDevice);
                        }
                        else
                        {
                            btHelper.DUNConnect(btDevice);
                        }

                        // Either connect call is answered through waitForConnect, because both
                        // state-change handlers set it. GetApplicationState then fills OpParam for
                        // the chosen service.
                        waitForConnect.WaitOne(20000, false);
                        btHelper.GetApplicationState(btDevice, scanSvc.Name);
                        
                        // OpParam is used as the port number. For example, 8 selects the item COM8
                        // and is later passed as a short to the matching disconnect call.
                        if (scanSvc.OpParam != 0)
                        {
                            foreach (ListViewItem item in lvwPorts.Items)
                            {
                                if (item.Text.Equals(comPort + scanSvc.OpParam))
                                {
                                    item.Selected = true;
                                }
                            }

                            MessageBox.Show(
                                this,
                                String.Format(GetResString("msgUsePort"),
                                comPort,
                                scanSvc.OpParam), 
                                appName,
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Information);

                            stbMain.Panels[1].Text = GetResString("strDisconnecting");

                            if (scanSvc.Guid.Equals(BTHelper.GuidSPP))
                            {
                                btHelper.SPPDisconnect((short)scanSvc.OpParam);
                            }
                            else
                            {
                                btHelper.DUNDisconnect((short)scanSvc.OpParam);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, GetResString("msgPortNotFound"), 
                                appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this,  GetResString("msgNoSPPDUN"),
                            appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(this, GetResString("msgNoServices"), 
                        appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            
            this.Cursor = Cursors.Default;
            stbMain.Panels[1].Text = "";
        }

        /// <summary>
        /// Reads the whole command file and splits it on LF only, so lines from a CR LF file keep
        /// their CR. That CR is already the terminator the test loop needs. Returns false, and
        /// keeps the defaults, when the file cannot be read.
        /// </summary>
        private bool ReadCommands()
        {
            try
            {
                StreamReader sr = new StreamReader(atCommandFile, Encoding.Default);
                string commands = sr.ReadToEnd();
                
                if(commands != null)
                    atCommands = commands.Split("\n".ToCharArray());

                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        #region Callbacks
        /// <summary>
        /// Each Bluetooth callback ignores its arguments and only sets the event that the matching
        /// wait in InquireBT or btnBTWiz_Click is blocked on.
        /// </summary>
        private void btHelper_InquiryComplete(int status, int devicesFound)
        {
            waitForInqry.Set();
        }

        private void btHelper_Discovery(BTDevice device, int services, int result)
        {
            waitForDiscover.Set();
        }

        private void btHelper_SPPStateChange(BTDevice device, short Port, int Connected)
        {
            waitForConnect.Set();
        }

        private void btHelper_DUNStateChange(BTDevice device, short Port, int Connected)
        {
            waitForConnect.Set();
        }
        #endregion

        /// <summary>
        /// Disabling before Dispose mirrors what btnTest_Click does when it replaces the port.
        /// </summary>
        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(com != null)
            {
                com.Enabled = false;
                com.Dispose();
            }
        }

        /// <summary>
        /// Tries the file for currentCulture, then en-EN.xml. With neither file present, a fatal
        /// message is shown and Application.Exit is called. Both lookups use the same folder,
        /// textPath.
        /// </summary>
        private void InitTextSettings()
        {
            string filename = currentCulture + ".xml";

            if (!File.Exists(textPath + filename))
            {
                currentCulture = "en-EN";
                filename = currentCulture + ".xml";
                
                if (!File.Exists(textPath + filename))
                {
                    string fatalErrorMessage = "Fatal error:\r\n\r\nThere is no valid text " + 
                        "file available.\nPlease check your installation!";

                    MessageBox.Show(fatalErrorMessage, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            }
                
            try
            {
                // With no resolver, loading does not fetch external resources that the XML refers
                // to.
                textXml.XmlResolver = null;
                textXml.Load(textPath + filename);
            }
            catch (Exception ex)
            {
                // An exception whose Source is System.Xml is reported as bad XML content. Any
                // other exception, such as a read error, gets the general load message.
                if (ex.Source.ToLower() == "system.xml")
                {
                    MessageBox.Show(this, filename + string.Format("The content of the XML file is misspelled." + 
                        "\nFailure:\n\n{0}", ex.Message), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show( this, string.Format("Cannot load text file!\nFailure:" + 
                        "\n\n{0}", ex.Message), appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Application.Exit();
            }
        }

        private void txtOutput_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void txtOutput_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole output, and Handled stops further processing of the key.
            if(e.KeyCode == Keys.A && e.Control == true)
            {
                txtOutput.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the key with write access through CreateSubKey, which also creates it if missing.
        /// When the Disable Performance Counters value is non-zero, it offers to set it to 0. Any
        /// failure, such as lacking rights or a value that is not an int, is ignored. It runs
        /// before the constructor's process lookups.
        /// </summary>
        private static void CheckPerformanceCounters()
        {
            try
            {
                RegistryKey srv =
                    Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\PerfProc\Performance");

                if (srv != null)
                {
                    object disabled = srv.GetValue("Disable Performance Counters");

                    if (disabled != null && (int)disabled != 0)
                    {
                        string errorMessage = "Your Performance Counters are disabled!!" + 
                            "\r\nThis will cause PhoneControl.NET not to run and you'll get an error dialog at startup!" + 
                            "\r\n\r\nDo you want to correct this setting now?";

                        DialogResult result = MessageBox.Show(errorMessage, "Warning",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (result == DialogResult.Yes)
                        {
                            srv.SetValue("Disable Performance Counters", 0);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape even when a child control has focus. The
            // test loop only notices it during its DoEvents call.
            if(e.KeyCode == Keys.Escape)
                interrupt = true;
        }
	}
}
