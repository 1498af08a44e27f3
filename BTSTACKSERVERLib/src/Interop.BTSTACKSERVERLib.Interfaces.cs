/*
 * Declares, for each of the stack's profile coclasses, a method interface, an event interface with
 * no members and a coclass interface that joins the two, followed by _IBTGAPEvents with its six
 * callbacks. Every method of the I-prefixed interfaces carries a DispId, which fixes the dispatch
 * id the member answers to over IDispatch. Device addresses and guids are typed object and
 * marshalled as VARIANT, and names as BSTR. Results come back through out parameters or through
 * the _IBTGAPEvents callbacks.
 */
namespace BTSTACKSERVERLib {
    using System.Runtime.InteropServices;
    
    // The interfaces of the coclasses in Interop.BTSTACKSERVERLib.cs. Their GUIDs are not in the
    // code and stay unknown; the methods and dispatch ids are those of the classes. The classes
    // declare no events, so their event interfaces are empty. BT<X>Api is the coclass interface of
    // BT<X>ApiClass.

    public interface IBTMApi {
        /// <summary>
        /// The argument is marshalled as an IDispatch pointer rather than a VARIANT, so it has to
        /// be a COM-visible object that exposes IDispatch.
        /// </summary>
        [DispIdAttribute(1)]
        void DeviceReset([InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] object lpDispatch);
        /// <summary>
        /// The callee writes nFlag, a 32-bit int, and the caller can read it only after the call
        /// returns.
        /// </summary>
        [DispIdAttribute(2)]
        void DeviceUp([Out()] out int nFlag);
        [DispIdAttribute(3)]
        void Initialize();
        [DispIdAttribute(4)]
        void Terminate();
        [DispIdAttribute(5)]
        void ResetConfiguration();
    }

    /// <summary>
    /// A BTMApi reference reaches both the methods and the event interface, but
    /// _IBTMApiEvents_Event declares nothing, so only the IBTMApi methods are callable.
    /// </summary>
    public interface BTMApi : IBTMApi, _IBTMApiEvents_Event {
    }

    public interface _IBTMApiEvents_Event {
    }

    public interface IBTSYNCApi {
        /// <summary>
        /// bda and guid travel as VARIANTs and szServiceName as a BSTR, the same shape the LAP,
        /// HCRP and SPP connect methods use.
        /// </summary>
        [DispIdAttribute(1)]
        void SYNC_Synchronize([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName);
        [DispIdAttribute(2)]
        void SYNC_CreateServerConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid);
        [DispIdAttribute(3)]
        void SYNC_RemoveServerConnection();
        [DispIdAttribute(4)]
        void SYNC_Abort();
        /// <summary>
        /// The decision and the apply-to-all flag are passed as 32-bit ints, not bool, so the
        /// caller picks the numeric value that is sent.
        /// </summary>
        [DispIdAttribute(5)]
        void SYNC_ResolveConflict([InAttribute()] int lHandle, [InAttribute()] int lDecision, [InAttribute()] int bApplyToAll);
        /// <summary>
        /// This takes three int values and a BSTR name. lHandle is the same kind of value that
        /// SYNC_ResolveConflict and SYNC_AcceptRequest take.
        /// </summary>
        [DispIdAttribute(6)]
        void SYNC_Authorize0Vcf([InAttribute()] int lHandle, [InAttribute()] int lRequest, [InAttribute()] int lResponse, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szName);
        [DispIdAttribute(7)]
        void SYNC_DeleteConfirmation([InAttribute()] int lDecision, [InAttribute()] int bApplyToAll);
    }

    public interface BTSYNCApi : IBTSYNCApi, _IBTSYNCApiEvents_Event {
    }

    public interface _IBTSYNCApiEvents_Event {
    }

    public interface IBTSYNCDataCallbackApi {
        [DispIdAttribute(1)]
        void SYNC_AcceptRequest([InAttribute()] int lHandle, [InAttribute()] int bAccept);
    }

    public interface BTSYNCDataCallbackApi : IBTSYNCDataCallbackApi, _IBTSYNCDataCallbackEvents_Event {
    }

    public interface _IBTSYNCDataCallbackEvents_Event {
    }

