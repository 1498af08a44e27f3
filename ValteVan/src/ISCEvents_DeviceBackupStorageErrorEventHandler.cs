/*
 * Handler shape for backup errors; out, unlike the interface's ref, forces handlers to assign
 * Continue.
 */
namespace ValteVan
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceBackupStorageErrorEventHandler([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, out bool Continue);
}
