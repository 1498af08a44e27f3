/*
 * Wraps a Bluetooth stack's COM server for .NET callers, together with enums that give names to
 * the stack's numeric codes. BTHelper's constructor creates the manager object, initializes it,
 * reuses it as the GAP interface and advises a BTGapSink on it for GAP events. The sink callbacks
 * update BTDevice and BTService objects and then raise this class's own events. Callers must call
 * InitSPP or InitDUN before the matching connect or disconnect methods, and must call GetServices
 * and wait for Discovery before connecting, because connecting looks up a discovered service.
 * Dispose unadvises the sink and terminates the manager.
 */
using System;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using BTSTACKSERVERLib;

namespace lanleVo
{
    /// <summary>
    /// An int from the stack casts to any of these enums even when no member has that value; the
    /// result is then an unnamed value, not an error.
    /// </summary>
    public enum BTEventType : int
    {
        OpenConfirm = 12
    }
    /// <summary>
    /// The values jump from 6 to 31, so 7 through 30 cast to unnamed members.
    /// </summary>
    public enum BTMajorDevClass : int
    {
        Misc = 0,
        Computer = 1,
        Phone = 2,
        Network = 3,
        AudioVideo = 4,
        Peripheral = 5,
        Imaging = 6,
        Uncategorized = 31
    }
    /// <summary>
    /// 3 and 17 have no member here, so those raw values print as plain numbers.
    /// </summary>
    public enum BTMinorDevClassAudioVideo : int
    {
        Unclassified = 0,
        Headset = 1,
        Handsfree = 2,
        Microphone = 4,
        Loudspeaker = 5,
        Headphones = 6,
        PortableAudio = 7,
        CarAudio = 8,
        SettopBox = 9,
        HiFiAudio = 10,
        VCR = 11,
        VideoCamera = 12,
        Camcorder = 13,
        VideoMonitor = 14,
        VideoDspSpeaker = 15,
        VideoConferencing = 16,
        Gaming = 18
    }
    public enum BTMinorDevClassComputer : int
    {
        Unclassified = 0,
        Desktop = 1,
        Server = 2,
        Laptop = 3,
        Handheld = 4,
        PDA = 5
    }

    public enum BTMinorDevClassPhone : int
    {
        Unclassified = 0,
        Cellular = 1,
        Cordless = 2,
        /// <summary>
        /// WiredModem and VoiceGateway share the value 4, so a value of 4 cannot tell them apart.
        /// ToString may return either name, and a switch cannot list both as separate cases.
        /// </summary>
        Smartphone = 3,
        WiredModem = 4,
        VoiceGateway = 4,
        ISDN = 5
    }

    /// <summary>
    /// The values are distinct powers of two, so an int that combines them, for example 4 | 8 = 12,
    /// matches no member. Without a Flags attribute, ToString of 12 gives "12".
    /// </summary>
    public enum BTMinorDevClassImaging : int
    {
        Unclassified = 0,
        Display = 4,
        Camera = 8,
        Scanner = 16,
        Printer = 32
    }
    /// <summary>
    /// The values run from 0 to 28 with no gaps, so every int in that range has a name.
    /// </summary>
    public enum BTSecurityService : int
    {
        SdpServer = 0,
        SerialPort = 1,
        LanAccess = 2,
        Dun = 3,
        IrmcSync = 4,
        ObexPush = 5,
        ObexFtp = 6,
        IrmcSyncCmd = 7,
        Headset = 8,
        Cordless = 9,
        Intercom = 10,
        Fax = 11,
        HeadsetAG = 12,
        PnpInfo = 13,
        Pan = 14,
        Nap = 15,
        Gn = 16,
        HcrpCtrl = 17,
        Avdtp = 18,
        Avctp = 19,
        HandsfreeHF = 20,
        HandsfreeAG = 21,
        HidCtrl = 22,
        HIdIntr = 23,
        Sap = 24,
        Bip = 25,
        HcrpData = 26,
        BipPrint = 27,
        Bpp = 28
    }
    public enum BTServiceState : int
    {
        Unknown = 0,
        Available = 1,
        Active = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(BTTransactionType), which is 0, has no name.
    /// </summary>
    public enum BTTransactionType : int
    {
        Put = 1,
        Get = 2,
        ExchangePut = 3,
        ExchangeGet = 4,
        Abort = 5
    }

