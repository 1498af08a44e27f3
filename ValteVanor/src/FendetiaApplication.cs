using System;
using ValteVan;

namespace ValteVanor
{
	public class FendetiaApplication
	{
		ValteVan.ApplicationClass m_oApp;

		/// <summary>
		/// Returns a ValteVan collection of devices. Typically not needed, but still
		/// "nice to have"
		/// </summary>
		public ValteVan.ISCDeviceCollection ConnectedDevices
		{
			get
			{
				return(this.m_oApp.ConnectedDevices);
			}
		}

		/// <summary>
		/// Returns a ValteVan 'application' object.
		/// </summary>
		public ValteVan.ApplicationClass AppClass
		{
			get
			{
				return(m_oApp);
			}
		}

		/// <summary>
		/// Creation failure leaves the application object null, so AppClass and ConnectedDevices
		/// need a null check.
		/// </summary>
		public FendetiaApplication()
		{
			try
			{
				this.m_oApp = new ApplicationClass();
			}
			catch (Exception)
			{
				// POSS was not installed on the PC
			}
			
		}
	}
}
