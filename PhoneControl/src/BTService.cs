/*
 * Plain data record for one service: three string fields and a port number.
 */
using System;
namespace PhoneControl
{
	public class BTService
	{
		public string Name = null;
		public string Guid = null;
		public string State = null;
		public int ConnectedPort = 0;
	}
}
