/*
 * Extends the file interface with the owning drive and a refresh call. Every member of
 * ISCDeviceStorageFile is declared again here with the same order and DispIds, because a
 * COM-imported interface takes no vtable slots from its base. Drive and Refresh follow at DispIds
 * 201 and 202.
 */
namespace ValteVan
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [DefaultMember("Path")]
    [Guid("FEE85516-90A7-4D4E-8F3D-13879317415E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ISCDeviceStorageFile2 : ISCDeviceStorageFile
    {
        /// <summary>
        /// Keep these first eleven members identical in order to ISCDeviceStorageFile; shifting one
        /// moves every later slot, and calls then land on the wrong server method.
        /// </summary>
        [DispId(0)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        [DispId(1)]
        ScStorageType Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get;}

        [DispId(101)]
        int Attributes { [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] [param: In] set;}

        [DispId(102)]
        int Size { [MethodImpl(MethodImplOptions.InternalCall), DispId(102)] get;}

        [DispId(103)]
        DateTime LastModified { [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] get;}

        [DispId(104)]
        string FileName { [MethodImpl(MethodImplOptions.InternalCall), DispId(104)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int CopyToPC([In, MarshalAs(UnmanagedType.BStr)] string ToPath);

        [DispId(106)]
        ISCDeviceStorageDirectory Parent { [MethodImpl(MethodImplOptions.InternalCall), DispId(106)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void Delete();

        [DispId(108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rename([In, MarshalAs(UnmanagedType.BStr)] string NewName);

        [DispId(109)]
        string MIMEType { [MethodImpl(MethodImplOptions.InternalCall), DispId(109)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        /// <summary>
        /// Returns the newer drive interface, so callers get VolumeLabel, capacity and Refresh
        /// without a cast.
        /// </summary>
        [DispId(201)]
        ISCDeviceStorageDrive2 Drive { [MethodImpl(MethodImplOptions.InternalCall), DispId(201)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        /// <summary>
        /// Occupies the final vtable slot, after Drive and all the repeated base members.
        /// </summary>
        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
    }
}