    // BtSrv.d.h
    public enum BTError : uint
    {
        /// <summary>
        /// SUCCESS through HCRP_ERROR have no explicit values and count up from 0, so SUCCESS is 0,
        /// ERROR is 1 and HCRP_ERROR is 73. Inserting or moving a member in this run shifts every
        /// later value in it.
        /// </summary>
        SUCCESS,
        ERROR,
        NO_SECURITY_API_OBJECT,
        SECURITY_ERR_CREATE_API,
        SECURITY_ERR_CANNOT_CREATE_API,
        SECURITY_ERR_INVALID_DISPATCH,
        NO_BTM_API_OBJECT,
        BTM_ERR_CANNOT_CREATE_API,
        BTM_ERR_INVALID_DISPATCH,
        NO_GAP_API_OBJECT,
        NO_FTP_API_OBJECT,
        FTP_ERR_CANNOT_CREATE_API,
        FTP_ERR_INVALID_DISPATCH,
        NO_SPP_API_OBJECT,
        SPP_ERR_CANNOT_CREATE_API,
        SPP_ERR_INVALID_DISPATCH,
        SPP_ERR_NO_API,
        SPP_ERR_NO_DISPATCH,
        SPP_ERROR,
        NO_DUN_API_OBJECT,
        DUN_ERR_CREATE_API,
        DUN_ERR_CANNOT_CREATE_API,
        DUN_ERR_INVALID_DISPATCH,
        DUN_ERR_NO_API,
        DUN_ERR_NO_DISPATCH,
        DUN_ERROR,
        NO_FAX_API_OBJECT,
        FAX_ERR_CREATE_API,
        FAX_ERR_CANNOT_CREATE_API,
        FAX_ERR_INVALID_DISPATCH,
        FAX_ERR_NO_API,
        FAX_ERR_NO_DISPATCH,
        FAX_ERROR,
        NO_LAP_API_OBJECT,
        LAP_ERR_CREATE_API,
        LAP_ERR_CANNOT_CREATE_API,
        LAP_ERR_INVALID_DISPATCH,
        LAP_ERR_NO_API,
        LAP_ERR_NO_DISPATCH,
        LAP_ERROR,
        NO_OPP_API_OBJECT,
        OPP_ERR_CREATE_API,
        OPP_ERR_CANNOT_CREATE_API,
        OPP_ERR_INVALID_DISPATCH,
        OPP_ERROR,
        NO_SYNC_API_OBJECT,
        SYNC_ERR_CANNOT_CREATE_API,
        SYNC_ERR_INVALID_DISPATCH,
        SYNC_ERR_NO_API,
        SYNC_ERROR,
        NO_TRACE_API_OBJECT,
        TRACE_ERR_CANNOT_CREATE_API,
        TRACE_ERR_INVALID_DISPATCH,
        TRACE_ERR_NO_API,
        TRACE_ERR_MALLOC_SINK,
        TRACE_ERR_INVALID_SINK,
        TRACE_ERROR,
        NO_HSP_API_OBJECT,
        HSP_ERR_CANNOT_CREATE_API,
        HSP_ERR_INVALID_DISPATCH,
        NO_HAG_API_OBJECT,
        HAG_ERR_CANNOT_CREATE_API,
        HAG_ERR_INVALID_DISPATCH,
        EXCEPTION,
        OLE_EXCEPTION,
        C_EXCEPTION,
        COM_EXCEPTION,
        NO_HCRP_API_OBJECT,
        HCRP_ERR_CREATE_API,
        HCRP_ERR_CANNOT_CREATE_API,
        HCRP_ERR_INVALID_DISPATCH,
        HCRP_ERR_NO_API,
        HCRP_ERR_NO_DISPATCH,
        HCRP_ERROR,

