/*
 * Declares COM-imported classes for the BTSTACKSERVERLib type library, one class per service area,
 * so managed code can create each native object with new and call its methods. Each class follows
 * the same pattern. GuidAttribute holds the class identifier. ClassInterfaceType.None means no
 * class interface is generated. ComSourceInterfaces names the event interface that the matching
 * _Event interface exposes as .NET events. Every method is an extern InternalCall whose body the
 * runtime supplies by forwarding the call to the COM object. The managed classes declare no
 * fields, so all state lives in the wrapped COM objects.
 */
namespace BTSTACKSERVERLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Creating this class with new makes the runtime ask COM for the object registered under this
    /// GUID, and a COMException is thrown if none is registered. The ComSourceInterfaces string is
    /// a null-separated list ended by a double null, so it names exactly one event source
    /// interface.
    /// </summary>
    [GuidAttribute("51FA2736-5DEE-11D4-98E8-006008BF430C")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTMApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTMApiClass : IBTMApi, BTMApi, _IBTMApiEvents_Event {
        
        /// <summary>
        /// DispIdAttribute fixes the dispatch identifier a late-bound caller uses through
        /// IDispatch::Invoke, so renumbering a member breaks such callers. The argument is
        /// marshalled as an IDispatch pointer, so a managed object passed here reaches the native
        /// side through its COM callable wrapper.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void DeviceReset([InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] object lpDispatch);
        
        /// <summary>
        /// The result comes back only through nFlag, since the method returns void. A failing
        /// HRESULT is turned into an exception, and the caller then never sees a value in nFlag.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void DeviceUp([Out()] out int nFlag);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        public virtual extern void Initialize();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        public virtual extern void Terminate();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        public virtual extern void ResetConfiguration();
    }
    
    /// <summary>
    /// Uses the same creation and event pattern as BTMApiClass, with its own class identifier and
    /// its own event source interface.
    /// </summary>
    [GuidAttribute("0DCE1F17-9C9F-487E-A166-7BB1FCC44EAA")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTSYNCApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTSYNCApiClass : IBTSYNCApi, BTSYNCApi, _IBTSYNCApiEvents_Event {
        
        /// <summary>
        /// bda and guid are typed object and marshalled as VARIANTs, so the caller decides what
        /// each VARIANT holds and the native method must accept it. szServiceName is passed as a
        /// BSTR, and a null string arrives as a null BSTR.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void SYNC_Synchronize([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void SYNC_CreateServerConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        public virtual extern void SYNC_RemoveServerConnection();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        public virtual extern void SYNC_Abort();
        
        /// <summary>
        /// All three arguments are plain 32-bit integers. bApplyToAll is not a managed bool despite
        /// its prefix, so the caller passes an integer value directly.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        public virtual extern void SYNC_ResolveConflict([InAttribute()] int lHandle, [InAttribute()] int lDecision, [InAttribute()] int bApplyToAll);
        
        /// <summary>
        /// The arguments are passed in declaration order: three 32-bit integers followed by a BSTR
        /// name.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(6)]
        public virtual extern void SYNC_Authorize0Vcf([InAttribute()] int lHandle, [InAttribute()] int lRequest, [InAttribute()] int lResponse, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(7)]
        public virtual extern void SYNC_DeleteConfirmation([InAttribute()] int lDecision, [InAttribute()] int bApplyToAll);
    }
    
    /// <summary>
    /// Exposes a single callable method, SYNC_AcceptRequest, alongside its event source interface.
    /// It is created the same way as the other classes here.
    /// </summary>
    [GuidAttribute("193E34DF-0513-4367-82BB-8F64E6F41D64")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTSYNCDataCallbackEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTSYNCDataCallbackApiClass : IBTSYNCDataCallbackApi, BTSYNCDataCallbackApi, _IBTSYNCDataCallbackEvents_Event {
        
        /// <summary>
        /// Both lHandle and bAccept cross as 32-bit integers, so a caller holding a bool must
        /// convert it to an integer first.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void SYNC_AcceptRequest([InAttribute()] int lHandle, [InAttribute()] int bAccept);
    }
    
    /// <summary>
    /// Uses the same creation and event pattern as the classes above. Its connect and disconnect
    /// methods take the device address as a VARIANT.
    /// </summary>
    [GuidAttribute("8C054332-823C-4775-BB6E-87CFF1199E14")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTHSPApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTHSPApiClass : IBTHSPApi, BTHSPApi, _IBTHSPApiEvents_Event {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void HSPCreateServerConnection();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void HSPRemoveServerConnection([InAttribute()] int lHandle);
        
        /// <summary>
        /// The device address goes as a VARIANT and the service name as a BSTR.
        /// HSPDisconnectGateway below also needs the integer lHandle alongside the address.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        public virtual extern void HSPConnectGateway([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        public virtual extern void HSPDisconnectGateway([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lHandle);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        public virtual extern void HSPConnectConfirm([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lStatus);
    }
    
    /// <summary>
    /// Has the same member layout as BTHSPApiClass for DispIds 1 through 5, plus
    /// HAGConnectHeadsetUuid at DispId 6.
    /// </summary>
    [GuidAttribute("906D0E71-55E7-478C-ACC4-8F1ACEF0B0B3")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTHAGApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTHAGApiClass : IBTHAGApi, BTHAGApi, _IBTHAGApiEvents_Event {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void HAGCreateServerConnection();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void HAGRemoveServerConnection([InAttribute()] int lHandle);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        public virtual extern void HAGConnectHeadset([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        public virtual extern void HAGDisconnectHeadset([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lHandle);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        public virtual extern void HAGConnectConfirm([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] int lStatus);
        
        /// <summary>
        /// Takes the same two arguments as HAGConnectHeadset, in the same order, followed by a
        /// 32-bit integer named Uuid.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(6)]
        public virtual extern void HAGConnectHeadsetUuid([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string serviceName, [InAttribute()] int Uuid);
    }
    
    [GuidAttribute("46DD1EA7-6E5A-4014-A366-DC264FFD482E")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTLAPApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTLAPApiClass : IBTLAPApi, BTLAPApi, _IBTLAPApiEvents_Event {
        
        /// <summary>
        /// Four arguments are passed in order: two VARIANTs, a BSTR and a 32-bit integer bServer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void LAPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName, [InAttribute()] int bServer);
        
        /// <summary>
        /// nComPort is a short, so it crosses as a 16-bit signed integer. A port number above
        /// 32767, such as 40000, cannot be passed without overflowing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void LAPRemoveConnection([InAttribute()] int bServer, [InAttribute()] short nComPort);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        public virtual extern void LAPDisconnect([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda);
    }
    
    /// <summary>
    /// Unlike the other classes here, this class's parameters carry no InAttribute.
    /// </summary>
    [GuidAttribute("B9F3599E-72F8-48B5-8E59-F6252969B52A")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTHidApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTHidApiClass : IBTHidApi, BTHidApi, _IBTHidApiEvents_Event {
        
        /// <summary>
        /// By-value parameters are marshalled in only by default, so omitting InAttribute leaves
        /// the direction the same as in the other classes. bda still goes as a VARIANT and lParam
        /// as a 32-bit integer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void HidConnect([MarshalAsAttribute(UnmanagedType.Struct)] object bda, int lParam);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void HidDisconnect([MarshalAsAttribute(UnmanagedType.Struct)] object bda, int lParam);
    }
    
    [GuidAttribute("30901039-8378-40B1-A820-D2C961DD77E6")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTHCRPApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTHCRPApiClass : IBTHCRPApi, BTHCRPApi, _IBTHCRPApiEvents_Event {
        
        /// <summary>
        /// HCRPCreateConnection takes the same VARIANT, VARIANT, BSTR trio as SYNC_Synchronize.
        /// HCRPRemoveConnection takes no arguments at all.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void HCRPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void HCRPRemoveConnection();
    }
    
    [GuidAttribute("2EB66C5C-35C5-4FDA-8E49-49A8218D9238")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTSPPApiEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTSPPApiClass : IBTSPPApi, BTSPPApi, _IBTSPPApiEvents_Event {
        
        /// <summary>
        /// IsService holds the position where LAPCreateConnection takes bServer, and it is likewise
        /// a 32-bit integer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void SPPCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName, [InAttribute()] int IsService);
        
        /// <summary>
        /// Uses the same int and short pair as LAPRemoveConnection, so the same 16-bit limit on
        /// nComPort applies.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        public virtual extern void SPPRemoveConnection([InAttribute()] int bServer, [InAttribute()] short nComPort);
    }
    
    /// <summary>
    /// Has the same single-method shape as BTSYNCDataCallbackApiClass, with its own class
    /// identifier and event source interface.
    /// </summary>
    [GuidAttribute("23423D82-C492-11D4-9185-0080BD080808")]
    [ComSourceInterfacesAttribute("BTSTACKSERVERLib._IBTOPPDataCallbackEvents\0\0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class BTOPPDataCallbackApiClass : IBTOPPDataCallbackApi, BTOPPDataCallbackApi, _IBTOPPDataCallbackEvents_Event {
        
        /// <summary>
        /// Both arguments cross as 32-bit integers, matching the signature of SYNC_AcceptRequest.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        public virtual extern void OPP_AcceptRequest([InAttribute()] int lHandle, [InAttribute()] int bAccept);
    }
}
