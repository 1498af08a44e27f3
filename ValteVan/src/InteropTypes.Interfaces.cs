/*
 * Declares interfaces, event wiring and event delegates for ValteVan as .NET types.
 * ApplicationClass exposes ConnectedDevices and sixteen events as extern InternalCall members
 * whose bodies the runtime supplies. ISCEvents_Event lists the same sixteen events.
 * ISCEvents_EventProvider implements each of those events explicitly by forwarding add and remove
 * to its add_X and remove_X methods. A handler attached through the Application interface
 * therefore ends up in the provider's add_X method. The interfaces that declare no members serve
 * only as parameter and return types for the others.
 */
namespace ValteVan
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // The types that the interop files of this part refer to and do not declare. Only IDs that the
    // code fixes are given (a coclass interface carries the IID of its default interface); the
    // other GUIDs and dispatch ids are unknown.

    /// <summary>
    /// The application's own interface: the connected phones and the drives of an archive file.
    /// </summary>
    public interface ISCApplication
    {
        /// <summary>
        /// The getter's result is marshalled as a COM interface pointer and handed back as an
        /// ISCDeviceCollection reference.
        /// </summary>
        ISCDeviceCollection ConnectedDevices { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// This is declared as a method, not an indexed property, so C# callers write
        /// get_ArchiveDrives(path). The path goes out as a BSTR under dispatch id 3.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCArchiveDriveCollection get_ArchiveDrives([In, MarshalAs(UnmanagedType.BStr)] string ArchiveFilePath);
    }

    /// <summary>
    /// The coclass interface of ApplicationClass.
    /// </summary>
    public interface Application : ISCApplication, ISCEvents_Event
    {
    }

    /// <summary>
    /// The other half of ApplicationClass: the connected phones and the ISCEvents events.
    /// </summary>
    public partial class ApplicationClass
    {
        /// <summary>
        /// Because the getter is extern with InternalCall, the runtime supplies it and the class
        /// has no managed body for it.
        /// </summary>
        public virtual extern ISCDeviceCollection ConnectedDevices { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// The method target puts InternalCall on each event's add and remove accessors. The names
        /// match ISCEvents_Event one for one.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceConnectedEventHandler DeviceConnected;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceDisconnectedEventHandler DeviceDisconnected;
        /// <summary>
        /// Storage operations come in groups of events. Backup and format each have progress, error
        /// and completion events. Restore and copy each add an ExistingFileFound event to those
        /// three.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceBackupStorageProgressEventHandler DeviceBackupStorageProgress;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceBackupStorageErrorEventHandler DeviceBackupStorageError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceBackupStorageCompleteEventHandler DeviceBackupStorageComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceRestoreStorageProgressEventHandler DeviceRestoreStorageProgress;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceRestoreStorageErrorEventHandler DeviceRestoreStorageError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler DeviceRestoreStorageExistingFileFound;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceRestoreStorageCompleteEventHandler DeviceRestoreStorageComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceFormatStorageDriveProgressEventHandler DeviceFormatStorageDriveProgress;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceFormatStorageDriveErrorEventHandler DeviceFormatStorageDriveError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceFormatStorageDriveCompleteEventHandler DeviceFormatStorageDriveComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceCopyStorageFileProgressEventHandler DeviceCopyStorageFileProgress;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceCopyStorageFileErrorEventHandler DeviceCopyStorageFileError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler DeviceCopyStorageFileExistingFileFound;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ISCEvents_DeviceCopyStorageFileCompleteEventHandler DeviceCopyStorageFileComplete;
    }

    /// <summary>
    /// ComEventInterface names the source interface and the provider type. The runtime uses that
    /// provider to service add and remove on this interface for a COM object.
    /// </summary>
    [ComEventInterface(typeof(ISCEvents), typeof(ISCEvents_EventProvider)), ComVisible(false)]
    public interface ISCEvents_Event
    {
        event ISCEvents_DeviceConnectedEventHandler DeviceConnected;
        event ISCEvents_DeviceDisconnectedEventHandler DeviceDisconnected;
        event ISCEvents_DeviceBackupStorageProgressEventHandler DeviceBackupStorageProgress;
        event ISCEvents_DeviceBackupStorageErrorEventHandler DeviceBackupStorageError;
        event ISCEvents_DeviceBackupStorageCompleteEventHandler DeviceBackupStorageComplete;
        event ISCEvents_DeviceRestoreStorageProgressEventHandler DeviceRestoreStorageProgress;
        event ISCEvents_DeviceRestoreStorageErrorEventHandler DeviceRestoreStorageError;
        event ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler DeviceRestoreStorageExistingFileFound;
        event ISCEvents_DeviceRestoreStorageCompleteEventHandler DeviceRestoreStorageComplete;
        event ISCEvents_DeviceFormatStorageDriveProgressEventHandler DeviceFormatStorageDriveProgress;
        event ISCEvents_DeviceFormatStorageDriveErrorEventHandler DeviceFormatStorageDriveError;
        event ISCEvents_DeviceFormatStorageDriveCompleteEventHandler DeviceFormatStorageDriveComplete;
        event ISCEvents_DeviceCopyStorageFileProgressEventHandler DeviceCopyStorageFileProgress;
        event ISCEvents_DeviceCopyStorageFileErrorEventHandler DeviceCopyStorageFileError;
        event ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler DeviceCopyStorageFileExistingFileFound;
        event ISCEvents_DeviceCopyStorageFileCompleteEventHandler DeviceCopyStorageFileComplete;
    }

    // The provider exposes add_X and remove_X methods; this half joins them to ISCEvents_Event.
    internal sealed partial class ISCEvents_EventProvider
    {
        /// <summary>
        /// Each line pairs one event with the provider's add_ and remove_ methods of the same name.
        /// An explicit implementation must match an ISCEvents_Event member by name and delegate
        /// type, or the build fails.
        /// </summary>
        event ISCEvents_DeviceConnectedEventHandler ISCEvents_Event.DeviceConnected { add { add_DeviceConnected(value); } remove { remove_DeviceConnected(value); } }
        event ISCEvents_DeviceDisconnectedEventHandler ISCEvents_Event.DeviceDisconnected { add { add_DeviceDisconnected(value); } remove { remove_DeviceDisconnected(value); } }
        event ISCEvents_DeviceBackupStorageProgressEventHandler ISCEvents_Event.DeviceBackupStorageProgress { add { add_DeviceBackupStorageProgress(value); } remove { remove_DeviceBackupStorageProgress(value); } }
        event ISCEvents_DeviceBackupStorageErrorEventHandler ISCEvents_Event.DeviceBackupStorageError { add { add_DeviceBackupStorageError(value); } remove { remove_DeviceBackupStorageError(value); } }
        event ISCEvents_DeviceBackupStorageCompleteEventHandler ISCEvents_Event.DeviceBackupStorageComplete { add { add_DeviceBackupStorageComplete(value); } remove { remove_DeviceBackupStorageComplete(value); } }
        event ISCEvents_DeviceRestoreStorageProgressEventHandler ISCEvents_Event.DeviceRestoreStorageProgress { add { add_DeviceRestoreStorageProgress(value); } remove { remove_DeviceRestoreStorageProgress(value); } }
        event ISCEvents_DeviceRestoreStorageErrorEventHandler ISCEvents_Event.DeviceRestoreStorageError { add { add_DeviceRestoreStorageError(value); } remove { remove_DeviceRestoreStorageError(value); } }
        event ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler ISCEvents_Event.DeviceRestoreStorageExistingFileFound { add { add_DeviceRestoreStorageExistingFileFound(value); } remove { remove_DeviceRestoreStorageExistingFileFound(value); } }
        event ISCEvents_DeviceRestoreStorageCompleteEventHandler ISCEvents_Event.DeviceRestoreStorageComplete { add { add_DeviceRestoreStorageComplete(value); } remove { remove_DeviceRestoreStorageComplete(value); } }
        event ISCEvents_DeviceFormatStorageDriveProgressEventHandler ISCEvents_Event.DeviceFormatStorageDriveProgress { add { add_DeviceFormatStorageDriveProgress(value); } remove { remove_DeviceFormatStorageDriveProgress(value); } }
        event ISCEvents_DeviceFormatStorageDriveErrorEventHandler ISCEvents_Event.DeviceFormatStorageDriveError { add { add_DeviceFormatStorageDriveError(value); } remove { remove_DeviceFormatStorageDriveError(value); } }
        event ISCEvents_DeviceFormatStorageDriveCompleteEventHandler ISCEvents_Event.DeviceFormatStorageDriveComplete { add { add_DeviceFormatStorageDriveComplete(value); } remove { remove_DeviceFormatStorageDriveComplete(value); } }
        event ISCEvents_DeviceCopyStorageFileProgressEventHandler ISCEvents_Event.DeviceCopyStorageFileProgress { add { add_DeviceCopyStorageFileProgress(value); } remove { remove_DeviceCopyStorageFileProgress(value); } }
        event ISCEvents_DeviceCopyStorageFileErrorEventHandler ISCEvents_Event.DeviceCopyStorageFileError { add { add_DeviceCopyStorageFileError(value); } remove { remove_DeviceCopyStorageFileError(value); } }
        event ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler ISCEvents_Event.DeviceCopyStorageFileExistingFileFound { add { add_DeviceCopyStorageFileExistingFileFound(value); } remove { remove_DeviceCopyStorageFileExistingFileFound(value); } }
        event ISCEvents_DeviceCopyStorageFileCompleteEventHandler ISCEvents_Event.DeviceCopyStorageFileComplete { add { add_DeviceCopyStorageFileComplete(value); } remove { remove_DeviceCopyStorageFileComplete(value); } }
    }

    // The delegates of the ISCEvents methods not declared in their own files; the component's ref
    // flags are out parameters for the handler.
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceCopyStorageFileProgressEventHandler([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string From, [In, MarshalAs(UnmanagedType.BStr)] string To, [In] int PercentComplete, out bool Cancel);

    /// <summary>
    /// The handler receives only the device id as a BSTR, not a device object.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceDisconnectedEventHandler([MarshalAs(UnmanagedType.BStr)] string DeviceId);

    /// <summary>
    /// RequestId comes first in every storage delegate here, so events that carry the same value
    /// can be matched to one operation.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceFormatStorageDriveCompleteEventHandler([In] int RequestId, [In] int CompletionCode);

    /// <summary>
    /// Unlike the restore error delegate, this one has no out parameter, so a format error cannot
    /// be answered from the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceFormatStorageDriveErrorEventHandler([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode);

    /// <summary>
    /// There is no out Cancel here, so format progress cannot be stopped from its handler, unlike
    /// restore progress and copy progress.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceFormatStorageDriveProgressEventHandler([In] int RequestId, [In] ScFormatStorageProgress Progress, [In, MarshalAs(UnmanagedType.BStr)] string AdditionalInformation, [In] int PercentComplete);

    /// <summary>
    /// The files that were not restored arrive packed into one BSTR rather than as a collection.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceRestoreStorageCompleteEventHandler([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FilesNotRestored, [In] int CompletionCode);

    /// <summary>
    /// The handler gets CanContinue and must assign Continue before it returns, because C# requires
    /// every out parameter to be assigned on each return path.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceRestoreStorageErrorEventHandler([In] int RequestId, [In] ScErrorDescription ErrorDescription, [In] int ErrorCode, [In] bool CanContinue, out bool Continue);

    /// <summary>
    /// Both sizes are 32-bit ints, so they range up to 2,147,483,647 bytes. OverwriteFile and
    /// Cancel are out parameters, and the handler must set both.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler([In] int RequestId, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] DateTime ExistingFileDateTime, [In] int ExistingFileSizeBytes, [In] DateTime RestoreFileDateTime, [In] int RestoreFileSizeBytes, out ScOverwrite OverwriteFile, out bool Cancel);

    /// <summary>
    /// Progress gives the restore stage, PercentComplete gives the share done, and setting Cancel
    /// asks the component to stop.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCEvents_DeviceRestoreStorageProgressEventHandler([In] int RequestId, [In] ScRestoreProgress Progress, [In, MarshalAs(UnmanagedType.BStr)] string AdditionalInformation, [In] int PercentComplete, out bool Cancel);

    /// <summary>
    /// This interface declares no members, so a reference of this type can only be held, compared
    /// or passed on.
    /// </summary>
    public interface ISCDevice
    {
    }

    public interface ISCDeviceCollection
    {
    }

    /// <summary>
    /// ISCArchive is the type that ISCRestoreArchiveCollection.Add accepts.
    /// </summary>
    public interface ISCArchive
    {
    }

    /// <summary>
    /// ISCArchiveDriveCollection is the type that get_ArchiveDrives returns.
    /// </summary>
    public interface ISCArchiveDriveCollection
    {
    }

    /// <summary>
    /// What drives, directories and files share; the derived interfaces repeat these members.
    /// </summary>
    public interface ISCDeviceStorage
    {
        /// <summary>
        /// Dispatch id 0 is the IDispatch default member, so a late-bound read of a storage object
        /// with no member name yields Path.
        /// </summary>
        [DispId(0)]
        string Path { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1)]
        ScStorageType Type { get; }
    }

    /// <summary>
    /// Through ISCDeviceStorageDrive and ISCDeviceStorageDirectory, only the inherited Path and
    /// Type can be called.
    /// </summary>
    public interface ISCDeviceStorageDrive : ISCDeviceStorage
    {
    }

    public interface ISCDeviceStorageDirectory : ISCDeviceStorage
    {
    }

    /// <summary>
    /// The interface of RestoreArchiveCollectionClass.
    /// </summary>
    public interface ISCRestoreArchiveCollection : IEnumerable
    {
        /// <summary>
        /// Add takes an archive, but Remove works by position. A caller therefore finds the index
        /// first, for example by enumerating through IEnumerable.
        /// </summary>
        [DispId(2)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] ISCArchive Archive);

        [DispId(3)]
        void Remove([In] int Index);
    }

    /// <summary>
    /// RestoreArchiveCollection adds nothing beyond the collection interface and has no event side.
    /// </summary>
    public interface RestoreArchiveCollection : ISCRestoreArchiveCollection
    {
    }

    /// <summary>
    /// The coclass interface of SCAsyncStreamSinkClass.
    /// </summary>
    [ComImport, Guid("9CAC8722-0DCE-40AB-99EF-B9B1096AC191"), CoClass(typeof(SCAsyncStreamSinkClass))]
    public interface SCAsyncStreamSink : ISCSequentialStreamAsync, ISCSequentialStreamSink_Event
    {
    }

    // SCAsyncStreamSinkClass and SoftwareInstallClass declare no events, so these two event
    // interfaces are empty.
    [ComEventInterface(typeof(ISCSequentialStreamSink), typeof(ISCSequentialStreamSink_EventProvider)), ComVisible(false)]
    public interface ISCSequentialStreamSink_Event
    {
    }

    /// <summary>
    /// This interface declares no events, so SoftwareInstall references expose none. The attribute
    /// still names the source interface and the provider type.
    /// </summary>
    [ComEventInterface(typeof(ISCSWEvents), typeof(ISCSWEvents_EventProvider)), ComVisible(false)]
    public interface ISCSWEvents_Event
    {
    }

    /// <summary>
    /// The interface of SoftwareInstallClass: installs a package file on the phone.
    /// </summary>
    public interface ISCSWApplication
    {
        /// <summary>
        /// Install takes the package path as a BSTR and returns no value.
        /// </summary>
        [DispId(1)]
        void Install([In, MarshalAs(UnmanagedType.BStr)] string InstallFileName);

        /// <summary>
        /// Dispatch id 4 takes a stub name as a BSTR and returns an ISCSWIInstalledApplication
        /// interface pointer.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCSWIInstalledApplication _InstalledApplicationForStub([In, MarshalAs(UnmanagedType.BStr)] string StubName);
    }

    /// <summary>
    /// SoftwareInstall joins the install methods with the empty event interface into one reference
    /// type.
    /// </summary>
    public interface SoftwareInstall : ISCSWApplication, ISCSWEvents_Event
    {
    }

    public interface ISCSWError
    {
    }

    public interface ISCSWComponent
    {
    }

    public interface ISCSWCertificateChain
    {
    }

    /// <summary>
    /// ISCSWAbortRetrySkipDialog, ISCSWErrorDialog, ISCSWDriveSelectionDialog and
    /// ISCSWConfirmationDialog all derive from ISCSWDialog. Code can accept any of the four as
    /// ISCSWDialog and test for the concrete kind with is or as.
    /// </summary>
    public interface ISCSWDialog
    {
    }

    public interface ISCSWAbortRetrySkipDialog : ISCSWDialog
    {
    }

    public interface ISCSWErrorDialog : ISCSWDialog
    {
    }

    public interface ISCSWDriveSelectionDialog : ISCSWDialog
    {
    }

    public interface ISCSWConfirmationDialog : ISCSWDialog
    {
    }
}
