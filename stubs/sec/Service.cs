// Stand-in for the vendor's sec.dll and the service behind it, not the real library: the real
// service drives serial ports and network links, which can't be had here. This one keeps the
// connections in memory in the calling process, opens no port and passes no traffic; libsec.c
// forwards each sec_* call here. Every VARIANT is read with GetObjectForNativeVariant and written
// with GetNativeVariantForObject, so arrays reach the sample as object[].
//
// Codes that sec_GetLastError returns after a failed call:
//   1 not connected to the service       2 unknown service host
//   3 unknown connection id              4 tag never set, or not one of this connection type's
//   5 unknown connection type            6 connection name, port name or a server's port missing
//   7 COM port held by another started connection
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SecStandIn
{
	public static class Service
	{
		const int ERR_NOT_CONNECTED = 1, ERR_HOST = 2, ERR_ID = 3, ERR_TAG = 4, ERR_TYPE = 5, ERR_MISSING = 6, ERR_PORT_BUSY = 7;
		const int TYPE_SERVER = 0, TYPE_CLIENT = 1, TYPE_UDP = 2;

		class Connection
		{
			public readonly Dictionary<string, object> Params = new Dictionary<string, object>();
			public bool Started;
			public int Type => (int)Params["type"];
			public string Text(string tag) => Params.TryGetValue(tag, out var v) ? v as string : null;
		}

		static readonly SortedDictionary<int, Connection> connections = new SortedDictionary<int, Connection>();
		static int nextId = 1;
		static bool connected;
		static int lastError;

		static int Fail(int code)
		{
			lastError = code;
			return 0;
		}

		public static int GetLastError() => lastError;

		public static int ConnectService(IntPtr host)
		{
			if (!(Marshal.GetObjectForNativeVariant(host) is string name && name == "."))
				return Fail(ERR_HOST);
			connected = true;
			return 1;
		}

		public static int DisconnectService()
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			connected = false;
			return 1;
		}

		public static int GetConnectionsList(IntPtr ids)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			Marshal.GetNativeVariantForObject(connections.Count == 0 ? null : connections.Keys.Cast<object>().ToArray(), ids);
			return 1;
		}

		public static int CreateConnection(int type, IntPtr id)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			if (type < TYPE_SERVER || type > TYPE_UDP) return Fail(ERR_TYPE);
			var conn = new Connection();
			conn.Params["type"] = type;
			connections[nextId] = conn;
			Marshal.WriteInt32(id, nextId++);
			return 1;
		}

		public static int SetParam(int id, IntPtr tag, IntPtr val)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			if (!connections.TryGetValue(id, out var conn)) return Fail(ERR_ID);
			conn.Params[(string)Marshal.GetObjectForNativeVariant(tag)] = Marshal.GetObjectForNativeVariant(val);
			return 1;
		}

		public static int GetParam(int id, IntPtr tag, IntPtr val)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			if (!connections.TryGetValue(id, out var conn)) return Fail(ERR_ID);
			var name = (string)Marshal.GetObjectForNativeVariant(tag);
			var value = name.StartsWith("status.") ? Status(conn, name) : conn.Params.TryGetValue(name, out var v) ? v : null;
			if (value == null) return Fail(ERR_TAG);
			Marshal.GetNativeVariantForObject(value, val);
			return 1;
		}

		/// <summary>
		/// The status tags, computed from the settings and from whether the connection was started.
		/// Null for a tag that this connection type has not.
		/// </summary>
		static object Status(Connection conn, string tag)
		{
			bool server = conn.Type == TYPE_SERVER;
			switch (tag)
			{
				// 0 error, 1 created, 2 open, 3 closed: a started virtual port is created, a
				// started real one open.
				case "status.port.state":
					return !conn.Started ? 3 : conn.Text("port.type") == "Virtual" ? 1 : 2;
				case "status.port.settings":
					return conn.Text("port.settings");
				// 0 disconnected, 2 listening; no client ever connects here.
				case "status.serverstate.state":
					return server ? (object)(conn.Started ? 2 : 0) : null;
				case "status.serverstate.activeconns":
					return server ? (object)0 : null;
				// One {host, port, flags} entry per remote host; no link is made, so flags "0".
				case "status.remotehost":
					if (server) return null;
					var hosts = conn.Params.TryGetValue("network.host", out var h) && h is object[] list ? list : new object[0];
					return hosts.Select(x => (object)new object[] { ((object[])x)[0], ((object[])x)[1], "0" }).ToArray();
				case "status.stat.sent":
				case "status.stat.recv":
					return 0;
				default:
					return null;
			}
		}

		public static int AddConnectionService(long id) => Start(id);

		public static int ApplyConnection(long id) => Start(id);

		/// <summary>
		/// Starts (or restarts with its new settings) a connection that has a name and a COM port
		/// that no other started connection holds; a server also needs the port it listens on.
		/// </summary>
		static int Start(long id)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			if (!connections.TryGetValue((int)id, out var conn)) return Fail(ERR_ID);
			var port = conn.Text("port.name");
			if (string.IsNullOrEmpty(conn.Text("name")) || string.IsNullOrEmpty(port)) return Fail(ERR_MISSING);
			if (conn.Type == TYPE_SERVER && !conn.Params.ContainsKey("network.incomeport.port")) return Fail(ERR_MISSING);
			if (connections.Values.Any(c => c != conn && c.Started && c.Text("port.name") == port)) return Fail(ERR_PORT_BUSY);
			conn.Started = true;
			return 1;
		}

		public static int DeleteConnection(long id)
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			return connections.Remove((int)id) ? 1 : Fail(ERR_ID);
		}

		public static int DeleteAllConnections()
		{
			if (!connected) return Fail(ERR_NOT_CONNECTED);
			connections.Clear();
			return 1;
		}
	}
}
