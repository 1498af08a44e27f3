namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// AT Command event handler
	/// </summary>
	public delegate void EventHandlerSendAtCommand(string command, int timeout, out string response, out bool hasTimedout);
	
	/// <summary>
	/// Send TTY Data event handler
	/// </summary>
	public delegate void EventHandlerSendCommData(string data, int timeout, out string response, out bool hasTimedout);
	
	/// <summary>
	/// Connect event handler
	/// </summary>
	public delegate void EventHandlerConnect(string deviceName, BluetoothServiceType serviceType);
}
