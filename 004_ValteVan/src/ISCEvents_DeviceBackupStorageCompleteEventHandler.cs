namespace ValteVan
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hidden delegate used by the event sink; its signature must match ISCEvents DispId 5.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public delegate void ISCEvents_DeviceBackupStorageCompleteEventHandler([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FilesNotBackedUp, [In] int CompletionCode);
}
