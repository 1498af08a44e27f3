/*
 * Declares the COM collection of drive objects, which can be read by key or count, or walked with
 * foreach.
 */
namespace ValteVan
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("DE352D41-715B-413B-AE43-848E7EEE0FC1")]
    [ComImport]
    public interface ISCDeviceStorageDriveCollection : IEnumerable
    {
        /// <summary>
        /// The key travels as a VARIANT, so any value the server accepts for lookup can be passed;
        /// the result is typed as the base drive interface.
        /// </summary>
        [DispId(0)]
        ISCDeviceStorageDrive this[[In, MarshalAs(UnmanagedType.Struct)] object Key] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get;}

        /// <summary>
        /// DispId -4 is the standard new-enum slot, and the marshaler wraps the server's
        /// IEnumVARIANT as an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
