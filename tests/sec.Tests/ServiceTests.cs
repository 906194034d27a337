/*
 * Tests for the client-side logic that runs without the service. They cover the Connection XML
 * written and read back, status updates and the peer list they maintain, and list merging. They
 * also cover password encoding, the Activator built from a License, and the texts shown by InfoVM.
 * Connections are built in memory and fed XElements directly. Full and Fields support the
 * round-trip theory, and Status wraps status bodies in an unpaused root.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using sec.model;
using sec.service;
using sec.vm;
using Xunit;
using NetStatus = sec.model.status.Network.Status;

namespace sec.Tests
{
	/// <summary>
	/// The logic of sec.exe that runs without the service: the connection XML both ways, status
	/// updates, merging, passwords, the licence state and the status texts.
	/// </summary>
	public class ServiceTests
	{
		/// <summary>
		/// Sets every field to a value that differs from a fresh Connection, so any field lost on
		/// the way through XML shows up in the comparison. The password is the encoded form of
		/// "abc" checked in the password test.
		/// </summary>
		static Connection Full(Mode mode)
		{
			var conn = new Connection
			{
				Name = "conn_" + mode,
				Mode = mode,
				IsPaused = true,
				Port = new SerialPort { ComPort = "COM7", IsVirtual = true, Settings = "57600,O,7,2,X", EmulateBaudrate = true, Buffer = 4096 },
				Packets = new PacketsDetection { PauseMs = 10, WaitMs = 20, Size = 30, Char = 13 },
				Proto = new Proto { IsTelnet = true, LateOpen = true, Paired = false, Dynamic = false, MaxConns = 3, Access = new Access { Read = 1, Write = 2 },
					Reconnect = new Timeout { Enable = 0, Millisec = 700 }, Lines = new SignalLines { DTR = 0, RTS = 1, CD = 0 } },
				Net = new Net { Nagle = true, Port = (ushort)6001, Break = new Timeout { Enable = 1, Millisec = 900 },
					KeepAlive = new KeepAlive { Enable = 1, Timeout = 100, NoReply = 200 } },
				Security = new Security { UseEncryption = true, PasswordProtected = true, Password = "9E9D9C" },
				ConnectedLines = new SignalLines { DTR = 1, RTS = 0, CD = 1 },
				DisconnectedLines = new SignalLines { DTR = 0, RTS = 1, CD = 1 },
			};
			// Hosts are added only for non-server modes, and a proxy only for Client, so each mode
			// writes the sections it actually uses.
			if (mode != Mode.Server)
				conn.Net.Hosts.AddRange(new[] { new Host { Name = "a.example", Port = 5001 }, new Host { Name = "b.example", Port = 5002 } });
			if (mode == Mode.Client)
				conn.Proxy = new Proxy { Type = "SOCKS5", DNS = 1, Host = new Proxy.ProxyServer { Address = "proxy.example", Port = 1080 },
					Auth = new Proxy.Authentication { User = "u", Password = "p" } };
			return conn;
		}

		/// <summary>
		/// Every field that WriteXml writes, as one comparable text.
		/// </summary>
		static string Fields(Connection c) => string.Join("|",
			c.Name, c.Mode, c.IsPaused, c.Port.ComPort, c.Port.IsVirtual, c.Port.Settings, (bool)c.Port.EmulateBaudrate, c.Port.Buffer,
			c.Packets.PauseMs, c.Packets.WaitMs, c.Packets.Size, c.Packets.Char,
			c.Proto.IsTelnet, (bool)c.Proto.LateOpen, (bool)c.Proto.Paired, (bool)c.Proto.Dynamic, (uint)c.Proto.MaxConns, c.Proto.Access.Read, c.Proto.Access.Write,
			c.Proto.Reconnect.Enable, c.Proto.Reconnect.Millisec, c.Proto.Lines.DTR, c.Proto.Lines.RTS, c.Proto.Lines.CD,
			(bool)c.Net.Nagle, c.Net.Port.Value, c.Net.Break.Enable, c.Net.Break.Millisec, c.Net.KeepAlive.Enable, c.Net.KeepAlive.Timeout, c.Net.KeepAlive.NoReply,
			string.Join(",", c.Net.Hosts.Select(h => h.Name + ":" + h.Port)),
			c.Proxy?.Type, c.Proxy?.DNS, c.Proxy?.Host.Address, c.Proxy?.Host.Port, c.Proxy?.Auth.User, c.Proxy?.Auth.Password,
			c.Security.UseEncryption, c.Security.PasswordProtected, c.Security.Password,
			c.ConnectedLines.DTR, c.ConnectedLines.RTS, c.ConnectedLines.CD, c.DisconnectedLines.DTR, c.DisconnectedLines.RTS, c.DisconnectedLines.CD);

		/// <summary>
		/// Runs the round trip for the three network modes; the Modbus modes are not part of this
		/// theory.
		/// </summary>
		[Theory]
		[InlineData(Mode.Client)]
		[InlineData(Mode.Server)]
		[InlineData(Mode.Udp)]
		public void WriteXmlThenReadXmlKeepsEveryField(Mode mode)
		{
			var written = Full(mode);
			var xml = written.WriteXml();
			// The type element holds the mode name in upper case, so Mode.Udp is written as "UDP".
			Assert.Equal(mode.ToString().ToUpper(), (string)xml.Element("type"));

			var read = new Connection();
			// Re-parsing the text means the reader sees only what survives serialisation, not the
			// same objects in memory.
			read.ReadXml(XElement.Parse(xml.ToString()));
			Assert.Equal(Fields(written), Fields(read));
		}

		[Fact]
		public void ReadXmlClearsAProxyThatIsGone()
		{
			var conn = Full(Mode.Client);
			var xml = conn.WriteXml();
			// ReadXml into an existing connection must clear Proxy when the element is missing, so
			// stale proxy settings are not kept.
			xml.Element("proxy").Remove();
			conn.ReadXml(xml);
			Assert.Null(conn.Proxy);
		}

		/// <summary>
		/// stopped="0" marks the connection as running; the pause test below uses its own root with
		/// stopped="1".
		/// </summary>
		static XElement Status(string body) => XElement.Parse("<status stopped=\"0\">" + body + "</status>");

		[Fact]
		public void ReadStatusXmlReadsPortStatisticsAndServerState()
		{
			var conn = new Connection { Mode = Mode.Server };
			// Port state 2 reads as Open and server state 3 as Full, with 25 active connections.
			conn.ReadStatusXml(Status("<port state=\"2\" settings=\"9600,N,8,1\" app=\"term.exe\"/><stat sent=\"10\" recv=\"20\"/><serverstate state=\"3\" activeconns=\"25\"/>"));

			Assert.Equal((model.status.Port.Status.Open, "9600,N,8,1", "term.exe"), (conn.PortStatus.State, conn.PortStatus.Settings, conn.PortStatus.App));
			Assert.Equal((10L, 20L), (conn.BytesSent, conn.BytesReceived));
			Assert.Equal((NetStatus.Full, 25), (conn.NetStatus.State.Value, conn.NetStatus.Connections));
			Assert.Equal(Connection.ST_FULL, conn.NetStatusString);
		}

		[Fact]
		public void ReadStatusXmlAddsUpdatesAndRemovesPeers()
		{
			var conn = new Connection { Mode = Mode.Server };
			// The first peer is keyed by its id. The second has no id, so its key is host plus
			// port: "b" + "2" = "b2".
			conn.ReadStatusXml(Status("<remotehost id=\"1\" host=\"a\" port=\"1\" sent=\"5\" recv=\"6\" state=\"1\"/><remotehost host=\"b\" port=\"2\" state=\"1\"/>"));
			var first = conn.Peers[0];
			Assert.Equal(new[] { "1", "b2" }, conn.Peers.Select(p => p.Key));
			Assert.Equal(("a:1", 5L, 6L), (first.Address, first.Sent, first.Received));

			// This update lists only id 1. Peer b2 is therefore removed, and the existing Peer
			// object for 1 is updated in place rather than replaced.
			conn.ReadStatusXml(Status("<remotehost id=\"1\" host=\"a\" port=\"1\" sent=\"50\" recv=\"60\" state=\"1\"/>"));
			Assert.Same(first, conn.Peers.Single());
			Assert.Equal((50L, 60L), (first.Sent, first.Received));
			// A connected peer on a running connection shows its uptime as days followed by
			// hh:mm:ss.
			Assert.Matches(@"^\d+d \d\d:\d\d:\d\d$", first.UptimeString);
		}

		[Fact]
		public void ClientNetworkStatusFollowsItsConnectedPeers()
		{
			var conn = new Connection { Mode = Mode.Client };
			// For a client whose only peer has state 0, the status is Listen with zero
			// connections, and that peer shows "-" as its uptime.
			conn.ReadStatusXml(Status("<remotehost host=\"a\" port=\"1\" state=\"0\"/>"));
			Assert.Equal((NetStatus.Listen, 0), (conn.NetStatus.State.Value, conn.NetStatus.Connections));
			Assert.Equal("-", conn.Peers[0].UptimeString);

			// The count follows the peers with state 1: two of them give Connected with 2.
			conn.ReadStatusXml(Status("<remotehost host=\"a\" port=\"1\" state=\"1\"/><remotehost host=\"b\" port=\"1\" state=\"1\"/>"));
			Assert.Equal((NetStatus.Connected, 2), (conn.NetStatus.State.Value, conn.NetStatus.Connections));
		}

		[Fact]
		public void PausedConnectionShowsNoPeerUptime()
		{
			var conn = new Connection { Mode = Mode.Server };
			// stopped="1" sets IsPaused. Even a peer with state 1 and a start time then shows "-",
			// and the status text is the paused one.
			conn.ReadStatusXml(XElement.Parse("<status stopped=\"1\"><remotehost host=\"a\" port=\"1\" state=\"1\" time=\"01/01/2020 10:00:00\"/></status>"));
			Assert.True(conn.IsPaused);
			Assert.Equal("-", conn.Peers[0].UptimeString);
			Assert.Equal(Connection.ST_PAUSED, conn.NetStatusString);
		}

		[Fact]
		public void MergeXmlUpdatesMatchesAddsNewAndRemovesMissing()
		{
			var kept = new Connection { Name = "kept" };
			var list = new ObservableCollection<Connection> { new Connection { Name = "gone" }, kept };
			var xml = XElement.Parse("<list><connection><name>kept</name><type>SERVER</type></connection><connection><name>new</name><type>UDP</type></connection></list>");

			// Items are matched by Name against Xml.GetName of each element. Matches are updated
			// through ReadXml, new names are added, and items absent from the XML are removed,
			// here "gone".
			list.MergeXml(c => c.Name, xml.Elements(), Xml.GetName, (c, x) => c.ReadXml(x));

			Assert.Equal(new[] { "kept", "new" }, list.Select(c => c.Name));
			// The matched connection stays the same object rather than being replaced by a new
			// one.
			Assert.Same(kept, list[0]);
			Assert.Equal((Mode.Server, Mode.Udp), (list[0].Mode, list[1].Mode));
		}

		[Fact]
		public void PasswordEncodesEachCharacterAsItsInvertedHexByte()
		{
			// Each character's byte is complemented and written as two hex digits: 'a' is 0x61,
			// whose complement is 0x9E, and likewise 'b' gives 9D and 'c' gives 9C.
			Assert.Equal("9E9D9C", Password.EncodePassword("abc"));
			Assert.Equal("abc", Password.DecodePassword("9E9D9C"));
			// Null gives an empty string in both directions.
			Assert.Equal("", Password.EncodePassword(null));
			Assert.Equal("", Password.DecodePassword(null));
		}

		[Fact]
		public void ActivatorReadsTheServicesLicence()
		{
			// errcode "0" reads as APE_OK, demo 1 marks a demo key, days gives DaysLimit, and
			// canUse 1 makes it good to work.
			var demo = new service.Activator(new License { errcode = "0", demo = 1, days = 14, canUse = 1 });
			Assert.Equal((Utils.Activator.APE_OK, true, 14L, true, false), (demo.LicenseStatus, demo.IsDemoKey, demo.DaysLimit, demo.IsGoodToWork, demo.IsExpired));

			var expired = new service.Activator(new License { errcode = Utils.Activator.APE_DEMO_IS_OVER, expired = 1 });
			Assert.Equal((Utils.Activator.APE_DEMO_IS_OVER, true, false), (expired.LicenseStatus, expired.IsExpired, expired.IsGoodToWork));
		}

		[Fact]
		public void ActivatorWithoutALicenceFromTheServiceIsNotActivated()
		{
			// A default License, with all its fields unset, must give neither an OK status nor
			// permission to work.
			var none = new service.Activator(default(License));
			Assert.NotEqual(Utils.Activator.APE_OK, none.LicenseStatus);
			Assert.False(none.IsGoodToWork);
		}

		[Fact]
		public void InfoViewCountsConnectionsByMode()
		{
			var server = new Connection { Mode = Mode.Server };
			server.Peers.Add(new Peer { Key = "1" });
			// A server shows the peer count over a limit, which is 25 for a fresh server
			// connection.
			Assert.Equal("1 / 25", new InfoVM(server).Connections.Value);

			var slave = new Connection { Mode = Mode.ModbusSlave };
			slave.Peers.Add(new Peer { Key = "1" });
			// A Modbus slave shows only the peer count.
			Assert.Equal("1", new InfoVM(slave).Connections.Value);
		}

		[Fact]
		public void LocaliseNetStatusTranslatesTheServicesWordsOnly()
		{
			// Only the service's own status words are translated; any other text is returned
			// unchanged.
			Assert.Equal("listening", InfoVM.LocaliseNetStatus(Connection.ST_LISTEN));
			Assert.Equal("paused", InfoVM.LocaliseNetStatus(Connection.ST_PAUSED));
			Assert.Equal("Something", InfoVM.LocaliseNetStatus("Something"));
		}
	}
}
