/*
 * Outcome codes for installing a service and opening contacts: zero is success, each negative
 * value names a failure.
 */
namespace ValteVanor
{
	public enum InstallServiceResult : int
	{
		Installed		= 0,
		NoDevices		= -1,
		DeviceNotFound	= -2,
		UnknownError	= -3,
	}

	public enum OpenContactsResult : int
	{
		DBOpened			= 0,
		NoDevices			= -1,
		NoService			= -2,
		DeviceNotConnected	= -3,
	}
}
