namespace ValteVan
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Delegate used by the event sink; its signature must match ISCEvents DispId 5.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceBackupStorageCompleteEventHandler([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FilesNotBackedUp, [In] int CompletionCode);
}
