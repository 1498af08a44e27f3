/*
 * Declares the COM interop surface that managed code uses to reach a native software-install,
 * backup and restore component, so every member body here is supplied by the COM runtime rather
 * than by C#. Error detail interfaces return a ScSWErrorType code plus either name lists or an
 * HRESULT; a signature, a credentials dialog, and stream interfaces carry the rest of the data.
 * Synchronous stream calls hand data back through return values and out parameters. The
 * asynchronous stream class returns nothing, and its results can only come back through the OnRead
 * and OnWrite events of ISCSequentialStreamSink. The ComImport classes are created from the GUID
 * on each class, and the enums give names to the integer codes passed across that boundary.
 */
namespace ValteVan {
    /// <summary>
    /// Provides information about error ScSWRunningError.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    [System.Runtime.InteropServices.GuidAttribute("12EA224E-4F46-4C49-A18D-5717B5605255")]
    public interface ISCSWRunningError : ISCSWError {
        /// <summary>
        /// Type: int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ScSWErrorType Type {
            // The getter has no body: InternalCall plus ComImport makes the runtime forward the
            // call to the COM object. The raw integer is cast to ScSWErrorType, so a code the enum
            // does not name still arrives as an unnamed value rather than failing.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }

        /// <summary>
        /// Applications: array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string[] Applications {
            // A string[] return on a COM interface is marshaled by default from a SAFEARRAY of
            // BSTRs. Nothing here guarantees a non-null array, so check for null before iterating
            // the application names.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
    }
    
    /// <summary>
    /// Provides information about error ScSWRuntimeError.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    [System.Runtime.InteropServices.GuidAttribute("0E18A48F-E6BD-41E1-BE52-42EB0EDEB41C")]
    public interface ISCSWRuntimeError : ISCSWError {
        /// <summary>
        /// Type: int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ScSWErrorType Type {
            // Uses the same dispatch ID 1 as the Type property on the running and shared error
            // interfaces, so late-bound callers reach the error code through the same slot on any
            // of them.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }

