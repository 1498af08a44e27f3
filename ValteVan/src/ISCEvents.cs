/*
 * Declares the dispatch-only event interface the COM server calls into: device connect and
 * disconnect, then progress, error, existing-file and completion callbacks for backup, restore,
 * drive format and file copy. Because it is a pure IDispatch interface, calls arrive by DispId
 * alone, so the DispIds must match the server, not the order or names. Handlers answer through ref
 * parameters, whose final values go back to the caller.
 */
namespace ValteVan
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("246E5551-064A-42DE-A92D-B1829955D2CC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface ISCEvents
    {
        /// <summary>
        /// Connect passes the device object itself, while disconnect at DispId 2 passes only its id
        /// string.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceConnected([MarshalAs(UnmanagedType.Interface)] ISCDevice Device);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceDisconnected([MarshalAs(UnmanagedType.BStr)] string DeviceId);

        /// <summary>
        /// RequestId leads every callback from here on, so a handler can tie together the progress,
        /// error and completion events of one request. Cancel is the only value sent back.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceBackupStorageProgress([In] int RequestId, [In] ScBackupProgress Progress, [In, MarshalAs(UnmanagedType.BStr)] string AdditionalInformation, [In] int PercentComplete, ref bool Cancel);

        /// <summary>
        /// CanContinue arrives from the server, and Continue is the handler's answer, written back
        /// through the ref parameter.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceBackupStorageError([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, ref bool Continue);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceBackupStorageComplete([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FilesNotBackedUp, [In] int CompletionCode);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceRestoreStorageProgress([In] int RequestId, [In] ScRestoreProgress Progress, [In, MarshalAs(UnmanagedType.BStr)] string AdditionalInformation, [In] int PercentComplete, ref bool Cancel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void DeviceRestoreStorageError([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, ref bool Continue);

        /// <summary>
        /// Gives the date and size of both the file already present and the one being restored; the
        /// handler chooses an ScOverwrite value and may also set Cancel.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceRestoreStorageExistingFileFound([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] DateTime ExistingFileDateTime, [In] int ExistingFileSizeBytes, [In] DateTime RestoreFileDateTime, [In] int RestoreFileSizeBytes, ref ScOverwrite OverwriteFile, ref bool Cancel);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceRestoreStorageComplete([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FilesNotRestored, [In] int CompletionCode);

        /// <summary>
        /// Format callbacks carry no ref parameters, so a handler can neither cancel a format nor
        /// choose to continue after an error.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceFormatStorageDriveProgress([In] int RequestId, [In] ScFormatStorageProgress Progress, [In, MarshalAs(UnmanagedType.BStr)] string AdditionalInformation, [In] int PercentComplete);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void DeviceFormatStorageDriveError([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceFormatStorageDriveComplete([In] int RequestId, [In] int CompletionCode);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceCopyStorageFileProgress([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string From, [In, MarshalAs(UnmanagedType.BStr)] string To, [In] int PercentComplete, ref bool Cancel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void DeviceCopyStorageFileError([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, ref bool Continue);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceCopyStorageFileExistingFileFound([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] DateTime TargetFileDateTime, [In] int TargetFileSizeBytes, [In] DateTime SourceFileDateTime, [In] int SourceFileSizeBytes, ref ScOverwrite OverwriteFile, ref bool Cancel);

        /// <summary>
        /// Unlike backup and restore completion, copy completion reports no list of files, only the
        /// code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void DeviceCopyStorageFileComplete([In] int RequestId, [In] int CompletionCode);
    }
}
