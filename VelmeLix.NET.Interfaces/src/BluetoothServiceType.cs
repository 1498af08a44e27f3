namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Bluetooth ServiceType
	/// </summary>
	public enum BluetoothServiceType
	{
		/// <summary>
		/// Devicetype
		/// </summary>
		Device,
		/// <summary>
		/// Serial Profile
		/// </summary>
		SerialProfile,
		/// <summary>
		/// Dial up Profile
		/// </summary>
		DialUpProfile,
		/// <summary>
		/// Headset Profile
		/// </summary>
		HeadsetProfile,
		/// <summary>
		/// Audio Gateway Profile
		/// </summary>
		AudioGatewayProfile
	}
}