        /// <summary>
        /// Result: HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Result {
            // UnmanagedType.Error hands the HRESULT back as a plain int instead of turning it into
            // an exception. Negative values are failures: for example, 0x80004005 reads here as
            // -2147467259, and Marshal.GetExceptionForHR can turn it into an exception if one is
            // wanted.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
            get;
        }
    }

    /// <summary>
    /// Provides information about error ScSWSharedError.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("3C5DD50E-B4DD-4E3B-A81F-D5F2E125F8B8")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSWSharedError : ISCSWError {
        /// <summary>
        /// Type: int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ScSWErrorType Type {
            // Shares dispatch ID 1 and the ScSWErrorType return type with the other error
            // interfaces, so code that only needs the error code can treat them alike.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }

        /// <summary>
        /// Components: array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string[] Components {
            // The component names come back as a managed string array. As with Applications, check
            // for null before iterating, because nothing in the declaration promises a non-null or
            // non-empty array.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
    }

    /// <summary>
    /// Provides information about interface ScSWSignature.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("6C31DD8D-CC37-4FC8-AB0D-2460908161C9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSWSignature {
        #region ISCSWSignature Members

        /// <summary>
        /// Dispatch ID 1 identifies Time for late-bound callers. The property is read-only because
        /// only a getter is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        System.DateTime Time {
            // A COM DATE is marshaled by default into System.DateTime. An OLE date carries no time
            // zone, so the result has DateTimeKind.Unspecified, and callers must not assume UTC or
            // local time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }

        /// <summary>
        /// Dispatch ID 2 names the certificate chain behind this signature. Like Time, it is
        /// read-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        ISCSWCertificateChain Chain {
            // MarshalAs Interface wraps the returned COM pointer in a runtime callable wrapper
            // typed as ISCSWCertificateChain. A null pointer becomes null, so check for it before
            // use.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        #endregion
    }

    /// <summary>
    /// Provides information about interface ScSWUsernamePasswordDialog.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("188715D0-B6CD-47C7-9311-B38175A4D492")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSWUsernamePasswordDialog : ISCSWDialog {
        #region ISCSWUsernamePasswordDialog Members

        /// <summary>
        /// The component the credentials are requested for. It is read-only and shares dispatch ID
        /// 1 with the getter below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ISCSWComponent Component {
            // The COM interface pointer is wrapped as ISCSWComponent. A null pointer from the
            // native side arrives as null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// CanContinue is the only property on this dialog interface with both a getter and a
        /// setter, so it can be read and written.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool CanContinue {
            // A bool on a COM interface marshals as VARIANT_BOOL by default. Any nonzero value the
            // native side returns reads as true.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;

            // The getter and setter share dispatch ID 2; COM tells them apart by invoke kind
            // (property get versus property put), not by ID.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Username has only a setter, so a value written here cannot be read back through this
        /// interface. Keep your own copy if it is needed later.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string Username {
            // The managed string is converted to a BSTR for the call. A null string is passed as a
            // null BSTR, not as an empty one.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Password is write-only like Username and uses the next dispatch ID, 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        string Password {
            // Converted to a BSTR in the same way as Username. There is no getter, so the dialog's
            // stored value cannot be inspected from managed code.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        #endregion
    }

    /// <summary>
    /// Provides information about interface SCSequentialStream.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("958C903C-F817-4D0E-A6B6-05F0E49C9B77")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSequentialStream {
        #region ISCSequentialStream Members

        /// <summary>
        /// The object parameter is marshaled as a VARIANT, so passing a byte[] sends a VARIANT
        /// holding a SAFEARRAY of bytes. PreserveSig is absent, so a failing HRESULT throws a
        /// COMException and the int is the method's return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int Write([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ByteArray);

        /// <summary>
        /// BytesToRead goes in and the data comes back in Data as a VARIANT converted to object.
        /// Check its runtime type before casting. A failing HRESULT is thrown as an exception
        /// rather than returned in the int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Read([System.Runtime.InteropServices.In()] int BytesToRead, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object Data);

        #endregion
    }

    /// <summary>
    /// Provides information about interface ISCSequentialStreamAsync.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("9CAC8722-0DCE-40AB-99EF-B9B1096AC191")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSequentialStreamAsync {
        #region ISCSequentialStreamAsync Members

        /// <summary>
        /// Unlike the synchronous Write, this returns nothing. The only outcome channel declared
        /// for it is the sink's OnWrite, which carries an HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Write([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ByteArray);

        /// <summary>
        /// Takes only a byte count and has no out parameter. In this code, read data can only reach
        /// the caller through the OnRead callback of ISCSequentialStreamSink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Read([System.Runtime.InteropServices.In()] int BytesToRead);

        #endregion
    }

    /// <summary>
    /// Provides information about interface ISCSequentialStreamProperties.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("9937F346-39C7-4C4D-AE17-AAB6EA77ACE7")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface ISCSequentialStreamProperties {
        /// <summary>
        /// Dispatch ID 100 sits apart from the stream interfaces' IDs 1 and 2. The unit of the
        /// timeout is not stated in this code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        int ReadTimeout {
            // Reading returns the current timeout as a plain int, with no range enforced on the
            // managed side.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            get;

            // Any int, including zero or negative values, is passed through unchanged. Whether it
            // is accepted is decided by the COM object.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }

    /// <summary>
    /// Provides information about event ISCSequentialStreamSink.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ISCSequentialStreamSink_OnReadEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object pbData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)] int hError);

    /// <summary>
    /// Provides information about event ISCSequentialStreamSink.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ISCSequentialStreamSink_OnWriteEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)] int hError);

    /// <summary>
    /// Provides information about interface ISCSequentialStreamSink.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(2)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4096)]
    [System.Runtime.InteropServices.GuidAttribute("FCBB0460-EEF1-43BC-B620-C1DC7CE52F28")]
    public interface ISCSequentialStreamSink {
        
        /// <summary>
        /// The callback receives the data as a VARIANT converted to object, together with an
        /// HRESULT as an int. Check hError for a negative value before using pbData.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnRead([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object pbData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)] int hError);

        /// <summary>
        /// Carries only an HRESULT. A negative hError means the matching asynchronous Write failed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void OnWrite([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)] int hError);
    }

    /// <summary>
    /// Provides information about class RestoreArchiveCollection.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.GuidAttribute("277B9733-07DB-4654-B234-55BBB75A302F")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class RestoreArchiveCollectionClass : ISCRestoreArchiveCollection, RestoreArchiveCollection, System.Collections.IEnumerable {
        /// <summary>
        /// Dispatch ID -4 is the standard COM DISPID_NEWENUM. The custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator, which is what lets foreach walk the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Custo" +
            "mMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" +
            "")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Add method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add(
                    [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISCArchive Archive);

        /// <summary>
        /// Remove method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove(
                    [System.Runtime.InteropServices.In] int Index);
    }

    /// <summary>
    /// Provides information about class SCAsyncStreamSinkClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("2AB1217F-E5C6-44B5-9920-F5CAAAAB78EE")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("ValteVan.ISCSequentialStreamSink\0\0")]
    public class SCAsyncStreamSinkClass : ISCSequentialStreamAsync, SCAsyncStreamSink, ISCSequentialStreamSink_Event {
        
        /// <summary>
        /// An extern body with InternalCall routes the call to the COM object created from this
        /// class's GUID. The Write call returns before any OnWrite event can report its outcome.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Write(
                    [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ByteArray);

        /// <summary>
        /// Subscribe to the OnRead event through ISCSequentialStreamSink_Event before calling this.
        /// The call returns void, so an unsubscribed caller has no other way to receive the bytes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Read(
                    [System.Runtime.InteropServices.In] int BytesToRead);
    }

    /// <summary>
    /// The values start at 1, so default(ScBackupProgress), which is 0, matches no named stage.
    /// Treat 0 as not started or unknown rather than as a valid stage.
    /// </summary>
    public enum ScBackupProgress {

        /// <summary>
        /// scBackupClosingApplications = 1.
        /// </summary>
        scBackupClosingApplications = 1,

        /// <summary>
        /// scBackupAnalysing = 2.
        /// </summary>
        scBackupAnalysing = 2,

        /// <summary>
        /// scBackupCopyingFiles = 3.
        /// </summary>
        scBackupCopyingFiles = 3,

        /// <summary>
        /// scBackupStartingApplications = 4.
        /// </summary>
        scBackupStartingApplications = 4,

        /// <summary>
        /// scBackupRebootingPhone = 5.
        /// </summary>
        scBackupRebootingPhone = 5,

        /// <summary>
        /// scBackupWaitingForPhone = 6.
        /// </summary>
        scBackupWaitingForPhone = 6,
    }

    /// <summary>
    /// Zero is scBatteryNotSupported, so an uninitialized value of this type reads as not supported
    /// rather than as good or low.
    /// </summary>
    public enum ScDriveBatteryState {

        /// <summary>
        /// scBatteryNotSupported = 0.
        /// </summary>
        scBatteryNotSupported = 0,

        /// <summary>
        /// scBatteryGood = 1.
        /// </summary>
        scBatteryGood = 1,

        /// <summary>
        /// scBatteryLow = 2.
        /// </summary>
        scBatteryLow = 2,
    }

    /// <summary>
    /// The codes run from 1 to 11 with no member for 0. A default or unset value therefore names no
    /// error, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum ScErrorDescription {

        /// <summary>
        /// scUnexpectedError = 1.
        /// </summary>
        scUnexpectedError = 1,

        /// <summary>
        /// scInvalidPCArchivePath = 2.
        /// </summary>
        scInvalidPCArchivePath = 2,

        /// <summary>
        /// scBackupServiceOpenFail = 3.
        /// </summary>
        scBackupServiceOpenFail = 3,

        /// <summary>
        /// scCloseDeviceAppsFail = 4.
        /// </summary>
        scCloseDeviceAppsFail = 4,

        /// <summary>
        /// scBackupVersionCheckFail = 5.
        /// </summary>
        scBackupVersionCheckFail = 5,

        /// <summary>
        /// scAnalyseDifferencesFail = 6.
        /// </summary>
        scAnalyseDifferencesFail = 6,

        /// <summary>
        /// scDeviceDisconnected = 7.
        /// </summary>
        scDeviceDisconnected = 7,

        /// <summary>
        /// scPathNotFound = 8.
        /// </summary>
        scPathNotFound = 8,

        /// <summary>
        /// scFileAlreadyExists = 9.
        /// </summary>
        scFileAlreadyExists = 9,

        /// <summary>
        /// scDiskFull = 10.
        /// </summary>
        scDiskFull = 10,

        /// <summary>
        /// scRebootingPhoneNotFound = 11.
        /// </summary>
        scRebootingPhoneNotFound = 11,
    }

    /// <summary>
    /// Has a single member with value 1. Any other value received from the native side, including
    /// 0, is unnamed.
    /// </summary>
    public enum ScFormatStorageProgress {

        /// <summary>
        /// scFormatStorageFormatting = 1.
        /// </summary>
        scFormatStorageFormatting = 1,
    }

    /// <summary>
    /// Zero is scMediaNotPresent, so a default-initialized value already means no media. The values
    /// run from 0 to 8 without gaps.
    /// </summary>
    public enum ScMediaType {

        /// <summary>
        /// scMediaNotPresent = 0.
        /// </summary>
        scMediaNotPresent = 0,

        /// <summary>
        /// scMediaUnknown = 1.
        /// </summary>
        scMediaUnknown = 1,

        /// <summary>
        /// scMediaFloppy = 2.
        /// </summary>
        scMediaFloppy = 2,

        /// <summary>
        /// scMediaHardDisk = 3.
        /// </summary>
        scMediaHardDisk = 3,

        /// <summary>
        /// scMediaCdRom = 4.
        /// </summary>
        scMediaCdRom = 4,

        /// <summary>
        /// scMediaRam = 5.
        /// </summary>
        scMediaRam = 5,

        /// <summary>
        /// scMediaFlash = 6.
        /// </summary>
        scMediaFlash = 6,

        /// <summary>
        /// scMediaRom = 7.
        /// </summary>
        scMediaRom = 7,

        /// <summary>
        /// scMediaRemote = 8.
        /// </summary>
        scMediaRemote = 8,
    }

    /// <summary>
    /// The values 0 to 3 alternate between a single-item answer and an apply-to-all answer, for no
    /// and yes. The default value 0 is scOverwriteNo.
    /// </summary>
    public enum ScOverwrite {

        /// <summary>
        /// scOverwriteNo = 0.
        /// </summary>
        scOverwriteNo = 0,

        /// <summary>
        /// scOverwriteNoAll = 1.
        /// </summary>
        scOverwriteNoAll = 1,

        /// <summary>
        /// scOverwriteYes = 2.
        /// </summary>
        scOverwriteYes = 2,

        /// <summary>
        /// scOverwriteYesAll = 3.
        /// </summary>
        scOverwriteYesAll = 3,
    }

    /// <summary>
    /// Like ScBackupProgress, this starts at 1, leaving 0 unnamed. Its numbering differs: there is
    /// no analysing stage, so the same stage name has a different number here (for example, copying
    /// files is 2 here and 3 in the backup enum).
    /// </summary>
    public enum ScRestoreProgress {

        /// <summary>
        /// scRestoreClosingApplications = 1.
        /// </summary>
        scRestoreClosingApplications = 1,

        /// <summary>
        /// scRestoreCopyingFiles = 2.
        /// </summary>
        scRestoreCopyingFiles = 2,

        /// <summary>
        /// scRestoreStartingApplications = 3.
        /// </summary>
        scRestoreStartingApplications = 3,

        /// <summary>
        /// scRestoreRebootingPhone = 4.
        /// </summary>
        scRestoreRebootingPhone = 4,

        /// <summary>
        /// scRestoreWaitingForPhone = 5.
        /// </summary>
        scRestoreWaitingForPhone = 5,
    }

    /// <summary>
    /// The default value 0 is EAbort, so an uninitialized reply variable of this type means abort.
    /// </summary>
    public enum ScSWAbortRetrySkip {

        /// <summary>
        /// EAbort = 0.
        /// </summary>
        EAbort = 0,

        /// <summary>
        /// ERetry = 1.
        /// </summary>
        ERetry = 1,

        /// <summary>
        /// ESkip = 2.
        /// </summary>
        ESkip = 2,
    }

    /// <summary>
    /// Zero is ESCSWIContinue, the single-button choice, so an unset value falls back to that
    /// layout.
    /// </summary>
    public enum ScSWButtons {

        /// <summary>
        /// ESCSWIContinue = 0.
        /// </summary>
        ESCSWIContinue = 0,

        /// <summary>
        /// ESCSWIContinueCancel = 1.
        /// </summary>
        ESCSWIContinueCancel = 1,

        /// <summary>
        /// ESCSWIYesNo = 2.
        /// </summary>
        ESCSWIYesNo = 2,
    }

    /// <summary>
    /// The values are contiguous from 0 to 7. The default value 0 is ESISApp.
    /// </summary>
    public enum ScSWComponentType {

        /// <summary>
        /// ESISApp = 0.
        /// </summary>
        ESISApp = 0,

        /// <summary>
        /// ESISSystem = 1.
        /// </summary>
        ESISSystem = 1,

        /// <summary>
        /// ESISOption = 2.
        /// </summary>
        ESISOption = 2,

        /// <summary>
        /// ESISConfig = 3.
        /// </summary>
        ESISConfig = 3,

        /// <summary>
        /// ESISPatch = 4.
        /// </summary>
        ESISPatch = 4,

        /// <summary>
        /// ESISUpgrade = 5.
        /// </summary>
        ESISUpgrade = 5,

        /// <summary>
        /// EMIDletSuite = 6.
        /// </summary>
        EMIDletSuite = 6,

        /// <summary>
        /// EMIDlet = 7.
        /// </summary>
        EMIDlet = 7,
    }

    /// <summary>
    /// Every Type property on the error interfaces above returns this enum. The values are
    /// contiguous from 0 to 65, and 0 is ESCSWIErrNone, so a default value reads as no error.
    /// </summary>
    public enum ScSWErrorType {

        /// <summary>
        /// ESCSWIErrNone = 0.
        /// </summary>
        ESCSWIErrNone = 0,

        /// <summary>
        /// ESCSWIErrDevice = 1.
        /// </summary>
        ESCSWIErrDevice = 1,

        /// <summary>
        /// ESCSWIErrShared = 2.
        /// </summary>
        ESCSWIErrShared = 2,

        /// <summary>
        /// ESCSWIErrAlreadyInRom = 3.
        /// </summary>
        ESCSWIErrAlreadyInRom = 3,

        /// <summary>
        /// ESCSWIErrMissingDependency = 4.
        /// </summary>
        ESCSWIErrMissingDependency = 4,

        /// <summary>
        /// ESCSWIErrRequireVer = 5.
        /// </summary>
        ESCSWIErrRequireVer = 5,

        /// <summary>
        /// ESCSWIErrRequireVerOrGreater = 6.
        /// </summary>
        ESCSWIErrRequireVerOrGreater = 6,

        /// <summary>
        /// ESCSWIErrFileCorrupt = 7.
        /// </summary>
        ESCSWIErrFileCorrupt = 7,

        /// <summary>
        /// ESCSWIErrIncompatibleInstaller = 8.
        /// </summary>
        ESCSWIErrIncompatibleInstaller = 8,

        /// <summary>
        /// ESCSWIErrFileUnicode = 9.
        /// </summary>
        ESCSWIErrFileUnicode = 9,

        /// <summary>
        /// ESCSWIErrFileAscii = 10.
        /// </summary>
        ESCSWIErrFileAscii = 10,

        /// <summary>
        /// ESCSWIErrDiskNotPresent = 11.
        /// </summary>
        ESCSWIErrDiskNotPresent = 11,

        /// <summary>
        /// ESCSWIErrCannotRead = 12.
        /// </summary>
        ESCSWIErrCannotRead = 12,

        /// <summary>
        /// ESCSWIErrCannotDelete = 13.
        /// </summary>
        ESCSWIErrCannotDelete = 13,

        /// <summary>
        /// ESCSWIErrInvalidFileName = 14.
        /// </summary>
        ESCSWIErrInvalidFileName = 14,

        /// <summary>
        /// ESCSWIErrInvalidArchive = 15.
        /// </summary>
        ESCSWIErrInvalidArchive = 15,

        /// <summary>
        /// ESCSWIErrInvalidJavaVersion = 16.
        /// </summary>
        ESCSWIErrInvalidJavaVersion = 16,

        /// <summary>
        /// ESCSWIErrFileNotFound = 17.
        /// </summary>
        ESCSWIErrFileNotFound = 17,

        /// <summary>
        /// ESCSWIErrIconConversionError = 18.
        /// </summary>
        ESCSWIErrIconConversionError = 18,

        /// <summary>
        /// ESCSWIErrInvalidJadFile = 19.
        /// </summary>
        ESCSWIErrInvalidJadFile = 19,

        /// <summary>
        /// ESCSWIErrInvalidManifestFile = 20.
        /// </summary>
        ESCSWIErrInvalidManifestFile = 20,

        /// <summary>
        /// ESCSWIErrInsufficientSpaceOnDrive = 21.
        /// </summary>
        ESCSWIErrInsufficientSpaceOnDrive = 21,

        /// <summary>
        /// ESCSWIErrDownloadError = 22.
        /// </summary>
        ESCSWIErrDownloadError = 22,

        /// <summary>
        /// ESCSWIErrInvalidDownloadLocation = 23.
        /// </summary>
        ESCSWIErrInvalidDownloadLocation = 23,

        /// <summary>
        /// ESCSWIErrMissingIcon = 24.
        /// </summary>
        ESCSWIErrMissingIcon = 24,

        /// <summary>
        /// ESCSWIErrMIDletRunning = 25.
        /// </summary>
        ESCSWIErrMIDletRunning = 25,

        /// <summary>
        /// ESCSWIErrNoJavaAMSAuth = 26.
        /// </summary>
        ESCSWIErrNoJavaAMSAuth = 26,

        /// <summary>
        /// ESCSWIErrNoUnsignedUpgrade = 27.
        /// </summary>
        ESCSWIErrNoUnsignedUpgrade = 27,

        /// <summary>
        /// ESCSWIErrChainHasNoRoot = 28.
        /// </summary>
        ESCSWIErrChainHasNoRoot = 28,

        /// <summary>
        /// ESCSWIErrSignatureInvalid = 29.
        /// </summary>
        ESCSWIErrSignatureInvalid = 29,

        /// <summary>
        /// ESCSWIErrDateOutOfRange = 30.
        /// </summary>
        ESCSWIErrDateOutOfRange = 30,

        /// <summary>
        /// ESCSWIErrNameIsExcluded = 31.
        /// </summary>
        ESCSWIErrNameIsExcluded = 31,

        /// <summary>
        /// ESCSWIErrNameNotPermitted = 32.
        /// </summary>
        ESCSWIErrNameNotPermitted = 32,

        /// <summary>
        /// ESCSWIErrNotCACert = 33.
        /// </summary>
        ESCSWIErrNotCACert = 33,

        /// <summary>
        /// ESCSWIErrCertificateRevoked = 34.
        /// </summary>
        ESCSWIErrCertificateRevoked = 34,

        /// <summary>
        /// ESCSWIErrUnrecognizedCriticalExtension = 35.
        /// </summary>
        ESCSWIErrUnrecognizedCriticalExtension = 35,

        /// <summary>
        /// ESCSWIErrNoBasicConstraintInCACert = 36.
        /// </summary>
        ESCSWIErrNoBasicConstraintInCACert = 36,

        /// <summary>
        /// ESCSWIErrNoAcceptablePolicy = 37.
        /// </summary>
        ESCSWIErrNoAcceptablePolicy = 37,

        /// <summary>
        /// ESCSWIErrPathTooLong = 38.
        /// </summary>
        ESCSWIErrPathTooLong = 38,

        /// <summary>
        /// ESCSWIErrNegativePathLengthSpecified = 39.
        /// </summary>
        ESCSWIErrNegativePathLengthSpecified = 39,

        /// <summary>
        /// ESCSWIErrNamesDontChain = 40.
        /// </summary>
        ESCSWIErrNamesDontChain = 40,

        /// <summary>
        /// ESCSWIErrRequiredPolicyNotFound = 41.
        /// </summary>
        ESCSWIErrRequiredPolicyNotFound = 41,

        /// <summary>
        /// ESCSWIErrBadKeyUsage = 42.
        /// </summary>
        ESCSWIErrBadKeyUsage = 42,

        /// <summary>
        /// ESCSWIErrRootCertNotSelfSigned = 43.
        /// </summary>
        ESCSWIErrRootCertNotSelfSigned = 43,

        /// <summary>
        /// ESCSWIErrCriticalExtendedKeyUsage = 44.
        /// </summary>
        ESCSWIErrCriticalExtendedKeyUsage = 44,

        /// <summary>
        /// ESCSWIErrCriticalCertPoliciesWithQualifiers = 45.
        /// </summary>
        ESCSWIErrCriticalCertPoliciesWithQualifiers = 45,

        /// <summary>
        /// ESCSWIErrCriticalPolicyMapping = 46.
        /// </summary>
        ESCSWIErrCriticalPolicyMapping = 46,

        /// <summary>
        /// ESCSWIErrNoCertificate = 47.
        /// </summary>
        ESCSWIErrNoCertificate = 47,

        /// <summary>
        /// ESCSWIErrCertificateValidationException = 48.
        /// </summary>
        ESCSWIErrCertificateValidationException = 48,

        /// <summary>
        /// ESCSWIErrCertificateValidationError = 49.
        /// </summary>
        ESCSWIErrCertificateValidationError = 49,

        /// <summary>
        /// ESCSWIErrSignatureNotPresent = 50.
        /// </summary>
        ESCSWIErrSignatureNotPresent = 50,

        /// <summary>
        /// ESCSWIErrSignatureCouldNotBeDecrypted = 51.
        /// </summary>
        ESCSWIErrSignatureCouldNotBeDecrypted = 51,

        /// <summary>
        /// ESCSWIErrSignatureCouldNotBeValidated = 52.
        /// </summary>
        ESCSWIErrSignatureCouldNotBeValidated = 52,

        /// <summary>
        /// ESCSWIErrPartialInstall = 53.
        /// </summary>
        ESCSWIErrPartialInstall = 53,

        /// <summary>
        /// ESCSWIErrNoCodeSigningExtension = 54.
        /// </summary>
        ESCSWIErrNoCodeSigningExtension = 54,

        /// <summary>
        /// ESCSWIErrNoSupportedPolicyExtension = 55.
        /// </summary>
        ESCSWIErrNoSupportedPolicyExtension = 55,

        /// <summary>
        /// ESCSWIErrInvalidRevocationServerUrl = 56.
        /// </summary>
        ESCSWIErrInvalidRevocationServerUrl = 56,

        /// <summary>
        /// ESCSWIErrUnableToObtainCertificateStatus = 57.
        /// </summary>
        ESCSWIErrUnableToObtainCertificateStatus = 57,

        /// <summary>
        /// ESCSWIErrResponseSignatureValidationFailure = 58.
        /// </summary>
        ESCSWIErrResponseSignatureValidationFailure = 58,

        /// <summary>
        /// ESCSWIErrInvalidRevocationServerResponse = 59.
        /// </summary>
        ESCSWIErrInvalidRevocationServerResponse = 59,

        /// <summary>
        /// ESCSWIErrInvalidCertificateStatusInformation = 60.
        /// </summary>
        ESCSWIErrInvalidCertificateStatusInformation = 60,

        /// <summary>
        /// ESCSWIErrCertificateStatusIsUnknown = 61.
        /// </summary>
        ESCSWIErrCertificateStatusIsUnknown = 61,

        /// <summary>
        /// ESCSWIErrCertificateStatusIsRevoked = 62.
        /// </summary>
        ESCSWIErrCertificateStatusIsRevoked = 62,

        /// <summary>
        /// ESCSWIErrMidletUntrusted = 63.
        /// </summary>
        ESCSWIErrMidletUntrusted = 63,

        /// <summary>
        /// ESCSWIErrRuntime = 64.
        /// </summary>
        ESCSWIErrRuntime = 64,

        /// <summary>
        /// ESCSWIErrRunning = 65.
        /// </summary>
        ESCSWIErrRunning = 65,
    }

    /// <summary>
    /// The values run from 0 to 14 with no gaps. ECompleted (13) and EAborted (14) are the last two
    /// values.
    /// </summary>
    public enum ScSWEvent {

        /// <summary>
        /// EConnecting = 0.
        /// </summary>
        EConnecting = 0,

        /// <summary>
        /// ETransferringFileToDevice = 1.
        /// </summary>
        ETransferringFileToDevice = 1,

        /// <summary>
        /// EExtractingFilesOnDevice = 2.
        /// </summary>
        EExtractingFilesOnDevice = 2,

        /// <summary>
        /// EShuttingDownApps = 3.
        /// </summary>
        EShuttingDownApps = 3,

        /// <summary>
        /// ERemovingFiles = 4.
        /// </summary>
        ERemovingFiles = 4,

        /// <summary>
        /// EConfiguringDevice = 5.
        /// </summary>
        EConfiguringDevice = 5,

        /// <summary>
        /// EPerformingRevocationCheck = 6.
        /// </summary>
        EPerformingRevocationCheck = 6,

        /// <summary>
        /// ERevocationCheckComplete = 7.
        /// </summary>
        ERevocationCheckComplete = 7,

        /// <summary>
        /// ELoadingIcons = 8.
        /// </summary>
        ELoadingIcons = 8,

        /// <summary>
        /// EExtractingIcons = 9.
        /// </summary>
        EExtractingIcons = 9,

        /// <summary>
        /// EConvertingIcons = 10.
        /// </summary>
        EConvertingIcons = 10,

        /// <summary>
        /// ECreatingStubs = 11.
        /// </summary>
        ECreatingStubs = 11,

        /// <summary>
        /// EDownloadingJar = 12.
        /// </summary>
        EDownloadingJar = 12,

        /// <summary>
        /// ECompleted = 13.
        /// </summary>
        ECompleted = 13,

        /// <summary>
        /// EAborted = 14.
        /// </summary>
        EAborted = 14,
    }

    /// <summary>
    /// ESCSWIQuestYes is 0, so default(ScSWQuestionReply), or an uninitialized reply, reads as yes.
    /// Set a reply explicitly when no should be the fallback.
    /// </summary>
    public enum ScSWQuestionReply {

        /// <summary>
        /// ESCSWIQuestYes = 0.
        /// </summary>
        ESCSWIQuestYes = 0,

        /// <summary>
        /// ESCSWIQuestNo = 1.
        /// </summary>
        ESCSWIQuestNo = 1,
    }

    /// <summary>
    /// The values are contiguous from 0 to 7. The default value 0 is ESCSWIQuestReplaceExisting.
    /// </summary>
    public enum ScSWQuestionType {

        /// <summary>
        /// ESCSWIQuestReplaceExisting = 0.
        /// </summary>
        ESCSWIQuestReplaceExisting = 0,

        /// <summary>
        /// ESCSWIQuestContinuePartial = 1.
        /// </summary>
        ESCSWIQuestContinuePartial = 1,

        /// <summary>
        /// ESCSWIQuestShutDownApps = 2.
        /// </summary>
        ESCSWIQuestShutDownApps = 2,

        /// <summary>
        /// ESCSWIQuestConfirmCancel = 3.
        /// </summary>
        ESCSWIQuestConfirmCancel = 3,

        /// <summary>
        /// ESCSWIQuestIIncompatibleApp = 4.
        /// </summary>
        ESCSWIQuestIIncompatibleApp = 4,

        /// <summary>
        /// ESCSWIQuestUpgradeRMS = 5.
        /// </summary>
        ESCSWIQuestUpgradeRMS = 5,

        /// <summary>
        /// ESCSWIQuestPerformRevCheck = 6.
        /// </summary>
        ESCSWIQuestPerformRevCheck = 6,

        /// <summary>
        /// ESCSWIQuestCloseAllApps = 7.
        /// </summary>
        ESCSWIQuestCloseAllApps = 7,
    }

    /// <summary>
    /// The values start at 1, so 0 is not a named storage type, and Enum.IsDefined returns false
    /// for a default value.
    /// </summary>
    public enum ScStorageType {

        /// <summary>
        /// scDrive = 1.
        /// </summary>
        scDrive = 1,

        /// <summary>
        /// scDirectory = 2.
        /// </summary>
        scDirectory = 2,

        /// <summary>
        /// scFile = 3.
        /// </summary>
        scFile = 3,
    }

    /// <summary>
    /// Provides information about class SoftwareInstall.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.GuidAttribute("634FEC8E-168C-4A29-BA40-4FE68EEFDDFD")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("ValteVan.ISCSWEvents\0\0")]
    public class SoftwareInstallClass : ISCSWApplication, SoftwareInstall, ISCSWEvents_Event {
        /// <summary>
        /// Install method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Install([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstallFileName);

        /// <summary>
        /// Uses dispatch ID 4; this class declares no members with IDs 2 or 3. The stub name is
        /// sent as a BSTR, and the result is wrapped as an ISCSWIInstalledApplication, which is
        /// null if the native side returns a null pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ISCSWIInstalledApplication _InstalledApplicationForStub([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string StubName);
    }
}