        /// <summary>
        /// From here each group has a base value, and the group's codes are the base plus a small
        /// offset. For example, BUSY is COM_ERR_BASE + 1 = 0x81000001.
        /// </summary>
        COM_ERR_BASE = 0x81000000,
        BUSY = 0x81000001,
        ERR_SERVER_DOWN = 0x81000002,
        ERR_ALLOC_SCN_FAILED = 0x81000003,
        ERR_SDP_FULL = 0x81000004,
        ERR_RFCOMM_CONNECTION_FAILED = 0x81000005,
        ERR_SERVICE_NOT_FOUND = 0x81000006,
        ERR_UNKNOWN_PORT = 0x81000007,
        ERR_TRANSPORT_NOT_FOUND = 0x81000008,
        ERR_PPP_START_FAILED = 0x81000009,
        ERR_RAS_NOT_LOADED = 0x8100000a,
        ERR_RAS_CONNECTION_SETUP_FAILED = 0x8100000b,
        ERR_NO_MODEM_FOUND = 0x8100000c,
        ERR_LANACCESS_START_FAILED = 0x8100000d,
        ERR_NOT_ENOUGH_MEMORY = 0x8100000e,
        ERR_BAD_SCN = 0x8100000f,
        ERR_ALLOC_SCN = 0x81000010,
        ERR_CREATE_SDP_RECORD = 0x81000011,
        ERR_BAD_CONFIG = 0x81000012,
        /// <summary>
        /// Code that treats every non-SUCCESS value as failure will also report this intermediate
        /// state as a failure.
        /// </summary>
        DIALING = 0x81000013,       /* not really an error; intermediate state */
        ERR_BOTH_DUN_LAP_UNSUPPORTED = 0x81000014,
        ERR_NO_AUDIO_PRESENT = 0x81000015,
        ERR_COM_PORT_IN_USE = 0x81000016,

        /// <summary>
        /// Codes 0x81000017 through 0x81000021 have no names. A stack result in that range casts to
        /// an unnamed BTError value.
        /// </summary>
        ERR_BTM_BUSY = 0x81000022,
        ERR_BTM_NO_RESOURCES = 0x81000023,
        ERR_BTM_MODE_UNSUPPORTED = 0x81000024,
        ERR_BTM_ILLEGAL_VALUE = 0x81000025,
        ERR_BTM_WRONG_MODE = 0x81000026,
        ERR_BTM_LICENSE_ERROR = 0x81000027,

        /// <summary>
        /// This group starts at 0x810000f0, so codes 0x81000028 through 0x810000ef have no name.
        /// </summary>
        ERR_GEN_HCI = 0x810000f0,
        ERR_AUTH_FAILURE = 0x810000f1,
        ERR_PAIRING_NOT_ALLOWED = 0x810000f2,
        ERR_RESPONCE_TIMEOUT = 0x810000f3,
        ERR_PAGE_TIMEOUT = 0x810000f4,
        ERR_NOT_SUPPPORTED = 0x810000f5,
        ERR_REPEATED_ATTEMPTS = 0x810000f6,

        /// <summary>
        /// Each FTP code is FTP_ERR_BASE plus its offset, for example FTP_ERR_PATH_TOO_BIG =
        /// 0x81000100 + 0x1A.
        /// </summary>
        FTP_ERR_BASE = 0x81000100,
        FTP_ERR_BAD_ADDR = 0x81000101,
        FTP_ERR_HANDLE = 0x81000102,
        FTP_ERR_NOT_UNIQUE_DEV = 0x81000103,
        FTP_ERR_NO_HANDLES = 0x81000104,
        FTP_ERR_BAD_STATE = 0x81000105,
        FTP_ERR_EXISTS = 0x81000106,
        FTP_ERR_BAD_REQUEST = 0x81000107,
        FTP_ERR_NOT_FOUND = 0x81000108,
        FTP_ERR_NO_SERVICE = 0x81000109,
        FTP_ERR_DISCONNECT = 0x8100010A,
        FTP_ERR_READ = 0x8100010B,
        FTP_ERR_WRITE = 0x8100010C,
        FTP_ERR_MEM = 0x8100010D,
        FTP_ERR_OBEX_AUTH = 0x8100010E,
        FTP_ERR_DENIED = 0x8100010F,
        FTP_ERR_CONNECT = 0x81000110,
        FTP_ERR_PERM = 0x81000111,
        FTP_ERR_SERVER_INTERNAL = 0x81000112,
        FTP_ERR_NO_SERVER_SUPPORT = 0x81000113,
        FTP_ERR_NOT_INITIALIZED = 0x81000114,
        FTP_ERR_PARAM = 0x81000115,
        FTP_ERR_PERMISSIONS = 0x81000116,
        FTP_ERR_FS_RESOURCES = 0x81000117,
        FTP_ERR_SHARING = 0x81000118,
        FTP_ERR_TIMEOUT = 0x81000119,
        FTP_ERR_PATH_TOO_BIG = 0x8100011A,

