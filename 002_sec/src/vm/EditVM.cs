/*
 * Holds an editable copy of one connection's settings for the edit pane. The constructor clones
 * the protocol, network and packet settings and copies everything else into plain properties, so
 * the model stays untouched while the user edits. Save runs Validate, and only when it returns
 * null does it write every value back, reusing the clones, and hand this view model to
 * MainWindowVM with the name the connection had when editing began. Discard goes straight to
 * MainWindowVM without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PropertyChanged;
using sec.model;
using sec.Properties;
using sec.service;

namespace sec.vm
{
    /// <summary>
    /// Edits copies of a connection's settings; Save checks them, writes them back to the
    /// connection and commits it, Discard drops them.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class EditVM
    {
        /// <summary>
        /// The name the connection had when editing began; it is given to CommitEditPort together
        /// with this view model.
        /// </summary>
        private readonly string oldName;
        private readonly Proto proto;
        private readonly Net net;
        private readonly PacketsDetection packets;

        public EditVM( Connection model )
        {
            Model = model;
            oldName = model.Name;
            // These are clones, so edits reach the model only when Save assigns them back, and
            // Discard leaves the originals as they were.
            proto = model.Proto.Clone();
            net = model.Net.Clone();
            packets = model.Packets.Clone();

            Name = model.Name;
            var main = MainWindowVM.Instance;
            // The choices are every known COM port minus those that ListBusyCOMPorts reports for
            // the model's current port.
            var busy = main.ListBusyCOMPorts( model.Port.ComPort );
            ComPorts = main.ListCOMPorts().Keys.Where( p => !busy.Contains( p ) ).ToList();
            ComPort = model.Port.ComPort;
            IsVirtual = model.Port.IsVirtual;
            Baudrate = model.Port.Baudrate;
            Databits = model.Port.Databits;
            Parity = model.Port.Parity;
            Stopbits = model.Port.Stopbits;
            FlowControl = model.Port.FlowControl;
            EmulateBaudrate = model.Port.EmulateBaudrate;

            NetworkPort = net.Port.Value;
            Hosts = new ObservableCollection<Host>( net.Hosts );
            IsTelnet = proto.IsTelnet;
            MaxConnections = proto.MaxConns;
            UseEncryption = model.Security.UseEncryption;
            PasswordProtected = model.Security.PasswordProtected;
            // The stored password is decoded for display here and encoded again in Save.
            PasswordText = service.Password.DecodePassword( model.Security.Password );
            UseProxy = model.Proxy != null;
            ProxyAddress = model.Proxy?.Host.Address;
            // With no proxy the port shows as 0, which Validate refuses only when a client has the
            // proxy switched on.
            ProxyPort = model.Proxy?.Host.Port ?? 0;
            PacketSize = packets.Size;

            // A new host starts as localhost:5000 for the user to change.
            AddHostCommand = new Command( _ => Hosts.Add( new Host { Name = "localhost", Port = 5000 } ) );
            // Remove stays disabled until a host is selected.
            RemoveHostCommand = new Command( h => Hosts.Remove( (Host) h ), h => h != null );
            SaveCommand = new Command( _ => Save() );
            DiscardCommand = new Command( _ => MainWindowVM.Instance.DiscardEditPort( this ) );
        }

        public Connection Model { get; }
        public Mode Mode => Model.Mode;
        /// <summary>
        /// Mode decides which groups apply: a client has remote hosts and a proxy but no local
        /// network port, a server has only the local port, and UDP has the port and remote hosts.
        /// </summary>
        public string Header => Mode == Mode.Client ? Resources.Edit_Header_Client : Mode == Mode.Server ? Resources.Edit_Header_Server : Resources.Edit_Header_Udp;
        public string SaveButtonText => Model.IsNew ? Resources.Edit_Button_Create : Resources.Edit_Button_Save;
        public bool HasNetworkPort => Mode != Mode.Client;
        public string NetworkPortLabel => Mode == Mode.Udp ? Resources.Edit_Net_UdpPort : Resources.Edit_Net_TcpPort;
        public bool HasRemoteHosts => Mode != Mode.Server;
        public bool HasProxy => Mode == Mode.Client;

        public string Name { get; set; }
        public List<string> ComPorts { get; }
        public string ComPort { get; set; }
        public bool IsVirtual { get; set; }

        public static int[] Baudrates { get; } = { 110, 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200, 128000, 256000 };
        public static int[] DatabitsList { get; } = { 5, 6, 7, 8 };
        public static Array Parities { get; } = Enum.GetValues( typeof( Parity ) );
        public static Array StopbitsList { get; } = Enum.GetValues( typeof( Stopbits ) );
        public static Array FlowControls { get; } = Enum.GetValues( typeof( FlowControl ) );
        public int Baudrate { get; set; }
        public int Databits { get; set; }
        public Parity Parity { get; set; }
        public Stopbits Stopbits { get; set; }
        public FlowControl FlowControl { get; set; }
        public bool EmulateBaudrate { get; set; }

        public ushort NetworkPort { get; set; }
        public ObservableCollection<Host> Hosts { get; }
        public bool IsTelnet { get; set; }
        public uint MaxConnections { get; set; }
        public bool UseEncryption { get; set; }
        public bool PasswordProtected { get; set; }
        public string PasswordText { get; set; }
        public bool UseProxy { get; set; }
        public string ProxyAddress { get; set; }
        public ushort ProxyPort { get; set; }
        /// <summary>
        /// Null leaves the packet size unset and passes Validate, because null == 0 is false.
        /// </summary>
        public uint? PacketSize { get; set; }

        /// <summary>
        /// Why the last Save was refused; null after a Save that passed the checks.
        /// </summary>
        public string Error { get; private set; }

        public Command AddHostCommand { get; }
        public Command RemoveHostCommand { get; }
        public Command SaveCommand { get; }
        public Command DiscardCommand { get; }

        /// <summary>
        /// The first rule the edited values break, or null.
        /// </summary>
        public string Validate()
        {
            // Checks run in a fixed order and the first failure wins; for example, an empty name
            // is reported even when the COM port is also taken. Checks for a group that the mode
            // hides are skipped.
            var main = MainWindowVM.Instance;
            if( string.IsNullOrEmpty( Name ) )
                return Resources.Edit_Error_EmptyName;
            if( MainWindowVM.HasInvalidChars( Name ) )
                return Resources.Edit_Error_InvalidChar;
            // The name must be unique among the service's connections, compared case-sensitively;
            // the model itself is excluded, so keeping its current name passes.
            if( Control.Instance.Connections.Any( c => c != Model && c.Name == Name ) )
                return Resources.Edit_Error_NameExists;
            // This is checked again here because ComPorts was built only once, in the constructor.
            if( main.ListBusyCOMPorts( Model.Port.ComPort ).Contains( ComPort ) )
                return Resources.Edit_Error_ComPortUsed;
            if( HasNetworkPort && main.GetBusyNetworkPorts( Model ).Contains( NetworkPort ) )
                return Mode == Mode.Udp ? Resources.Edit_Error_UdpPortUsed : Resources.Edit_Error_TcpPortUsed;
            // The busy check comes first, so port 0 is reported only when it is not already listed
            // as busy.
            if( HasNetworkPort && NetworkPort == 0 )
                return Resources.Edit_Error_ZeroPort;
            if( HasRemoteHosts && Hosts.Count == 0 )
                return Resources.Edit_Error_RemoteHosts;
            if( HasRemoteHosts && Hosts.Any( h => string.IsNullOrWhiteSpace( h.Name ) ) )
                return Resources.Edit_Error_EmptyHost;
            if( PasswordProtected && string.IsNullOrEmpty( PasswordText ) )
                return Resources.Edit_Error_EmptyPassword;
            if( HasProxy && UseProxy && string.IsNullOrWhiteSpace( ProxyAddress ) )
                return Resources.Edit_Error_ProxyAddress;
            if( HasProxy && UseProxy && ProxyPort == 0 )
                return Resources.Edit_Error_ProxyPort;
            if( MaxConnections == 0 )
                return Resources.Edit_Error_ZeroMaxConn;
            if( PacketSize == 0 )
                return Resources.Edit_Error_ZeroSize;
            return null;
        }

        private void Save()
        {
            // When a check fails nothing reaches the model, so the user can correct the values and
            // press Save again.
            Error = Validate();
            if( Error != null )
                return;

            Model.Name = Name;
            // A fresh SerialPort is built from the edited fields; Buffer is not edited here and is
            // carried over from the old port.
            Model.Port = new SerialPort
            {
                ComPort = ComPort,
                IsVirtual = IsVirtual,
                Baudrate = Baudrate,
                Databits = Databits,
                Parity = Parity,
                Stopbits = Stopbits,
                FlowControl = FlowControl,
                EmulateBaudrate = EmulateBaudrate,
                Buffer = Model.Port.Buffer,
            };
            proto.IsTelnet = IsTelnet;
            proto.MaxConns = MaxConnections;
            Model.Proto = proto;
            // A client has no local port, so null is stored, and a server's host list is stored
            // empty.
            net.Port = HasNetworkPort ? NetworkPort : (ushort?) null;
            net.Hosts = HasRemoteHosts ? Hosts.ToList() : new List<Host>();
            Model.Net = net;
            Model.Security = new Security
            {
                UseEncryption = UseEncryption,
                PasswordProtected = PasswordProtected,
                Password = service.Password.EncodePassword( PasswordText ),
            };
            if( HasProxy && UseProxy )
            {
                // An existing Proxy object is reused, so its other settings survive and only its
                // host is replaced.
                var proxy = Model.Proxy ?? new Proxy();
                proxy.Host = new Proxy.ProxyServer { Address = ProxyAddress, Port = ProxyPort };
                Model.Proxy = proxy;
            }
            else
                Model.Proxy = null;
            packets.Size = PacketSize;
            Model.Packets = packets;

            // This is called last, once the model holds every new value.
            MainWindowVM.Instance.CommitEditPort( this, oldName );
        }
    }
}
