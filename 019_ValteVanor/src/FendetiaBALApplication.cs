using System;
using ValteVanBAL;

namespace ValteVanor
{
	public class FendetiaBALApplication
	{
		private BALApplication m_oBALApp;

		public event EventHandler DeviceListChanged;

		//
		//	Methods
		//
		public void UpdatePhoneList(ISCBALDeviceCollection pi_oDevices)
		{
			// The table is cleared before refilling, so devices that left vanish from it.
			FendetiaDevice.Devices().Clear();
			foreach (ISCBALDevice oDevice in pi_oDevices)
			{
				FendetiaDevice.Devices().Add(oDevice.Id, new FendetiaDevice(oDevice));
			}
		}

		private void OnDeviceListChanged()
		{
			UpdatePhoneList(m_oBALApp.ConnectedDevices);
			if (DeviceListChanged != null)
				DeviceListChanged(this, new EventArgs());
		}
	}
}
