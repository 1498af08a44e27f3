/*
 * Handler shape for copy errors; handlers must assign Continue, which is out here.
 */
namespace ValteVan
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceCopyStorageFileErrorEventHandler([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, out bool Continue);
}