    public interface IBTHSPApi {
        [DispIdAttribute(1)]
        void HSPCreateServerConnection();
        /// <summary>
        /// HSPCreateServerConnection returns nothing, so the lHandle passed here is not produced by
        /// any method of this interface. HAGRemoveServerConnection has the same pairing.
        /// </summary>
        [DispIdAttribute(2)]
        void HSPRemoveServerConnection([InAttribute()] int lHandle);
        [DispIdAttribute(3)]
        void HSPConnectGateway([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName);
        [DispIdAttribute(4)]
        void HSPDisconnectGateway([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lHandle);
        [DispIdAttribute(5)]
        void HSPConnectConfirm([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lStatus);
    }

    public interface BTHSPApi : IBTHSPApi, _IBTHSPApiEvents_Event {
    }

    public interface _IBTHSPApiEvents_Event {
    }

    public interface IBTHAGApi {
        [DispIdAttribute(1)]
        void HAGCreateServerConnection();
        [DispIdAttribute(2)]
        void HAGRemoveServerConnection([InAttribute()] int lHandle);
        [DispIdAttribute(3)]
        void HAGConnectHeadset([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName);
        [DispIdAttribute(4)]
        void HAGDisconnectHeadset([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lHandle);
        [DispIdAttribute(5)]
        void HAGConnectConfirm([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lStatus);
        /// <summary>
        /// This differs from HAGConnectHeadset only in the extra 32-bit int Uuid. The service is
        /// therefore named by a number as well as by serviceName, and not by a guid VARIANT.
        /// </summary>
        [DispIdAttribute(6)]
        void HAGConnectHeadsetUuid([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName, [InAttribute()] int Uuid);
    }

    public interface BTHAGApi : IBTHAGApi, _IBTHAGApiEvents_Event {
    }

    public interface _IBTHAGApiEvents_Event {
    }

    public interface IBTLAPApi {
        [DispIdAttribute(1)]
        void LAPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName, [InAttribute()] int bServer);
        /// <summary>
        /// nComPort is a 16-bit short, the same width GetApplicationState reports for a port.
        /// Values range from -32768 to 32767.
        /// </summary>
        [DispIdAttribute(2)]
        void LAPRemoveConnection([InAttribute()] int bServer, [InAttribute()] short nComPort);
        [DispIdAttribute(3)]
        void LAPDisconnect([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda);
    }

    public interface BTLAPApi : IBTLAPApi, _IBTLAPApiEvents_Event {
    }

    public interface _IBTLAPApiEvents_Event {
    }

    public interface IBTHidApi {
        /// <summary>
        /// These parameters carry no [In] attribute. For by-value parameters that marshals the same
        /// as [In].
        /// </summary>
        [DispIdAttribute(1)]
        void HidConnect([MarshalAsAttribute(UnmanagedType.Struct)] object bda, int lParam);
        [DispIdAttribute(2)]
        void HidDisconnect([MarshalAsAttribute(UnmanagedType.Struct)] object bda, int lParam);
    }

    public interface BTHidApi : IBTHidApi, _IBTHidApiEvents_Event {
    }

    public interface _IBTHidApiEvents_Event {
    }

    public interface IBTHCRPApi {
        [DispIdAttribute(1)]
        void HCRPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName);
        [DispIdAttribute(2)]
        void HCRPRemoveConnection();
    }

    public interface BTHCRPApi : IBTHCRPApi, _IBTHCRPApiEvents_Event {
    }

    public interface _IBTHCRPApiEvents_Event {
    }

    public interface IBTSPPApi {
        /// <summary>
        /// IsService is an int flag on the create call, while the matching remove call names the
        /// side with bServer and the port with a short.
        /// </summary>
        [DispIdAttribute(1)]
        void SPPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName, [InAttribute()] int IsService);
        [DispIdAttribute(2)]
        void SPPRemoveConnection([InAttribute()] int bServer, [InAttribute()] short nComPort);
    }

    public interface BTSPPApi : IBTSPPApi, _IBTSPPApiEvents_Event {
    }

    public interface _IBTSPPApiEvents_Event {
    }

    /// <summary>
    /// This has the same signature as SYNC_AcceptRequest: a handle followed by an int accept flag.
    /// </summary>
    public interface IBTOPPDataCallbackApi {
        [DispIdAttribute(1)]
        void OPP_AcceptRequest([InAttribute()] int lHandle, [InAttribute()] int bAccept);
    }

    public interface BTOPPDataCallbackApi : IBTOPPDataCallbackApi, _IBTOPPDataCallbackEvents_Event {
    }

    public interface _IBTOPPDataCallbackEvents_Event {
    }

    /// <summary>
    /// The device discovery events of the stack, as lanleVo's BTGapSink receives them.
    /// </summary>
    public interface _IBTGAPEvents {
        /// <summary>
        /// DeviceFound and DeviceFoundNoFilters share one signature. The address, class and name
        /// arrive as VARIANT objects that the handler must cast itself.
        /// </summary>
        void DeviceFound(object bda, object deviceClass, object deviceName, int isConnected);
        void DeviceFoundNoFilters(object bda, object deviceClass, object deviceName, int isConnected);
        void DeviceLost(object bda);
        /// <summary>
        /// noRecs is a 16-bit count and lResultCode a 32-bit int that is passed through unchanged.
        /// </summary>
        void DiscoveryEvent(object bda, short noRecs, int lResultCode);
        /// <summary>
        /// numResponses is also a short, so it holds at most 32767 responses.
        /// </summary>
        void InquiryComplete(int lState, short numResponses);
        /// <summary>
        /// The state arrives as one untyped object, so a handler has to take it apart itself.
        /// </summary>
        void LocalServiceStateChange(object lState);
    }
}
