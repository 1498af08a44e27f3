/*
 * Declares the COM collection of file objects, which is indexed by a VARIANT key, counted, and
 * enumerable with foreach.
 */
namespace ValteVan
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;

    [Guid("5AB545BA-48C6-4340-8335-54E28D4AD049")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ISCDeviceStorageFileCollection : IEnumerable
    {
        /// <summary>
        /// Lookups return the base file interface. Cast to ISCDeviceStorageFile2 to reach Drive and
        /// Refresh, which succeeds only if the server object implements it.
        /// </summary>
        [DispId(0)]
        ISCDeviceStorageFile this[[In, MarshalAs(UnmanagedType.Struct)] object Key] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get;}

        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get;}

        /// <summary>
        /// DispId -4 marks the enumerator method, adapted from IEnumVARIANT.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
