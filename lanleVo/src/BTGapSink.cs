/*
 * Receives GAP callbacks from a COM Bluetooth stack and turns them into .NET events. Device
 * callbacks wrap the raw address, name and class arrays in a BTDevice and pass it through
 * BTDevice.Add. Subscribers therefore get the one shared instance per address rather than a fresh
 * copy. Inquiry completion and local service changes are forwarded with their arguments converted.
 * Each event is raised only when it has subscribers.
 */
using System;

namespace lanleVo
{
	/// <summary>
	/// ClassInterfaceType.None keeps COM from generating a class interface, so only the implemented
	/// event interface is exposed.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class BTGapSink : BTSTACKSERVERLib._IBTGAPEvents 
	{
        #region object BTInquiryCompleteEventHandler
        public delegate void BTInquiryCompleteEventHandler(int state, int numDevicesFound);
        public event BTInquiryCompleteEventHandler BTInquiryComplete;
        #endregion

        #region object BTDiscoveryEventHandler
        public delegate void BTDiscoveryEventHandler(BTDevice bluetoothDevice, int numServices, int result);
        public event BTDiscoveryEventHandler BTDiscovery;
        #endregion
				
        #region object BTLocalServiceStatChangedHandler
        public delegate void BTLocalServiceStatChangedHandler(System.Array objectData);
        public event BTLocalServiceStatChangedHandler BTLocalServiceStatChanged;
        #endregion

        #region object BTDeviceFoundEventHandler
        public delegate void BTDeviceFoundEventHandler(BTDevice bluetoothDevice);
        /// <summary>
        /// The lost and found events share one delegate type that takes the device.
        /// </summary>
        public event BTDeviceFoundEventHandler BTDeviceLost;
        #endregion

        #region object BTDeviceFoundEventHandler
        public event BTDeviceFoundEventHandler BTDeviceFound;
        #endregion

        #region _IBTGAPEvents Members
        public void DeviceFound(object bda, object deviceClass, object deviceName, int isConnected)
        {
            // The as casts give null for arguments that are not byte arrays, and the BTDevice
            // constructor then throws when copying them.
            BTDevice bluetoothDevice = new BTDevice(bda as byte[], deviceName as byte[], deviceClass as byte[], (isConnected == 1), false);

            bluetoothDevice = BTDevice.Add(bluetoothDevice);

            if (bluetoothDevice != null)
            {
                // Set again because Add may return an earlier instance whose connection state is
                // stale; the name on that instance is not refreshed.
                bluetoothDevice.Connected = (isConnected == 1);
                if (BTDeviceFound != null) BTDeviceFound(bluetoothDevice);
            }
        }

        //This fires instead of DeviceFound when user calls discovery with no filters
        public void DeviceFoundNoFilters(object bda, object deviceClass, object deviceName, int isConnected)
        {
            BTDevice bluetoothDevice = new BTDevice(bda as byte[], deviceName as byte[], deviceClass as byte[], (isConnected == 1), false);

            bluetoothDevice = BTDevice.Add(bluetoothDevice);

            if (bluetoothDevice != null)
            {
                bluetoothDevice = BTDevice.Add(bluetoothDevice);
                bluetoothDevice.Connected = (isConnected == 1);
                if (BTDeviceFound != null) BTDeviceFound(bluetoothDevice);
            }
        }

        public void DeviceLost(object bda)
        {
            // Only the address is known here. An unknown address is added to the shared table with
            // a blank name, and a lost device is not removed from the table.
            BTDevice bluetoothDevice = new BTDevice(bda as byte[]);
            bluetoothDevice = BTDevice.Add(bluetoothDevice);
            if(BTDeviceLost != null) BTDeviceLost(bluetoothDevice);
        }

        public void DiscoveryEvent(object bda, short noRecs, int lResultCode)
        {
            BTDevice bluetoothDevice = BTDevice.Add(new BTDevice(bda as byte[]));
            if (bluetoothDevice != null)
            {
                // The short record count widens to the int numServices.
                if (BTDiscovery != null) BTDiscovery(bluetoothDevice, noRecs, lResultCode);
            }
        }

        public void InquiryComplete(int lState, short numResponses)
		{
			if(BTInquiryComplete != null) BTInquiryComplete(lState, numResponses);
		}

		public void LocalServiceStateChange(object lState)
		{
			// Passes null when the state is not an array.
			if(BTLocalServiceStatChanged != null) BTLocalServiceStatChanged(lState as Array);
		}
        #endregion

    }
}
