/*
 * Declares managed views of a COM connection-management component: a creatable class, its dual
 * dispatch interface, a client callback interface, and helpers for the component's
 * connection-point events. Every call on ConnMngmntClass goes straight to the COM object through
 * the runtime, and each of its methods carries the same DispId as the same-named member of
 * IConnMngmnt. The event provider keeps the connection-point container passed to its constructor.
 * Init then asks that container for the _IConnMngmntEvents connection point and starts an empty
 * list of sink helpers.
 */
namespace CONNMNGMNTBOXLib
{

	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM sees the sink helper
	/// only through the _IConnMngmntEvents interface it implements.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IConnMngmntEvents_SinkHelper : _IConnMngmntEvents
	{
		/// <summary>
		/// Public so code outside the class can store a value here; the constructor sets it to 0
		/// and nothing in this class changes it afterwards.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// Internal, so only code in this assembly can create sink helpers.
		/// </summary>
		internal _IConnMngmntEvents_SinkHelper ()
		{
			m_dwCookie = 0;
		}
	}

	internal sealed partial class _IConnMngmntEvents_EventProvider : _IConnMngmntEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set once by the constructor's cast and read by Init.
		/// </summary>
		System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Stays null until Init creates it.
		/// </summary>
		System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Written through the out parameter of FindConnectionPoint in Init, so it is null before
		/// Init runs.
		/// </summary>
		System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// The constructor does not call this, so Init has to run before m_ConnectionPoint or
		/// m_aEventSinkHelpers are read.
		/// </summary>
		private void Init ()
		{
			// This must be the IID of the event interface the container exposes; another IID makes
			// the lookup search for a different interface.
			System.Guid guid = typeof (_IConnMngmntEvents).GUID;
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new System.Collections.ArrayList ();
		}

		/// <summary>
		/// The cast fails with InvalidCastException when the object is not a
		/// UCOMIConnectionPointContainer, so a wrong argument fails here rather than later in Init.
		/// </summary>
		public _IConnMngmntEvents_EventProvider (object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
		}

		public void Dispose ()
		{
			// Finds a non-public instance Finalize method by reflection and invokes it on this
			// object, so that cleanup runs now instead of waiting for the garbage collector.
			GetType ().GetMethod ("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke (this, null);
			// Comes after the explicit call so the collector does not run the finalizer a second
			// time on an object whose cleanup has already run.
			System.GC.SuppressFinalize (this);
		}
	}

	/// <summary>
	/// ComImport with this GUID makes new ConnMngmntClass() create the COM object registered under
	/// that CLSID. ComSourceInterfaces names the event interface as a null-separated list ending in
	/// a double null.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), System.Runtime.InteropServices.GuidAttribute("EC100180-17E3-4762-B303-080223BC4881"), System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None), System.Runtime.InteropServices.ComSourceInterfaces("CONNMNGMNTBOXLib._IConnMngmntEvents\0\0")]
	public class ConnMngmntClass : IConnMngmnt, ConnMngmnt, _IConnMngmntEvents_Event
	{
		/// <summary>
		/// extern with InternalCall means there is no managed body, and the runtime forwards the
		/// call to the COM object. The DispId must match the one IConnMngmnt gives the same member.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(1)]
		public virtual extern void DisplayConnectionsScreen();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(2)]
		public virtual extern void DisplayDeviceDisconnectedScreen();
		/// <summary>
		/// The current ID is passed in as a BSTR, and the returned ID comes back as a new BSTR
		/// through the out parameter.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(3)]
		public virtual extern void DisplayChangeDeviceScreenModal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrConnectedID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCurrentID);
		/// <summary>
		/// Returns the same four values that SetSelection takes as inputs, in the same order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(4)]
		public virtual extern void GetSelection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrConnectedID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrUID, out bool bOnline, out bool bKnown);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(5)]
		public virtual extern void SetSelection([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrConnectedID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrUID, [System.Runtime.InteropServices.In] bool bOnline, [System.Runtime.InteropServices.In] bool bKnown);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(6)]
		public virtual extern void SetDefaultDevice();
		/// <summary>
		/// The client ID is passed by ref so the COM side can write a value back into it. The
		/// callback is marshaled as IDispatch, so the object passed must be reachable through
		/// IDispatch.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(7)]
		public virtual extern void Advise(ref uint ulClientID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pCallback);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(8)]
		public virtual extern void UnAdvise(uint ulClientID);
	}

	/// <summary>
	/// Dual and dispatchable: callers can bind through the vtable or by DispId. For a ComImport
	/// interface the vtable follows declaration order, so reordering members breaks vtable calls.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable), System.Runtime.InteropServices.GuidAttribute("EC000180-17E3-4762-B303-080223BC4881")]
	public interface IConnMngmnt
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(1)]
		void DisplayConnectionsScreen();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(2)]
		void DisplayDeviceDisconnectedScreen();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(3)]
		void DisplayChangeDeviceScreenModal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrConnectedID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCurrentID);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(4)]
		void GetSelection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrConnectedID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrUID, out bool bOnline, out bool bKnown);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(5)]
		void SetSelection([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrConnectedID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrUID, [System.Runtime.InteropServices.In] bool bOnline, [System.Runtime.InteropServices.In] bool bKnown);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(6)]
		void SetDefaultDevice();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(7)]
		void Advise(ref uint ulClientID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pCallback);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(8)]
		void UnAdvise(uint ulClientID);
	}

	/// <summary>
	/// A managed class that implements this and is exposed to COM receives its single member
	/// through DispId 1.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable), System.Runtime.InteropServices.GuidAttribute("EC000182-17E3-4762-B303-080223BC4881")]
	public interface IConnMngmntClientSink
	{
		/// <summary>
		/// The bool is input only; in COM interface calls it marshals by default as a VARIANT_BOOL.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(1)]
		void OnDismissChangeDeviceDialog([System.Runtime.InteropServices.In] bool bResult);
	}
}
