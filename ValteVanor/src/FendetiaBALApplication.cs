using System;
using ValteVanBAL;

namespace ValteVanor
{
	public class FendetiaBALApplication
	{
		private BALApplication m_oBALApp;

		public event EventHandler DeviceListChanged;

		/// <summary>
		/// Creates the BAL application of the phone connectivity layer, the COM server
		/// "ValteVanBAL.BALApplication". The environment variable VALTEVANBAL_APPLICATION may instead
		/// give the class to create ("Namespace.Class, Assembly"). Throws if neither can be created.
		/// </summary>
		public FendetiaBALApplication()
		{
			string sClass = Environment.GetEnvironmentVariable("VALTEVANBAL_APPLICATION");
			Type oType = (sClass == null) ? Type.GetTypeFromProgID("ValteVanBAL.BALApplication", true) : Type.GetType(sClass, true);
			m_oBALApp = (BALApplication)Activator.CreateInstance(oType);
			m_oBALApp.OnDeviceListChanged += new ISCBALEvents_OnDeviceListChangedEventHandler(OnDeviceListChanged);
			UpdatePhoneList(m_oBALApp.ConnectedDevices);
		}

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
