namespace CONNMNGMNTBOXLib
{
	/// <summary>
	/// The source interface of ConnMngmntClass; it declares no methods.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch), System.Runtime.InteropServices.GuidAttribute("EC000181-17E3-4762-B303-080223BC4881")]
	public interface _IConnMngmntEvents
	{
	}

	[System.Runtime.InteropServices.ComEventInterface(typeof(_IConnMngmntEvents), typeof(_IConnMngmntEvents_EventProvider)), System.Runtime.InteropServices.ComVisible(false)]
	public interface _IConnMngmntEvents_Event
	{
	}

	/// <summary>
	/// The coclass interface of ConnMngmntClass; it carries the GUID of its default interface.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.GuidAttribute("EC000180-17E3-4762-B303-080223BC4881"), System.Runtime.InteropServices.CoClass(typeof(ConnMngmntClass))]
	public interface ConnMngmnt : IConnMngmnt, _IConnMngmntEvents_Event
	{
	}
}
