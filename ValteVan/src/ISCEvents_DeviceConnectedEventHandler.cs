/*
 * Handler shape for connect events; it receives the device object and is hidden from COM.
 */
namespace ValteVan
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ISCEvents_DeviceConnectedEventHandler([MarshalAs(UnmanagedType.Interface)] ISCDevice Device);
}