        /// <summary>
        /// OPP codes end at 0x8100013C and SYNC starts at 0x81000160, so codes in between are
        /// unnamed.
        /// </summary>
        OPP_ERR_BASE = 0x81000120,
        OPP_ERR_BAD_ADDR = 0x81000121,
        OPP_ERR_HANDLE = 0x81000122,
        OPP_ERR_NOT_UNIQUE = 0x81000123,
        OPP_ERR_NO_HANDLES = 0x81000124,
        OPP_ERR_BAD_STATE = 0x81000125,
        OPP_ERR_EXISTS = 0x81000126,
        OPP_ERR_BAD_REQUEST = 0x81000127,
        OPP_ERR_NOT_FOUND = 0x81000128,
        OPP_ERR_NO_SERVICE = 0x81000129,
        OPP_ERR_DISCONNECT = 0x8100012A,
        OPP_ERR_READ = 0x8100012B,
        OPP_ERR_WRITE = 0x8100012C,
        OPP_ERR_OBEX_AUTH = 0x8100012D,
        OPP_ERR_DENIED = 0x8100012E,
        OPP_ERR_DATA_NOT_SUPPORTED = 0x8100012F,
        OPP_ERR_CONNECT = 0x81000130,
        OPP_ERR_NOT_INITIALIZED = 0x81000131,
        OPP_ERR_PARAM = 0x81000132,
        OPP_ERR_BAD_INBOX = 0x81000133,
        OPP_ERR_BAD_NAME = 0x81000134,
        OPP_ERR_PERMISSIONS = 0x81000135,
        OPP_ERR_SHARING = 0x81000136,
        OPP_ERR_FS_RESOURCES = 0x81000137,
        OPP_ERR_NO_DATATYPES_ACCEPTED = 0x81000138,
        OPP_ERR_PIM = 0x81000139,
        OPP_ERR_PARSE = 0x8100013A,
        OPP_ERR_TIMEOUT = 0x8100013B,
        OPP_ERR_PATH_TOO_BIG = 0x8100013C,

        SYNC_ERR_BASE = 0x81000160,
        SYNC_ERR_NO_HANDLES = 0x81000161,
        SYNC_ERR_HANDLE = 0x81000162,
        SYNC_ERR_NOT_INITIALIZED = 0x81000163,
        SYNC_ERR_OBJECT_NOT_FOUND = 0x81000164,
        SYNC_ERR_ALREADY_STARTED = 0x81000165,
        SYNC_ERR_OPENING_FILE = 0x81000166,
        SYNC_ERR_SERVICE_UNAVAILABLE = 0x81000167,
        SYNC_ERR_OBEX = 0x81000168,
        SYNC_ERR_OBEX_CLOSED = 0x81000169,
        // new obex disconnect status
        SYNC_ERR_OBEX_ABORTED = 0x8100016a,
        SYNC_ERR_BAD_OBEX_RESPONSE = 0x8100016b,
        SYNC_ERR_PIM_NOT_PRESENT = 0x8100016c,

        SYNC_ERR_ALREADY_SYNCHING = 0x8100016d,
        /// <summary>
        /// This name is kept as is. Its value still occupies 0x8100016e, so later codes keep their
        /// positions.
        /// </summary>
        SYNC_ERR_RETIRED1 = 0x8100016e,

        SYNC_ERR_BAD_FOLDER = 0x8100016f,
        SYNC_ERR_IRMC_SERVER = 0x81000170,

        // timeout on tcp connect before obex connect
        SYNC_ERR_TIMEOUT = 0x81000171,
        // a problem occured parsing/encoding pim e.g. parse failure
        SYNC_ERR_PIM = 0x81000172,
        // OK, but aborted

