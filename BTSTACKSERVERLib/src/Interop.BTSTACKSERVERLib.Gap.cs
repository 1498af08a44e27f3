namespace BTSTACKSERVERLib {
    using System.Runtime.InteropServices;

    // The stack's GAP and DUN interfaces, as lanleVo's BTHelper calls them. The stack's manager
    // object (BTMApiClass) answers for both; it raises _IBTGAPEvents through its connection point.
    // LocalServiceStateChange carries { bda, service guid, COM port, connected } when a serial or
    // dial-up connection comes up or goes down.

    public interface IBTGAPApi {
        [DispIdAttribute(1)]
        void StartInquiry();
        [DispIdAttribute(2)]
        void StartDiscovery([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object guid);
        [DispIdAttribute(3)]
        void ReadDiscoveryRecords([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [Out()] out object serviceNames, [Out()] out object serviceGuids);
        [DispIdAttribute(4)]
        void GetApplicationState([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName, [Out()] out int isConnected, [Out()] out short nComPort);
    }

    public interface IBTDUNApi {
        [DispIdAttribute(1)]
        void DUNCreateConnection([InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object bda, [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string szServiceName);
        [DispIdAttribute(2)]
        void DUNRemoveConnection([InAttribute()] short nComPort);
    }
}
