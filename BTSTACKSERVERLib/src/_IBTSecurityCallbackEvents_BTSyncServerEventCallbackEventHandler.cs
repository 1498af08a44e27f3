namespace BTSTACKSERVERLib
{
    /// <summary>
    /// The three UnmanagedType.Struct parameters arrive as COM
    /// VARIANTs, so handlers must cast bda, dev_class and bd_name to the runtime type actually
    /// received.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IBTSecurityCallbackEvents_BTSyncServerEventCallbackEventHandler(int @event,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object bda,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object dev_class,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object bd_name,
        uint sessionHandle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string name);
}
