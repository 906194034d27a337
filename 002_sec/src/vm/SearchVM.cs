/*
 * Lists the connections that GetRemoteConnections returns, each read from its XML with the host
 * and address attributes added, and turns a chosen one into a new client connection.
 */
using System.Collections.Generic;
using System.Linq;
using sec.model;
using sec.service;

namespace sec.vm
{
    /// <summary>
    /// The connections that other machines announce; connecting to one creates a client
    /// connection to it and opens it in the editor.
    /// </summary>
    public class SearchVM
    {
        public SearchVM()
        {
            // The list is read once, when the view model is built; a missing host or address
            // attribute gives null.
            Connections = Control.Instance.GetRemoteConnections().Select( x =>
            {
                var conn = new RemoteConnection();
                conn.ReadXml( x );
                conn.Host = (string) x.Attribute( "host" );
                conn.Address = (string) x.Attribute( "address" );
                return conn;
            } ).ToList();
            ConnectCommand = new Command( c => Connect( (RemoteConnection) c ), c => c != null );
        }

        public List<RemoteConnection> Connections { get; }
        public Command ConnectCommand { get; }

        private void Connect( RemoteConnection remote )
        {
            // The protocol is cloned so the new connection does not share it with the listed one;
            // from security, only the two flags are copied and no password.
            var conn = new Connection { Mode = Mode.Client, Proto = remote.Proto.Clone() };
            conn.Security.UseEncryption = remote.Security.UseEncryption;
            conn.Security.PasswordProtected = remote.Security.PasswordProtected;
            // The address is preferred, with the host name as fallback; the port is the remote
            // side's network port.
            conn.Net.Hosts.Add( new Host { Name = remote.Address ?? remote.Host, Port = remote.Net.Port.Value } );
            MainWindowVM.Instance.CreateConnection( conn );
        }
    }
}
