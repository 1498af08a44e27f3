/*
 * Handler shape for copy completion, with the request id and completion code only.
 */
namespace ValteVan
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceCopyStorageFileCompleteEventHandler([In] int RequestId, [In] int CompletionCode);
}
