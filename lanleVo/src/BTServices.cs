using System;
using System.Collections;

namespace lanleVo
{
	/// <summary>
	/// One service record of a remote device. OpParam is the COM port the stack mapped to the
	/// service (0 = none).
	/// </summary>
	public class BTService
	{
		private string name;
		private Guid guid;
		private int opParam = 0;

		public BTService(string name, Guid guid)
		{
			this.name = name;
			this.guid = guid;
		}

		public string Name
		{
			get { return name; }
		}

		public Guid Guid
		{
			get { return guid; }
		}

		public int OpParam
		{
			get { return opParam; }
			set { opParam = value; }
		}
	}

	/// <summary>
	/// The services found on one device by the last discovery.
	/// </summary>
	public class BTServices
	{
		private ArrayList services = new ArrayList();

		public int Count
		{
			get { return services.Count; }
		}

		internal void Add(BTService service)
		{
			services.Add(service);
		}

		internal void Clear()
		{
			services.Clear();
		}

		public BTService FindService(string serviceName)
		{
			foreach(BTService service in services)
			{
				if(service.Name == serviceName) return service;
			}
			return null;
		}

		public BTService FindService(Guid guid)
		{
			foreach(BTService service in services)
			{
				if(service.Guid.Equals(guid)) return service;
			}
			return null;
		}
	}
}
