// Stand-in for the Widcomm Bluetooth stack's COM server (a host, not rebuilt): the BTSTACKSERVERLib interfaces
// that lanleVo's BTHelper calls. The devices in range and their services come from the file that
// the setting BTSTACK_DEVICES names, one device a line:
//   <address>;<name>;<class of device, hex>;<service>=<16-bit UUID, hex>=<COM port>;...
// e.g. 00:11:22:33:44:55;Phone;5a020c;Serial Port=1101=5;Dial-up Networking=1103=5
// Without that file the radio is down (DeviceUp gives 0). Inquiry, discovery and connections
// raise the GAP events on a thread of their own, as the stack does; a connection maps the
// service's COM port.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using BTSTACKSERVERLib;

namespace BtStack
{
	/// <summary>
	/// Every call reads the device file again, so edits to it show at once, while open connections
	/// live only in the table keyed by COM port. Each event reaches the one advised sink on a new
	/// thread after a 100 ms pause, and is skipped if the sink has been dropped by then.
	/// </summary>
	public class BtStackServer : IBTMApi, IBTGAPApi, IBTSPPApi, IBTDUNApi, IBTHSPApi, IConnectionPointContainer, IConnectionPoint
	{
		private const string BaseUuid = "-0000-1000-8000-00805F9B34FB";
		private _IBTGAPEvents sink;
		/// <summary>COM port → { address, service guid } of the open connections.</summary>
		private Hashtable connections = Hashtable.Synchronized(new Hashtable());

		/// <summary>address → lines of "name=uuid=port"; null when the radio is down.</summary>
		private static Hashtable Devices(out ArrayList order)
		{
			order = new ArrayList();
			string file = Environment.GetEnvironmentVariable("BTSTACK_DEVICES");
			if (file == null || !File.Exists(file))
				return null;
			Hashtable devices = new Hashtable();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] fields = line.Split(';');
				if (fields.Length < 3)
					continue;
				devices[fields[0].ToUpper()] = fields;
				order.Add(fields[0].ToUpper());
			}
			return devices;
		}

		private static string Address(object bda)
		{
			return BitConverter.ToString((byte[])bda).Replace('-', ':');
		}

		private static byte[] Bytes(string hex, int length, bool reverse)
		{
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++)
				bytes[reverse ? length - 1 - i : i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return bytes;
		}

		/// <summary>The device's services as { name, guid, port }.</summary>
		private static ArrayList Services(object bda)
		{
			ArrayList order;
			ArrayList services = new ArrayList();
			Hashtable devices = Devices(out order);
			string[] fields = devices == null ? null : (string[])devices[Address(bda)];
			for (int i = 3; fields != null && i < fields.Length; i++)
			{
				string[] service = fields[i].Split('=');
				services.Add(new string[] { service[0], "0000" + service[1].PadLeft(4, '0') + BaseUuid, service[2] });
			}
			return services;
		}

		private void Raise(ThreadStart events)
		{
			new Thread(delegate () { Thread.Sleep(100); if (sink != null) events(); }).Start();
		}

		public void DeviceUp(out int nFlag)
		{
			ArrayList order;
			nFlag = Devices(out order) == null ? 0 : 1;
		}

		public void Initialize() { }
		public void Terminate() { sink = null; }
		public void ResetConfiguration() { connections.Clear(); }
		public void DeviceReset(object lpDispatch) { connections.Clear(); }

		public void StartInquiry()
		{
			Raise(delegate ()
			{
				ArrayList order;
				Hashtable devices = Devices(out order);
				foreach (string address in order)
				{
					string[] fields = (string[])devices[address];
					byte[] name = new byte[248];
					Encoding.GetEncoding(1252).GetBytes(fields[1]).CopyTo(name, 0);
					sink.DeviceFound(Bytes(address.Replace(":", ""), 6, false), Bytes(fields[2].PadLeft(6, '0'), 3, true), name, 0);
				}
				sink.InquiryComplete(0, (short)order.Count);
			});
		}

		public void StartDiscovery(object bda, object guid)
		{
			Raise(delegate () { sink.DiscoveryEvent(bda, (short)Services(bda).Count, 0); });
		}

		public void ReadDiscoveryRecords(object bda, out object serviceNames, out object serviceGuids)
		{
			ArrayList services = Services(bda);
			string[] names = new string[services.Count];
			string[] guids = new string[services.Count];
			for (int i = 0; i < services.Count; i++)
			{
				names[i] = ((string[])services[i])[0];
				guids[i] = ((string[])services[i])[1];
			}
			serviceNames = names;
			serviceGuids = guids;
		}

		public void GetApplicationState(object bda, string szServiceName, out int isConnected, out short nComPort)
		{
			isConnected = 0;
			nComPort = 0;
			foreach (DictionaryEntry connection in connections)
			{
				string[] to = (string[])connection.Value;
				if (to[0] == Address(bda) && to[2] == szServiceName)
				{
					isConnected = 1;
					nComPort = (short)connection.Key;
				}
			}
		}

		private void Connect(object bda, string serviceName)
		{
			foreach (string[] service in Services(bda))
			{
				if (service[0] != serviceName)
					continue;
				short port = Convert.ToInt16(service[2]);
				connections[port] = new string[] { Address(bda), service[1], serviceName };
				Raise(delegate () { sink.LocalServiceStateChange(new object[] { bda, service[1], port, 1 }); });
			}
		}

		private void Disconnect(short port)
		{
			string[] to = (string[])connections[port];
			if (to == null)
				return;
			connections.Remove(port);
			byte[] bda = Bytes(to[0].Replace(":", ""), 6, false);
			Raise(delegate () { sink.LocalServiceStateChange(new object[] { bda, to[1], port, 0 }); });
		}

		public void SPPCreateConnection(object bda, object guid, string szServiceName, int IsService) { Connect(bda, szServiceName); }
		public void SPPRemoveConnection(int bServer, short nComPort) { Disconnect(nComPort); }
		public void DUNCreateConnection(object bda, string szServiceName) { Connect(bda, szServiceName); }
		public void DUNRemoveConnection(short nComPort) { Disconnect(nComPort); }

		public void HSPCreateServerConnection() { throw new NotSupportedException(); }
		public void HSPRemoveServerConnection(int lHandle) { throw new NotSupportedException(); }
		public void HSPConnectGateway(object bda, string serviceName) { throw new NotSupportedException(); }
		public void HSPDisconnectGateway(object bda, int lHandle) { throw new NotSupportedException(); }
		public void HSPConnectConfirm(object bda, int lStatus) { throw new NotSupportedException(); }

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			ppCP = riid == typeof(_IBTGAPEvents).GUID ? this : null;
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
		public void GetConnectionInterface(out Guid pIID) { pIID = typeof(_IBTGAPEvents).GUID; }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
		/// <summary>
		/// Only one sink is kept. A second Advise replaces the first, the cookie is always 1, and
		/// Unadvise drops the sink whatever cookie it gets. COM connection points instead give each
		/// of several sinks its own cookie.
		/// </summary>
		public void Advise(object pUnkSink, out int pdwCookie) { sink = (_IBTGAPEvents)pUnkSink; pdwCookie = 1; }
		public void Unadvise(int dwCookie) { sink = null; }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
	}
}
