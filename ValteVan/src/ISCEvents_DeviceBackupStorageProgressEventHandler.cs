/*
 * Handler shape for backup progress; Cancel is out, so every handler must assign it before
 * returning.
 */
namespace ValteVan
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceBackupStorageProgressEventHandler([In] int RequestId, [In] ScBackupProgress Progress, [MarshalAs(UnmanagedType.BStr), In] string AdditionalInformation, [In] int PercentComplete, out bool Cancel);
}
