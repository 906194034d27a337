using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using static sec.model.status.Network.Status;

namespace sec.model
{
	[XmlRoot("host")]
	public class Host
	{
		[XmlAttribute("name")]
		public string Name { get; set; }
		[XmlAttribute("port")]
		public ushort Port { get; set; }

		public Host Clone() => (Host)MemberwiseClone();
	}

#pragma warning disable 67
	public class Connection : INotifyPropertyChanged
	{
		string name;
		public string Name
		{
			get => name;
			set
			{
				if (!String.Equals(name, value, StringComparison.Ordinal))
				{
					name = value;
					RaisePropertyChanged(PropertyChangeArgs.Name);
				}
			}
		}
		Mode mode;
		public Mode Mode
		{
			get => mode;
			set
			{
				if (mode != value)
				{
					mode = value;
					RaisePropertyChanged(PropertyChangeArgs.Mode);
				}
			}
		}

		bool isNew;
		public bool IsNew
		{
			get => isNew;
			set
			{
				if (isNew != value)
				{
					isNew = value;
					RaisePropertyChanged(PropertyChangeArgs.IsNew);
				}
			}
		}

		SerialPort port = new SerialPort();
		public SerialPort Port
		{
			get => port;
			set
			{
				if (!Equals(port, value))
				{
					port = value;
					RaisePropertyChanged(PropertyChangeArgs.Port);
				}
			}
		}

		Proto proto = new Proto();
		public Proto Proto
		{
			get => proto;
			set
			{
				if (!Equals(proto, value))
				{
					proto = value;
					RaisePropertyChanged(PropertyChangeArgs.Proto);
				}
			}
		}

		Net net = new Net();
		public Net Net
		{
			get => net;
			set
			{
				if (!Equals(net, value))
				{
					net = value;
					RaisePropertyChanged(PropertyChangeArgs.Net);
				}
			}
		}

		Security security = new Security();
		public Security Security
		{
			get => security;
			set
			{
				if (!Equals(security, value))
				{
					security = value;
					RaisePropertyChanged(PropertyChangeArgs.Security);
				}
			}
		}

		PacketsDetection packets = new PacketsDetection();
		public PacketsDetection Packets
		{
			get => packets;
			set
			{
				if (!Equals(packets, value))
				{
					packets = value;
					RaisePropertyChanged(PropertyChangeArgs.Packets);
				}
			}
		}

		status.Port portStatus = new status.Port();
		public status.Port PortStatus
		{
			get => portStatus;
			set
			{
				if (!Equals(portStatus, value))
				{
					portStatus = value;
					RaisePropertyChanged(PropertyChangeArgs.PortStatus);
				}
			}
		}

		status.Network netStatus = new status.Network();
		public status.Network NetStatus
		{
			get => netStatus;
			set
			{
				if (!Equals(netStatus, value))
				{
					netStatus = value;
					RaisePropertyChanged(PropertyChangeArgs.NetStatusString);
					RaisePropertyChanged(PropertyChangeArgs.NetStatus);
				}
			}
		}

		ObservableCollection<Peer> peers = new ObservableCollection<Peer>();
		public ObservableCollection<Peer> Peers
		{
			get => peers;
			set
			{
				if (!Equals(peers, value))
				{
					peers = value;
					RaisePropertyChanged(PropertyChangeArgs.Peers);
				}
			}
		}
		Proxy proxy;
		public Proxy Proxy
		{
			get => proxy;
			set
			{
				if (!Equals(proxy, value))
				{
					proxy = value;
					RaisePropertyChanged(PropertyChangeArgs.Proxy);
				}
			}
		}

		long bytesSent;
		public long BytesSent
		{
			get => bytesSent;
			set
			{
				if (bytesSent != value)
				{
					bytesSent = value;
					RaisePropertyChanged(PropertyChangeArgs.BytesSent);
				}
			}
		}

		long bytesReceived;
		public long BytesReceived
		{
			get => bytesReceived;
			set
			{
				if (bytesReceived != value)
				{
					bytesReceived = value;
					RaisePropertyChanged(PropertyChangeArgs.BytesReceived);
				}
			}
		}

		bool isPaused;
		public bool IsPaused
		{
			get => isPaused;
			set
			{
				if (isPaused != value)
				{
					isPaused = value;
					RaisePropertyChanged(PropertyChangeArgs.NetStatusString);
					RaisePropertyChanged(PropertyChangeArgs.IsPaused);
				}
			}
		}

		SignalLines disconnectedLines;
		public SignalLines DisconnectedLines
		{
			get => disconnectedLines;
			set
			{
				if (!EqualityComparer<SignalLines>.Default.Equals(disconnectedLines, value))
				{
					disconnectedLines = value;
					RaisePropertyChanged(PropertyChangeArgs.DisconnectedLines);
				}
			}
		}