        SYNC_ABORTED = 0x81000173,

        /// <summary>
        /// The SDP, PAN, CONN, BIP and PRINT groups each start on a multiple of 0x10, with their
        /// codes at base + 1 upward.
        /// </summary>
        SDP_ERR_BASE = 0x81000180,
        SDP_ERR_CONNECT_ERR = 0x81000181,
        SDP_ERR_CONNECT_REJ = 0x81000182,
        SDP_ERR_SECURITY = 0x81000183,
        SDP_ERR_BAD_RECORD = 0x81000184,

        PAN_ERR_BASE = 0x81000190,
        PAN_LOCAL_NAP_EXISTS = 0x81000191,
        PAN_REMOTE_NAP_EXISTS = 0x81000192,
        PAN_LOCAL_GN_EXISTS = 0x81000193,
        PAN_INVALID_REQ = 0x81000194,
        PAN_WRONG_ROLE = 0x81000195,
        PAN_NAP_BOTH_SIDES = 0x81000196,


        CONN_ERR_BASE = 0x810001a0,
        CONN_DISCONNECTED = 0x810001a1,     // connection dropped sometime since connect
        CONN_CONNECT_ERROR = 0x810001a2,    //error toging to remote host
        CONN_SECURITY_ERROR = 0x810001a3,   // link provided by driver is insecure
        CONN_LOCAL_CLOSED = 0x810001a4,     // local api called BTSrvSppStopService
        CONN_LOCAL_TIMEOUT = 0x810001a5,

        BIP_ERR_BASE = 0x810001b0,
        BIP_ERR_NO_HANDLES = 0x810001b1,
        BIP_ERR_HANDLE = 0x810001b2,
        BIP_ERR_NOT_INITIALIZED = 0x810001b3,
        BIP_ERR_PARAM = 0x810001b4,

        PRINT_ERR_BASE = 0x810001c0,
        PRINT_ERR_NO_PRINTER_FOUND = 0x810001c1,

        /// <summary>
        /// This base has 0x82 in its top byte where the other groups have 0x81. With the offsets
        /// below, BPP_ERR_PARAM is 0x820001b4.
        /// </summary>
        BPP_ERR_BASE = 0x820001b0,
        /// <summary>
        /// These are computed from BPP_ERR_BASE, so changing the base moves all four codes with it.
        /// </summary>
        BPP_ERR_NO_HANDLES = BPP_ERR_BASE + 1,
        BPP_ERR_HANDLE = BPP_ERR_BASE + 2,
        BPP_ERR_NOT_INITIALIZED = BPP_ERR_BASE + 3,
        BPP_ERR_PARAM = BPP_ERR_BASE + 4
    }

    /// <summary>
    /// Drives the Bluetooth stack through its COM server: inquiry, service discovery, and the
    /// serial (SPP) and dial-up (DUN) connections that map a COM port. The stack's GAP events
    /// arrive through a BTGapSink advised on the manager object.
    /// </summary>
    public class BTHelper : IDisposable
    {
        /// <summary>
        /// Each GUID is a 16-bit service UUID placed on the Bluetooth base UUID: 0x1101 is Serial
        /// Port and 0x1103 is Dial-up Networking. The stack's discovery records are matched against
        /// these.
        /// </summary>
        public static Guid GuidSPP = new Guid("00001101-0000-1000-8000-00805F9B34FB");
        public static Guid GuidDUN = new Guid("00001103-0000-1000-8000-00805F9B34FB");

        public delegate void InquiryCompleteHandler(int status, int devicesFound);
        public delegate void DiscoveryEventHandler(BTDevice device, int services, int result);
        /// <summary>
        /// Connected is the stack's raw flag, where nonzero means connected. Port is the COM port
        /// number the stack reports.
        /// </summary>
        public delegate void SPPStateChangeHandler(BTDevice device, short Port, int Connected);

        public event InquiryCompleteHandler InquiryComplete;
        public event DiscoveryEventHandler Discovery;
        public event SPPStateChangeHandler SPPStateChange;
        public event SPPStateChangeHandler DUNStateChange;

