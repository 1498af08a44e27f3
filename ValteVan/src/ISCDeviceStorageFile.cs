/*
 * Declares the dual COM interface for a file on a device: metadata reads, a settable attribute
 * word, copying to the PC, deletion, renaming and access to the parent directory. Each call goes
 * to the server object through the runtime's COM wrapper, in the vtable order of declaration.
 */
namespace ValteVan
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [DefaultMember("Path")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("A40DB0C4-47BF-4D36-B91B-4495DFC6B1D4")]
    [ComImport]
    public interface ISCDeviceStorageFile : ISCDeviceStorage
    {
        [DispId(0)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        [DispId(1)]
        ScStorageType Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get;}

        /// <summary>
        /// The getter and setter share DispId 101, and the value is a plain signed int rather than
        /// a flags type.
        /// </summary>
        [DispId(101)]
        int Attributes { [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(101)] [param: In] set;}

        [DispId(102)]
        int Size { [MethodImpl(MethodImplOptions.InternalCall), DispId(102)] get;}

        /// <summary>
        /// This is marshaled as a COM DATE value, which the interop layer converts to and from
        /// DateTime.
        /// </summary>
        [DispId(103)]
        DateTime LastModified { [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] get;}

        [DispId(104)]
        string FileName { [MethodImpl(MethodImplOptions.InternalCall), DispId(104)] [return: MarshalAs(UnmanagedType.BStr)] get;}

        /// <summary>
        /// The target path is sent as a BSTR, and the int result comes straight from the server
        /// without being checked here.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int CopyToPC([In, MarshalAs(UnmanagedType.BStr)] string ToPath);

        [DispId(106)]
        ISCDeviceStorageDirectory Parent { [MethodImpl(MethodImplOptions.InternalCall), DispId(106)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(108)]
        void Rename([MarshalAs(UnmanagedType.BStr), In] string NewName);

        [DispId(109)]
        string MIMEType { [MethodImpl(MethodImplOptions.InternalCall), DispId(109)] [return: MarshalAs(UnmanagedType.BStr)] get;}
    }
}