		SignalLines connectedLines = new SignalLines { DTR = 1, RTS = 1, CD = 1 };
		public SignalLines ConnectedLines
		{
			get => connectedLines;
			set
			{
				if (!EqualityComparer<SignalLines>.Default.Equals(connectedLines, value))
				{
					connectedLines = value;
					RaisePropertyChanged(PropertyChangeArgs.ConnectedLines);
				}
			}
		}

		public const string ST_PAUSED = "Paused";
		public const string ST_OFFLINE = "Offline";
		public const string ST_CONNECTED = "Connected";
		public const string ST_LISTEN = "Listenning";
		public const string ST_FULL = "Full";
		public const string ST_ERROR = "Error";
		public string NetStatusString
		{
			get
			{
				if (IsPaused) return ST_PAUSED;
				switch (NetStatus.State)
				{
					case Disconnected: return ST_OFFLINE;
					case Connected: return ST_CONNECTED;
					case Error: return ST_ERROR;
					case Full: return ST_FULL;
					case Listen: return ST_LISTEN;
					default: return "";
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[GeneratedCode("PropertyChanged.Fody", "3.2.6.0")]
		[DebuggerNonUserCode]
		protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			PropertyChanged?.Invoke(this, eventArgs);
		}
	}

	public static class EnumFactory
	{
		public static bool TryConstruct<T>(System.Predicate<string> predicate, out T result) where T : struct, System.Enum
		{
			var value = Construct<T>(predicate);
			result = value.GetValueOrDefault();
			return value.HasValue;
		}
		public static T? Construct<T>(System.Predicate<string> predicate) where T : struct, System.Enum
		{
			var i = System.Array.FindIndex(System.Enum.GetNames(typeof(T)), predicate);
			return i < 0 ? (T?)null : (T)(object)i;
		}

	}

	[XmlRoot("port")]
	public class SerialPort
	{
		[XmlElement("name")]
		public string ComPort { get; set; } = null;
		[XmlIgnore]
		public bool IsVirtual { get; set; } = false;
		[XmlElement("type")]
		public string XmlType
		{
			get => (IsVirtual ? "Virtual" : "Real");
			set => IsVirtual = value == "Virtual";
		}
		[XmlElement("settings")]
		public string Settings
		{
			get
			{
				string stop = null;
				switch (Stopbits)
				{
					case Stopbits.One: stop = "1"; break;
					case Stopbits.OneAndHalf: stop = "1.5"; break;
					case Stopbits.Two: stop = "2"; break;
				}
				string flow = "";
				switch (FlowControl)
				{
					case FlowControl.XonXoff: flow = ",X"; break;
					case FlowControl.Hardware: flow = ",P"; break;
				}
				var parity = System.Enum.GetName(typeof(Parity), Parity)[0];
				return string.Join(",", Baudrate, parity, Databits, stop + flow);
			}
			set
			{
				var parts = value.Split(',');
				Baudrate = int.Parse(parts[0]);
				Parity = EnumFactory.Construct<Parity>(p => p[0] == parts[1][0]).GetValueOrDefault();
				Databits = int.Parse(parts[2]);
				switch (parts[3])
				{
					case "1": Stopbits = Stopbits.One; break;
					case "1.5": Stopbits = Stopbits.OneAndHalf; break;
					case "2": Stopbits = Stopbits.Two; break;
				}
				if (parts.Length == 5)
				{
					switch (parts[4])
					{
						case "P": FlowControl = FlowControl.Hardware; break;
						case "X": FlowControl = FlowControl.XonXoff; break;
					}
				}
			}
		}
		[XmlIgnore]
		public int Baudrate { get; set; } = 9600;
		[XmlIgnore]
		public int Databits { get; set; } = 8;
		[XmlIgnore]
		public Parity Parity { get; set; }
		[XmlIgnore]
		public Stopbits Stopbits { get; set; }
		[XmlIgnore]
		public FlowControl FlowControl { get; set; }
		[XmlElement("stricted")]
		public XmlBool EmulateBaudrate { get; set; }
		[XmlIgnore]
		public uint Buffer;
		[XmlElement("buffer")]
		public XmlBufferSize XmlBuffer
		{
			get {
				return Buffer > 0
					? new XmlBufferSize { Enable = 1, Value = Buffer }
					: new XmlBufferSize { Enable = 0 };
			}
			set => Buffer = (uint)(value.Enable == 1 ? value.Value : 0);
		}

		public struct XmlBufferSize
		{
			[XmlAttribute("enable")]
			public int Enable { get; set; }
			[XmlAttribute("max")]
			public uint Value { get; set; }
		}
	}

	[XmlRoot("access")]
	public class Access
	{
		[XmlAttribute("read")]
		public int Read { get; set; } = 4;
		[XmlAttribute("write")]
		public int Write { get; set; } = 4;
	}

	public struct Timeout
	{
		[XmlAttribute("enable")]
		public int Enable { get; set; }
		[XmlAttribute("timeout")]
		public uint Millisec { get; set; }
	}

	[XmlRoot("protocol")]
	public class Proto
	{
		[XmlIgnore]
		public bool IsTelnet { get; set; } = false;
		public uint ActualLimit => IsTelnet ? XmlMaxConns.One : MaxConns;
		[XmlElement("type")]
		public string Type
		{
			get => IsTelnet ? "TELNET" : "RAW";
			set => IsTelnet = value != "RAW";
		}
		[XmlElement("access")]
		public Access Access { get; set; } = new Access();
		[XmlElement("portopencondition")]
		public XmlBool LateOpen { get; set; }
		[XmlElement("paired")]
		public XmlBool Paired { get; set; } = true;
		[XmlElement("dynamic")]
		public XmlBool Dynamic { get; set; } = true;
		[XmlElement("maxconnections")]
		public XmlMaxConns MaxConns { get; set; } = 25; 
		[XmlElement("reconnect")]
		public Timeout Reconnect { get; set; } = new Timeout { Enable = 1, Millisec = 5000 };
		[XmlElement("telnet")]
		public SignalLines Lines { get; set; } = new SignalLines { DTR = 1, RTS = 1, CD = 1 };

		public Proto Clone() => (Proto)MemberwiseClone();


		public struct XmlMaxConns
		{
			[XmlAttribute("value")]
			public uint Value { get; set; }
			public static readonly XmlMaxConns One = 1u;
			public static implicit operator uint(XmlMaxConns me) => me.Value;
			public static implicit operator XmlMaxConns(uint me) => new XmlMaxConns { Value = me };

		}

	}

	[XmlRoot("network")]
	public class Net
	{
		[XmlElement("nagle")]
		public XmlBool Nagle { get; set; }
		[XmlElement("break")]
		public Timeout Break { get; set; } = new Timeout { Enable = 0, Millisec = 10000 };

		[XmlElement("keepalive")]
		public KeepAlive KeepAlive { get; set; } = new KeepAlive { Enable = 0, Timeout = 7000, NoReply = 1000 };

		[XmlElement("host")]
		public List<Host> Hosts { get; set; } = new List<Host>();

		[XmlElement("incomeport")]
		public IncomingPort Port { get; set; }

		public Net Clone()
		{
			var o = (Net)MemberwiseClone();
			o.Hosts = Hosts.Select(h => h.Clone()).ToList();
			return o;
		}
	}

	[XmlRoot("keepalive")]
	public struct KeepAlive
	{
		[XmlAttribute("enable")]
		public int Enable { get; set; }
		[XmlAttribute("timeout")]
		public uint Timeout { get; set; }
		[XmlAttribute("noreply")]
		public uint NoReply { get; set; }
	}

	[XmlRoot("incomeport")]
	public struct IncomingPort
	{
		[XmlAttribute("port")]
		public ushort Value { get; set; }
		public static implicit operator ushort?(IncomingPort me) => me.Value != 0 ? me.Value : (ushort?)null;
		public static implicit operator IncomingPort(ushort? me) => new IncomingPort { Value = me.GetValueOrDefault() };
	}

	public class Security
	{
		public bool UseEncryption { get; set; }
		public bool PasswordProtected { get; set; }
		public string Password { get; set; }
	}

	[XmlRoot("proxy")]
	public class Proxy
	{
		[XmlAttribute("type")]
		public string Type = "SOCKS4";
		[XmlAttribute("dns")]
		public int DNS = 0;
		[XmlElement("host")]
		public ProxyServer Host = new ProxyServer { Port = 3128 };
		[XmlElement("auth")]
		public Authentication Auth;

		public struct Authentication
		{
			[XmlAttribute("user")]
			public string User;
			[XmlAttribute("pwd")]
			public string Password;
		}
		public struct ProxyServer
		{
			[XmlAttribute("name")]
			public string Address;
			[XmlAttribute("port")]
			public ushort Port;
		}
	}
	public class PacketsDetection
	{
		public uint? PauseMs { get; set; }
		public uint? WaitMs { get; set; }
		public uint? Size { get; set; }
		public byte? Char { get; set; }

		public PacketsDetection Clone() => (PacketsDetection)MemberwiseClone();
	}

}
