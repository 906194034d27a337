/*
 * Presents one Connection as bindable read-only reactive values and commands for an information
 * panel. The constructor wires each displayed value to a Connection property through the private
 * Property overloads. Each overload observes the property, may map it or pick one of two values
 * for a boolean, and holds the latest result. Layout values such as row indices, visibilities and
 * column width are computed from Model.Mode on each read, while the connections summary picks its
 * format once from the mode at construction. Pause, edit and delete go to MainWindowVM.Instance;
 * peer reset and disconnect go to Control.Instance, and their errors are shown through Alert.
 */
using PropertyChanged;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using sec.model;
using sec.model.status;
using sec.service;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace sec.vm
{
    public class InfoVM
    {
        /// <summary>
        /// Each execution adds one peer filled with random values, through AddFakeHost, which the
        /// constructor subscribes.
        /// </summary>
        public ReactiveCommand AddHostCommand { get; } = new ReactiveCommand();

        public InfoVM( Connection model )
        {
            // Model is assigned first because every Property overload below reads it.
            Model = model;

            Name = Property( x => x.Name );
            // While paused, the button offers to resume, so the icon and text switch to the start
            // action.
            PauseButtonIcon = Property( x => x.IsPaused, "../images/resume.png", "../images/pause.png" );
            PauseButtonText = Property( x => x.IsPaused, Properties.Resources.Info_Button_Start, Properties.Resources.Info_Button_Stop );

            // The virtual-port row is 24 units tall for a virtual port and 0 otherwise, which
            // hides the row.
            VirtualPortRowHeight = Property( x => x.Port, p => p.IsVirtual, 24.0, 0.0 );
            COMPort = Property( x => x.Port, p => p.ComPort );
            PortStatus = Property( x => x.PortStatus, s => s.GetPortStatusString() );
            PortType = Property( x => x.Port, p => p.GetPortType() );
            SerialMode = Property( x => x.PortStatus, s => s.Settings );
            BytesReceived = Property( x => x.BytesReceived );
            BytesSent = Property( x => x.BytesSent );
            StrictBaudrate = Property( x => x.Port, p => (bool) p.EmulateBaudrate, Properties.Resources.Security_YES, Properties.Resources.Security_NO );
            OpenedBy = Property( x => x.PortStatus, s => s.App );

            Protocol = Property( x => x.Proto, p => p.IsTelnet, Properties.Resources.Proto_Telnet, Properties.Resources.Proto_Raw );
            NetworkPort = Property( x => x.Net, n => n.Port.Value );

            Encryption = Property( x => x.Security, s => s.UseEncryption, Properties.Resources.Security_YES, Properties.Resources.Security_NO );
            Authorization = Property( x => x.Security, s => s.PasswordProtected, Properties.Resources.Security_YES, Properties.Resources.Security_NO );

            // Only whether a proxy is set is shown, as a yes or no string.
            Proxy = Property( x => x.Proxy, p => p != null, Properties.Resources.Security_YES, Properties.Resources.Security_NO );
            // With no proxy, the null-conditional makes the whole chain null, so the value is NO
            // rather than an exception.
            ProxyAuthorization = Property( x => x.Proxy, p => !string.IsNullOrEmpty( p?.Auth.User ), Properties.Resources.Security_YES, Properties.Resources.Security_NO );

            // HostCount follows the number of items in Model.Peers as peers are added or removed.
            HostCount = Property( Model.Peers.ToCountRoRxProp() );
            // For example, three peers in server mode give the server hosts label followed by "
            // (3)".
            ActiveHosts = Property( Model.Peers.ToCountRoRxProp().Select( c => $"{HostsLabel()} ({c})" ) );

            IObservable<string> connections = null;
            // The format depends on the mode. SERVER gives peers against the protocol limit, e.g.
            // "3 / 10". CLIENT gives the status connection count against the peer count. UDP, and
            // any other mode, gives the peer count alone.
            switch( Model.Mode )
            {
            case Mode.Server:
                connections = HostCount.CombineLatest( Model.ObserveProperty( x => x.Proto ), ( c, p ) => $"{c} / {p.ActualLimit}" );
                break;
            case Mode.Client:
                connections = Model.ObserveProperty( x => x.NetStatus ).CombineLatest( HostCount, ( n, c ) => $"{n.Connections} / {c}" );
                break;
            case Mode.Udp:
                connections = HostCount.Select( x => x.ToString() );
                break;
            default:
                connections = HostCount.Select( x => x.ToString() );
                break;
            }
            // A non-empty network status is localised and appended in parentheses, so "3 / 10"
            // with status "Connected" becomes "3 / 10 (" plus the localised connected text plus
            // ")"; an empty status leaves the count alone.
            Connections = Property( connections.CombineLatest( Model.ObserveProperty( x => x.NetStatusString ), ( c, s ) => string.IsNullOrEmpty( s ) ? c : c + " (" + LocaliseNetStatus( s ) + ")" ) );

            // Disabled when no peer is passed and in UDP mode, matching the collapsed disconnect
            // button.
            DisconnectHostCommand = new Command(
                p => DisconnectPeer( (Peer) p ),
                p => p != null && Model.Mode != Mode.Udp
                );

            ResetHostStatCommand = new Command(
                p => ResetStat( (Peer) p ),
                p => p != null
                );

            TogglePauseCommand = new Command( _ => MainWindowVM.Instance.TogglePause( Model ) );
            EditCommand = new Command( _ => MainWindowVM.Instance.EditPort( Model ) );
            DeleteCommand = new Command( _ => MainWindowVM.Instance.DeleteConnection( Model ) );

            AddHostCommand.Subscribe( AddFakeHost );
        }

        /// <summary>
        /// Maps the status strings listed here to localised resource text; any other string is
        /// returned unchanged.
        /// </summary>
        public static string LocaliseNetStatus( string st )
        {
            switch( st )
            {
            case "Connected": return Properties.Resources.Status_Net_Connected;
            case "Error": return Properties.Resources.Status_Net_Error;
            case "Full": return Properties.Resources.Status_Net_Full;
            case "Listenning": return Properties.Resources.Status_Net_Listen;
            case "Offline": return Properties.Resources.Status_Net_Offline;
            case "Paused": return Properties.Resources.Status_Net_Paused;
            default:
                return st;
            }
        }

        public Connection Model { get; }

        public ReadOnlyReactiveProperty<string> Name { get; }

        public ReadOnlyReactiveProperty<string> PauseButtonIcon { get; }
        public ReadOnlyReactiveProperty<string> PauseButtonText { get; }

        // Port
        public ReadOnlyReactiveProperty<string> COMPort { get; }
        public ReadOnlyReactiveProperty<string> PortStatus { get; }
        public ReadOnlyReactiveProperty<string> PortType { get; }
        public ReadOnlyReactiveProperty<string> SerialMode { get; }
        public ReadOnlyReactiveProperty<long> BytesReceived { get; }
        public ReadOnlyReactiveProperty<long> BytesSent { get; }
        public ReadOnlyReactiveProperty<string> StrictBaudrate { get; }
        public ReadOnlyReactiveProperty<string> OpenedBy { get; }

        // Net
        public ReadOnlyReactiveProperty<string> Protocol { get; }
        public ReadOnlyReactiveProperty<ushort> NetworkPort { get; }

        /// <summary>
        /// Collapsed in UDP mode, so the button takes no space in the layout.
        /// </summary>
        public Visibility DisconnectButtonVisibility => Model.Mode == Mode.Udp ? Visibility.Collapsed : Visibility.Visible;
        public ReadOnlyReactiveProperty<string> Connections { get; }
        public ReadOnlyReactiveProperty<string> Encryption { get; }
        public ReadOnlyReactiveProperty<string> Authorization { get; }

        // Proxy
        public Visibility SecurityVisibility => ShowIf( Model.Mode != Mode.Udp );
        public Visibility NetworkPortVisibility => ShowIf( Model.Mode != Mode.Client );
        public Visibility ProxyVisibility => ShowIf( Model.Mode == Mode.Client );
        public ReadOnlyReactiveProperty<string> Proxy { get; }
        public ReadOnlyReactiveProperty<string> ProxyAuthorization { get; }

        /// <summary>
        /// Hidden keeps the element's space in the layout, unlike the Collapsed used for the
        /// disconnect button.
        /// </summary>
        private Visibility ShowIf( bool cond ) => cond ? Visibility.Visible : Visibility.Hidden;
        public int ConnectionsRow => Row( 4 );
        public int EncryptionRow => Row( 5 );
        public int PasswordRow => Row( 6 );
        /// <summary>
        /// In client mode each of these rows moves up by one, so ConnectionsRow is 4 in server mode
        /// and 3 in client mode.
        /// </summary>
        private int Row( int row ) => Model.Mode != Mode.Client ? row : row - 1;


        public ReadOnlyReactiveProperty<int> HostCount { get; }
        public ReadOnlyReactiveProperty<string> ActiveHosts { get; }


        /// <summary>
        /// The status column is 90 wide in client mode and 1 in every other mode.
        /// </summary>
        public double StatusColumnWidth => Model.Mode == Mode.Client ? 90 : 1;
        public ReadOnlyReactiveProperty<double> VirtualPortRowHeight { get; }
        public Command ResetHostStatCommand { get; }
        public Command DisconnectHostCommand { get; }

        /// <summary>
        /// Exposes the model's own collection, so peers added to it, such as those from
        /// AddFakeHost, appear in bound views.
        /// </summary>
        public ObservableCollection<Peer> Peers => Model.Peers;
        public Command TogglePauseCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }

        /// <summary>
        /// The port is 5000 to 9999, turned in client mode into 55537 to 60536 by 65536 minus the
        /// port; each address octet is 0 to 254, and the time is up to 999 minutes in the past.
        /// </summary>
        private void AddFakeHost()
        {
            var r = new Random();

            int port = r.Next( 5000, 10000 );
            if( Model.Mode == Mode.Client )
                port = 65536 - port;

            var h = new Peer
            {
                Key = r.Next().ToString(),
                State = new Peer.PeerState
                {
                    Host = $"{r.Next( 255 )}.{r.Next( 255 )}.{r.Next( 255 )}.{r.Next( 255 )}",
                    Port = (ushort) port,
                    Time = DateTime.Now.AddMinutes( -r.Next( 1000 ) ).ToString(),
                    Received = r.Next( 20500000 ),
                    Sent = r.Next( 20500000 ),
                    State = 1
                }
            };

            Model.Peers.Add( h );
        }

        /// <summary>
        /// A null result from Control raises no alert; an empty string is shown as a generic error,
        /// and any other string is shown as the message itself.
        /// </summary>
        private void ResetStat( Peer peer )
        {
            var r = Control.Instance.ResetStat( Model, peer );
            if( r != null )
            {
                if( r == "" )
                    Alert.Notify( "Unknown error", MessageBoxImage.Error );
                else Alert.Notify( r, MessageBoxImage.Error );
            }
        }

        /// <summary>
        /// Handles the result of Control.Instance.DisconnectPeer the same way ResetStat does.
        /// </summary>
        private void DisconnectPeer( Peer peer )
        {
            var r = Control.Instance.DisconnectPeer( Model, peer );
            if( r != null )
            {
                if( r == "" )
                    Alert.Notify( "Unknown error", MessageBoxImage.Error );
                else
                    Alert.Notify( r, MessageBoxImage.Error );
            }
        }

        /// <summary>
        /// Every overload ends here: the observable becomes a read-only property that keeps its
        /// latest value for binding.
        /// </summary>
        private ReadOnlyReactiveProperty<T> Property<T>( IObservable<T> observable )
            => observable.ToReadOnlyReactiveProperty();

        /// <summary>
        /// Picks trueVal or falseVal for each boolean; falseVal defaults to default(T), which is
        /// null for strings.
        /// </summary>
        private ReadOnlyReactiveProperty<T> Property<T>( IObservable<bool> observable, T trueVal, T falseVal =default( T ) )
            => Property( observable.Select( x => x ? trueVal : falseVal ) );

        private ReadOnlyReactiveProperty<T> Property<T>( System.Linq.Expressions.Expression<Func<Connection, T>> selector )
            => Property( Model.ObserveProperty( selector ) );

        private ReadOnlyReactiveProperty<T> Property<T>( System.Linq.Expressions.Expression<Func<Connection, bool>> selector, T trueVal, T falseVal =default( T ) )
            => Property( Model.ObserveProperty( selector ), trueVal, falseVal );

        private ReadOnlyReactiveProperty<Y> Property<T, Y>( System.Linq.Expressions.Expression<Func<Connection, T>> selector, Func<T, Y> converter )
             => Property( Model.ObserveProperty( selector ).Select( converter ) );

        /// <summary>
        /// The converter reduces the observed value to a boolean, which then selects trueVal or
        /// falseVal as above.
        /// </summary>
        private ReadOnlyReactiveProperty<Y> Property<T, Y>( System.Linq.Expressions.Expression<Func<Connection, T>> selector, Func<T, bool> converter, Y trueVal, Y falseVal =default( Y ) )
             => Property( Model.ObserveProperty( selector ).Select( converter ), trueVal, falseVal );

        /// <summary>
        /// Any mode other than Client and Server, not only UDP, gets the UDP label.
        /// </summary>
        private string HostsLabel() =>
            Model.Mode == Mode.Client ?
                Properties.Resources.Info_Hosts_Client :
                ( Model.Mode == Mode.Server ?
                Properties.Resources.Info_Hosts_Server :
                Properties.Resources.Info_Hosts_Udp );
    }
}