        /// <summary>
        /// Static, so once Create has loaded an object from BTSTACKSERVER, every BTHelper and every
        /// interface request shares that one object.
        /// </summary>
        private static object server = null;
        private IBTMApi manager;
        private IBTGAPApi gap;
        private IBTSPPApi spp;
        private IBTDUNApi dun;
        private IBTHSPApi hsp;
        /// <summary>
        /// Created together with the helper. It receives the stack's GAP callbacks once it is
        /// advised in the constructor.
        /// </summary>
        private BTGapSink sink = new BTGapSink();
        private IConnectionPoint connectionPoint = null;
        /// <summary>
        /// The token that Advise returns. Dispose passes it to Unadvise.
        /// </summary>
        private int cookie;

        public BTHelper()
        {
            // Initialize runs before the GAP cast and before Advise, so the manager is set up
            // before anything else uses it.
            manager = (IBTMApi)Create(typeof(BTMApiClass));
            manager.Initialize();
            // A cast, not a new object: the same COM object serves as both manager and GAP.
            gap = (IBTGAPApi)manager;

            // The handlers are attached before Advise, so the first callback after Advise already
            // reaches them.
            sink.BTInquiryComplete += new BTGapSink.BTInquiryCompleteEventHandler(sink_InquiryComplete);
            sink.BTDiscovery += new BTGapSink.BTDiscoveryEventHandler(sink_Discovery);
            sink.BTLocalServiceStatChanged += new BTGapSink.BTLocalServiceStatChangedHandler(sink_LocalServiceStatChanged);

            Guid events = typeof(_IBTGAPEvents).GUID;
            ((IConnectionPointContainer)manager).FindConnectionPoint(ref events, out connectionPoint);
            // From here on, the stack can call the sink until Dispose unadvises it.
            connectionPoint.Advise(sink, out cookie);
        }

        /// <summary>
        /// The stack's COM classes, or, where the setting BTSTACKSERVER names an assembly, the
        /// first class in it that implements IBTMApi, created once and used for every interface.
        /// </summary>
        private static object Create(Type comClass)
        {
            // An unset or empty variable selects the real COM classes, and any other value is
            // treated as an assembly path.
            string path = Environment.GetEnvironmentVariable("BTSTACKSERVER");
            if(path == null || path == "")
            {
                // Mono has no COM: creating a COM class there ends the process.
                if(Type.GetType("Mono.Runtime") != null)
                    throw new PlatformNotSupportedException("No COM here to create " + comClass.Name);
                // Creates the COM class that was passed in, so each call returns a new object.
                return Activator.CreateInstance(comClass);
            }
            // The assembly is loaded only while server is null. If no type in it matches, Create
            // returns null, and the next call loads the assembly again.
            if(server == null)
            {
                // The loop does not stop at a match, so each matching type is created in turn and
                // the last one stays in server.
                foreach(Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    // The IsInterface check excludes IBTMApi itself, since IBTMApi is assignable
                    // from itself.
                    if(typeof(IBTMApi).IsAssignableFrom(type) && !type.IsInterface)
                        server = Activator.CreateInstance(type);
                }
            }
            return server;
        }

        /// <summary>Returns 0 when the stack's radio is down.</summary>
        public int DeviceUp()
        {
            int up;
            manager.DeviceUp(out up);
            return up;
        }

        /// <summary>
        /// Must run before SPPConnect or SPPDisconnect, because spp stays null until then.
        /// </summary>
        public void InitSPP()
        {
            spp = (IBTSPPApi)Create(typeof(BTSPPApiClass));
        }

        public void InitDUN()
        {
            // The manager object is reused as the DUN interface. If the COM object does not expose
            // IBTDUNApi, this cast throws InvalidCastException.
            dun = (IBTDUNApi)manager;
        }

        public void InitHSP()
        {
            hsp = (IBTHSPApi)Create(typeof(BTHSPApiClass));
        }

        /// <summary>Found devices go into BTDevice.BTDevices(); InquiryComplete follows.</summary>
        public void StartInquiry()
        {
            // Returns before the inquiry ends; the result comes later through
            // sink_InquiryComplete.
            gap.StartInquiry();
        }

