namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to Bluetooth Provider
	/// </summary>
	public interface IBluetoothProvider
	{
		/// <summary>
		/// Initializes the Bluetooth Provider
		/// </summary>
		bool InitializeProvider(System.Collections.Hashtable options);

		/// <summary>
		/// Logger
		/// </summary>
		ILogger Logger { set; }

		/// <summary>
		/// Connects to the Bluetooth Headset Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Headset Profile is supported</returns>
		bool ConnectHSP(string deviceName);

		/// <summary>
		/// Connects to the Bluetooth Dialup Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Dialup Profile is supported</returns>
		bool ConnectDUN(string deviceName);

		/// <summary>
		/// Connects to the Bluetooth Serial Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Serial Profile is supported</returns>
		bool ConnectSPP(string deviceName);

		/// <summary>
		/// Disconnects from the Bluetooth Headset Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Headset Profile is supported and could be disconnected</returns>
		bool DisconnectHSP(string deviceName);

		/// <summary>
		/// Disonnects from the Bluetooth Dialup Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Dialup Profile is supported and could be disconnected</returns>
		bool DisconnectDUN(string deviceName);

		/// <summary>
		/// Disconnects from the Bluetooth Serial Profile
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns true if the Serial Profile is supported and could be disconnected</returns>
		bool DisconnectSPP(string deviceName);

		/// <summary>
		/// Returns a list of known Bluetooth Devices in range
		/// </summary>
		string[] GetDevicesInRange();

		/// <summary>
		/// Returns a list of known Bluetooth Services that are supported
		/// by the specified Device
		/// </summary>
		/// <param name="deviceName">The Bluetooth Device</param>
		/// <returns>Returns an array of supported Services</returns>
		/// <seealso cref="VelmeLix.NET.Interfaces.IBluetoothProvider.GetDevicesInRange"/>
		string[] GetServices(string deviceName);

		/// <summary>
		/// Occures when a Service has been connected
		/// </summary>
		event EventHandlerConnect Connected;

		/// <summary>
		/// Occurs when a Service has been disconnected
		/// </summary>
		event EventHandlerConnect Disconnected;
	}	
}
