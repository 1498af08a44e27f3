/*
 * Declares COM interop contracts through which managed code works with an external COM object.
 * ISCSWEvents is the callback interface that object calls with status events, progress and a
 * series of dialog objects, and each of its methods has a matching delegate for surfacing it as a
 * .NET event. A dialog arrives as a live COM interface: the handler reads its read-only properties
 * and writes the settable ones, such as CanContinue, Reply, SelectedLanguage or an option's
 * Selected, before returning. Every interface is ComImport, so each member call is forwarded to
 * the COM object and nothing here keeps state. Declaration order and DispIds must keep matching
 * the COM type library.
 */
namespace ValteVan
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Callback interface invoked by the COM object. An IDispatch caller picks a method by its
    /// DispId, not by declaration order, which is why the members can appear as 1, 10, 13, 4 and so
    /// on; a changed DispId would no longer match.
    /// </summary>
    [ComImport, Guid("D35EBEB7-3DAD-47A5-BE3A-3F63936F5A17"), TypeLibType(0x1000), InterfaceType(2)]
    public interface ISCSWEvents
    {
        /// <summary>
        /// avbAbort is passed by reference, so the value the caller reads after return is whatever
        /// the handler left in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void SWIEvent([In] ScSWEvent Event, ref bool avbAbort);
        /// <summary>
        /// Each SWIDisplay method passes a dialog as an interface pointer and returns void, so
        /// writing to the dialog's settable properties before returning is the only way a handler
        /// can answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void SWIDisplayUsernamePasswordDialog([MarshalAs(UnmanagedType.Interface)] ISCSWUsernamePasswordDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void SWIDisplayOTAReportDialog([MarshalAs(UnmanagedType.Interface)] ISCSWOTAReportDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void SWIDisplayLanguageSelectionDialog([MarshalAs(UnmanagedType.Interface)] ISCSWLanguageSelectionDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void SWIDisplayAbortRetrySkipDialog([MarshalAs(UnmanagedType.Interface)] ISCSWAbortRetrySkipDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SWIDisplayOptionsSelectionDialog([MarshalAs(UnmanagedType.Interface)] ISCSWOptionsSelectionDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void SWIDisplayDriveSelectionDialog([MarshalAs(UnmanagedType.Interface)] ISCSWDriveSelectionDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SWIDisplayReplaceExistingDialog([MarshalAs(UnmanagedType.Interface)] ISCSWReplaceExistingDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void SWIDisplayConfirmationDialog([MarshalAs(UnmanagedType.Interface)] ISCSWConfirmationDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void SWIDisplayQuestionDialog([MarshalAs(UnmanagedType.Interface)] ISCSWQuestionDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void SWIDisplayErrorDialog([MarshalAs(UnmanagedType.Interface)] ISCSWErrorDialog Dialog);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void SWIDisplayInformationDialog([MarshalAs(UnmanagedType.Interface)] ISCSWInformationDialog Dialog);
        /// <summary>
        /// PercentComplete is a 16-bit value, and avbAbort is written back the same way as in
        /// SWIEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SWIProgress([In] short PercentComplete, ref bool avbAbort);
    }

    /// <summary>
    /// There is one delegate per ISCSWEvents method, with the same parameters. ComVisible(false)
    /// keeps these delegates out of anything exported to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayAbortRetrySkipDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWAbortRetrySkipDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayConfirmationDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWConfirmationDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayDriveSelectionDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWDriveSelectionDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayErrorDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWErrorDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayInformationDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWInformationDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayLanguageSelectionDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWLanguageSelectionDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayOTAReportDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWOTAReportDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayOptionsSelectionDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWOptionsSelectionDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayQuestionDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWQuestionDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayReplaceExistingDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWReplaceExistingDialog Dialog);

    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIDisplayUsernamePasswordDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ISCSWUsernamePasswordDialog Dialog);

    /// <summary>
    /// Here avbAbort is out rather than the interface's ref, so every handler must assign it before
    /// returning and cannot read the value the caller passed in.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIEventEventHandler([In] ScSWEvent Event, out bool avbAbort);

    /// <summary>
    /// The same out rule applies here: each progress handler must assign avbAbort.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISCSWEvents_SWIProgressEventHandler([In] short PercentComplete, out bool avbAbort);

    /// <summary>
    /// Exposes a read-only Name and UID plus Uninstall. Name comes back as a BSTR, which interop
    /// turns into a managed string.
    /// </summary>
    [ComImport, TypeLibType(0x10c0), Guid("230C3057-1CF6-427B-9C6A-2FCA26CB86A9")]
    public interface ISCSWIInstalledApplication
    {
        [DispId(1)]
        string Name { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        uint UID { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Runs on the COM object behind this reference, and a failing HRESULT surfaces as a
        /// managed exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Uninstall();
    }

    /// <summary>
    /// Follows the COM collection pattern of a default indexed member, Count and an enumerator, so
    /// both indexing and foreach work from C#.
    /// </summary>
    [ComImport, TypeLibType(0x10c0), Guid("B3EC546B-CDA7-416A-B484-1BA3366D87E3")]
    public interface ISCSWIInstalledApplicationsCollection : IEnumerable
    {
        /// <summary>
        /// DispId 0 makes this the default member. Key is marshalled as a VARIANT, and which key
        /// values are accepted is decided by the COM object.
        /// </summary>
        [DispId(0)]
        ISCSWIInstalledApplication this[[In, MarshalAs(UnmanagedType.Struct)] object Key] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// DispId -4 is the standard new-enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which is what foreach walks.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Splits a requested version into 16-bit Major and Minor and a 32-bit Build; for example,
    /// 2.1.345 would read as Major 2, Minor 1, Build 345.
    /// </summary>
    [ComImport, TypeLibType(0x10c0), Guid("32CC4122-0F3C-4C89-B4DC-3AE4830E0351")]
    public interface ISCSWIncompatible : ISCSWError
    {
        [DispId(1)]
        ScSWErrorType Type { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        short RequestedVersionMinor { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        short RequestedVersionMajor { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        int RequestedVersionBuild { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Like every dialog interface in this file, it starts with Component at DispId 1 and
    /// CanContinue at DispId 2. Here CanContinue is the only writable member, so it is the only
    /// answer a handler can give.
    /// </summary>
    [TypeLibType(0x10c0), Guid("5832A94A-32B2-44DD-815F-684123560A2F"), ComImport]
    public interface ISCSWInformationDialog : ISCSWDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// VariantBool marshals the setter's bool as a 16-bit VARIANT_BOOL, in which true is -1
        /// rather than 1.
        /// </summary>
        [DispId(2)]
        bool CanContinue { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        string Text { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(4)]
        ScSWButtons Buttons { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [TypeLibType(0x10c0), ComImport, Guid("EBB1A73C-4A0E-423C-A058-294E7BE5B5E5")]
    public interface ISCSWLanguageSelectionDialog : ISCSWDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(2)]
        bool CanContinue { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.VariantBool), In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// SelectedLanguage is writable and Languages is read-only; both use 16-bit values.
        /// </summary>
        [DispId(3)]
        short SelectedLanguage { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Each read of this property is a call to the COM object, which returns the array as a
        /// SAFEARRAY.
        /// </summary>
        [DispId(4)]
        short[] Languages { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// OTAResponseCode and ReportBody can only be read, so CanContinue is again the handler's only
    /// reply.
    /// </summary>
    [TypeLibType(0x10c0), Guid("037C8932-E946-4D32-817E-78208A827F1F"), ComImport]
    public interface ISCSWOTAReportDialog : ISCSWDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(2)]
        bool CanContinue { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int OTAResponseCode { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        [DispId(4)]
        string ReportBody { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    [TypeLibType(0x10c0), Guid("F59C2D9D-35ED-41B5-8E82-13653D4E1313"), ComImport]
    public interface ISCSWOption
    {
        [DispId(1)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The setter is a COM call, so a change to Selected reaches the COM object at once.
        /// </summary>
        [DispId(2)]
        bool Selected { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// Uses the same indexer, Count and enumerator layout as the installed-applications collection,
    /// with DispIds 0, 1 and -4.
    /// </summary>
    [Guid("BF518191-056F-4BE1-837D-C50B2E5EC740"), TypeLibType(0x10c0), ComImport]
    public interface ISCSWOptions : IEnumerable
    {
        [DispId(0)]
        ISCSWOption this[[In, MarshalAs(UnmanagedType.Struct)] object Key] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    [TypeLibType(0x10c0), ComImport, Guid("FB926BE9-7DC3-4985-A38E-0C41F1CEAFC7")]
    public interface ISCSWOptionsSelectionDialog : ISCSWDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        bool CanContinue { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: In, MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }
        /// <summary>
        /// Options itself is read-only, but the options it returns can still be changed through
        /// their Selected property.
        /// </summary>
        [DispId(3)]
        ISCSWOptions Options { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [TypeLibType(0x10c0), Guid("2173CCFD-2F7E-4AE7-A296-31EF622B84C1"), ComImport]
    public interface ISCSWQuestionDialog : ISCSWDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        bool CanContinue { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: MarshalAs(UnmanagedType.VariantBool), In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        ScSWQuestionType Type { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Reply is the writable answer to this dialog, and Type can only be read.
        /// </summary>
        [DispId(4)]
        ScSWQuestionReply Reply { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }

    /// <summary>
    /// A derived ComImport interface does not carry its base's members into its own layout. The
    /// four question-dialog members are therefore redeclared here first, with the same DispIds 1 to
    /// 4, and the existing-version members 5 to 7 follow them; reordering could send a vtable call
    /// to the wrong member.
    /// </summary>
    [Guid("985D18C0-AAAB-44AA-AD99-DEB282FFAC15"), ComImport, TypeLibType(0x10c0)]
    public interface ISCSWReplaceExistingDialog : ISCSWQuestionDialog
    {
        [DispId(1)]
        ISCSWComponent Component { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        bool CanContinue { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: MarshalAs(UnmanagedType.VariantBool), In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        ScSWQuestionType Type { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        ScSWQuestionReply Reply { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set; }
        /// <summary>
        /// Uses the same version split as ISCSWIncompatible, with a 16-bit minor and major and a
        /// 32-bit build. Minor is declared before Major, and that slot order must stay as it is.
        /// </summary>
        [DispId(5)]
        short ExistingMinor { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }
        [DispId(6)]
        short ExistingMajor { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(7)]
        int ExistingBuild { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
