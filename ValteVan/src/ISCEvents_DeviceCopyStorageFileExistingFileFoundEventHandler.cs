/*
 * Handler shape for DispId 15 existing-file prompts; both OverwriteFile and Cancel are out, so
 * each handler must assign both before returning.
 */
namespace ValteVan
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler([In] int RequestId, [MarshalAs(UnmanagedType.BStr), In] string FileName, [In] DateTime TargetFileDateTime, [In] int TargetFileSizeBytes, [In] DateTime SourceFileDateTime, [In] int SourceFileSizeBytes, out ScOverwrite OverwriteFile, out bool Cancel);
}