        /// <summary>Fills the device's BTServices, then raises Discovery.</summary>
        public void GetServices(BTDevice device)
        {
            // The result arrives later through sink_Discovery, which rebuilds device.BTServices.
            gap.StartDiscovery(device.BDA, null);
        }

        public void SPPConnect(BTDevice device)
        {
            // Depends on an earlier GetServices having filled device.BTServices with an SPP entry.
            BTService service = device.FindService(GuidSPP);
            // ToString("B") gives the braced form, {00001101-0000-1000-8000-00805f9b34fb}. The
            // connection result arrives through SPPStateChange.
            spp.SPPCreateConnection(device.BDA, GuidSPP.ToString("B"), service.Name, 0);
        }

        public void DUNConnect(BTDevice device)
        {
            // InitDUN and a discovered DUN service are both needed; the outcome is reported
            // through DUNStateChange.
            dun.DUNCreateConnection(device.BDA, device.FindService(GuidDUN).Name);
        }

        /// <summary>Sets the service's OpParam to the COM port the stack mapped, or 0.</summary>
        public void GetApplicationState(BTDevice device, string serviceName)
        {
            int connected;
            short port;
            // The stack fills both values.
            gap.GetApplicationState(device.BDA, serviceName, out connected, out port);
            BTService service = device.FindService(serviceName);
            // The port is kept only when connected is nonzero. For example, connected = 1 and port
            // = 5 give OpParam 5, while connected = 0 gives 0 whatever port holds. Nothing changes
            // when the device has no service with that name.
            if(service != null) service.OpParam = (connected != 0) ? port : 0;
        }

        public void SPPDisconnect(short port)
        {
            spp.SPPRemoveConnection(0, port);
        }

        public void DUNDisconnect(short port)
        {
            // Takes the COM port number reported earlier through DUNStateChange or
            // GetApplicationState.
            dun.DUNRemoveConnection(port);
        }

        private void sink_InquiryComplete(int state, int numDevicesFound)
        {
            // With no subscriber, the completion is dropped.
            if(InquiryComplete != null) InquiryComplete(state, numDevicesFound);
        }

        private void sink_Discovery(BTDevice device, int numServices, int result)
        {
            object names, guids;
            // The names and GUIDs come back as two arrays that match by index.
            gap.ReadDiscoveryRecords(device.BDA, out names, out guids);
            // Earlier results are replaced, not merged, so a service missing from this discovery
            // disappears from the list.
            device.BTServices.Clear();
            // If names is null, the cast gives null and the Length call below throws. The guids
            // array needs at least as many entries as names.
            string[] serviceNames = (string[])names;
            for(int i = 0; i < serviceNames.Length; i++)
            {
                // new Guid throws FormatException when an entry is not a parsable GUID string.
                device.BTServices.Add(new BTService(serviceNames[i], new Guid(((string[])guids)[i])));
            }
            // Raised only after the list is complete, so handlers see the new services.
            if(Discovery != null) Discovery(device, numServices, result);
        }

        /// <summary>objectData is { bda, service guid, COM port, connected }.</summary>
        private void sink_LocalServiceStatChanged(Array objectData)
        {
            // The device is built from the address bytes at index 0 and passed through
            // BTDevice.Add. The object Add returns is the one that gets updated and reported.
            BTDevice device = BTDevice.Add(new BTDevice((byte[])objectData.GetValue(0)));
            // Convert.ToInt16 throws OverflowException for a value outside the short range.
            short port = Convert.ToInt16(objectData.GetValue(2));
            int connected = Convert.ToInt32(objectData.GetValue(3));
            device.Connected = (connected != 0);
            SPPStateChangeHandler handler =
                GuidDUN.Equals(new Guid((string)objectData.GetValue(1))) ? DUNStateChange : SPPStateChange;
            if(handler != null) handler(device, port, connected);
        }

        public void Dispose()
        {
            // Unadvise runs before connectionPoint is cleared, so a second Dispose skips it.
            // Terminate still runs on each call.
            if(connectionPoint != null) connectionPoint.Unadvise(cookie);
            connectionPoint = null;
            manager.Terminate();
        }
    }
}
