/*
 * Declares a dual COM interface, fixed by its Guid, for a drive object owned by the COM server:
 * label, capacity, free space, battery, attributes and media type, plus Format and Refresh. The
 * runtime lays out the vtable in declaration order and takes no slots from the inherited
 * interface, so the members must keep their order.
 */
namespace ValteVan
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// DispId 0 is the dispatch default value, so Path is what a late-bound caller gets when it
    /// reads the object itself.
    /// </summary>
    [DefaultMember("Path")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("CC8FA7B4-3E84-4375-B2C3-CEEDAFA4A298")]
    [ComImport]
    public interface ISCDeviceStorageDrive2 : ISCDeviceStorageDrive
    {
        [DispId(0)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        [DispId(1)]
        ScStorageType Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get;}

        /// <summary>
        /// The getter and setter share DispId 101, as IDispatch property get and put pairs do, and
        /// the setter sends the string as a BSTR.
        /// </summary>
        [DispId(101)]
        string VolumeLabel { [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] [param: In, MarshalAs(UnmanagedType.BStr)] set;}

        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Format();

        [DispId(103)]
        ISCDeviceStorageDirectory RootDirectory { [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        [DispId(201)]
        int UniqueId { [MethodImpl(MethodImplOptions.InternalCall), DispId(201)] get;}

        /// <summary>
        /// These are signed 32-bit values. Code that joins a High and a Low part into one 64-bit
        /// number must cast the Low one to uint first, or a Low of -1 sign-extends to all ones and
        /// swamps the High part.
        /// </summary>
        [DispId(202)]
        int CapacityHigh { [MethodImpl(MethodImplOptions.InternalCall), DispId(202)] get;}

        [DispId(203)]
        int CapacityLow { [MethodImpl(MethodImplOptions.InternalCall), DispId(203)] get;}

        [DispId(204)]
        int FreeSpaceHigh { [MethodImpl(MethodImplOptions.InternalCall), DispId(204)] get;}

        [DispId(205)]
        int FreeSpaceLow { [MethodImpl(MethodImplOptions.InternalCall), DispId(205)] get;}

        [DispId(206)]
        ScDriveBatteryState BatteryState { [MethodImpl(MethodImplOptions.InternalCall), DispId(206)] get;}

        [DispId(207)]
        int Attributes { [MethodImpl(MethodImplOptions.InternalCall), DispId(207)] get;}

        [DispId(208)]
        int MediaAttributes { [MethodImpl(MethodImplOptions.InternalCall), DispId(208)] get;}

        [DispId(209)]
        ScMediaType MediaType { [MethodImpl(MethodImplOptions.InternalCall), DispId(209)] get;}

        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
    }
}
