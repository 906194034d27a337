/*
 * Keeps a client-side view of the "sec_service" Windows service and the connections it manages,
 * talking to it over a local named pipe with one request packet and one reply packet per call. A
 * one-second timer checks the service status on the dispatcher; while the service runs the pipe is
 * opened, and each check either reloads the license and the full connection list or only refreshes
 * per-connection status, depending on shouldUpdatePorts. A failed request disposes the pipe and
 * clears IsConnected, so a later check reconnects. Public operations send one request and map a
 * SUCCESS reply to null and an ERROR or any other reply to a message.
 */
using Eltima;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using sec.model;
using sec.Properties;

namespace sec.service
{
    public class PipeControl : PropertyObservable, IControl
    {
        /// <summary>
        /// Null while disconnected; only TryConnect and Disconnect assign it.
        /// </summary>
        private NamedPipeClientStream pipe;
        public ObservableCollection<Connection> Connections { get; } = new ObservableCollection<Connection>();
        /// <summary>
        /// When true, the next status check reloads the license and the whole list instead of only
        /// statuses; set on connect and when GETSTAT reports an unknown name, cleared after a
        /// successful GETLIST.
        /// </summary>
        private bool shouldUpdatePorts = true;
        /// <summary>
        /// Fires repeatedly on a timer thread, so the handler marshals its work to the dispatcher.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer { AutoReset = true, Interval = 1000 };

        /// <summary>
        /// The first status check runs on the calling thread; if it could not connect,
        /// UpdateConnsStatus gets a null reply type and returns without doing anything.
        /// </summary>
        public PipeControl()
        {
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
            using (var service = new ServiceController("sec_service"))
                UpdateServiceStatus(service);
            UpdateConnsStatus();
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // With no Application or Dispatcher the tick is skipped; otherwise the refresh and the
            // collection changes it causes run on the dispatcher thread rather than the timer
            // thread.
            Application.Current?.Dispatcher?.InvokeAsync(() =>
            {
                using (var service = new ServiceController("sec_service"))
                    UpdateServiceStatus(service);
            });
        }

        private bool isConnected;
        public bool IsConnected
        {
            get { return isConnected; }
            private set
            {
                // Change notification is raised only when the value really changes.
                if (isConnected == value) return;
                isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
            }
        }
        private ServiceControllerStatus status;
        public ServiceControllerStatus Status
        {
            get { return status; }
            private set
            {
                if (status == value) return;
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }
        /// <summary>
        /// With update false the cached License is returned with no pipe traffic; with update true,
        /// a reply other than LICENSEINFO returns default and leaves the cached value unchanged.
        /// </summary>
        public License GetLicense(bool update)
        {
            if (update)
            {
                var (type, data) = SendRequest("GETLICENSEINFO");
                if (type != "LICENSEINFO") { return default(License); }
                License = Xml.ParseAs<License>(data);
            }
            return License;
        }
        private License license;
        public License License
        {
            get { return license; }
            private set
            {
                if (EqualityComparer<License>.Default.Equals(license, value)) return;
                license = value;
                OnPropertyChanged(nameof(License));
            }
        }

        /// <summary>
        /// Writes the request through the builder, flushes, then reads exactly one reply packet;
        /// leaveOpen true keeps the pipe open when the reader is disposed.
        /// </summary>
        private Stream SendRequest(Action<Stream> requestBuilder)
        {
            requestBuilder(pipe);
            pipe.Flush();
            using (var reader = new StreamReader(pipe, Encoding.UTF8, false, 1, true))
            {
                return Packet.Extract(reader);
            }
        }

        /// <summary>
        /// Returns (null, null) when disconnected or when anything throws, so callers' type checks
        /// fall to their default branch; the catch also drops the pipe so the next timer tick
        /// reconnects.
        /// </summary>
        public (string, XElement) SendRequest(string operation, XElement body = null, params XAttribute[] attributes)
        {
            if (!IsConnected) { return (null, null); }
            try
            {
                using (var response = SendRequest(dest => Packet.Write(dest, Packet.Make(operation, body, attributes))))
                {
                    return Packet.Parse(response);
                }
            }
            catch (Exception)
            {
                Disconnect();
                return (null, null);
            }
        }

        /// <summary>
        /// The service is started only if it is neither running nor start-pending; ManageService
        /// then refreshes status, which connects the pipe once the service is running.
        /// </summary>
        public void StartService()
        {
            ManageService("startsvc", svc =>
            {
                Status = svc.Status;
                if (Status != ServiceControllerStatus.Running && Status != ServiceControllerStatus.StartPending)
                {
                    svc.Start();
                }
            });
        }

        /// <summary>
        /// The service is stopped only if it is running or start-pending.
        /// </summary>
        public void StopService()
        {
            ManageService("stopsvc", svc =>
            {
                Status = svc.Status;
                if (Status == ServiceControllerStatus.Running || Status == ServiceControllerStatus.StartPending)
                {
                    svc.Stop();
                }
            });
        }

        /// <summary>
        /// States other than Running, Stopped and StopPending, such as StartPending, leave the pipe
        /// as it is.
        /// </summary>
        private void UpdateServiceStatus(ServiceController service)
        {
            Status = service.Status;
            switch (Status)
            {
                case ServiceControllerStatus.Running:
                    TryConnect();
                    break;

                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    Disconnect();
                    break;
            }

            // Without a pipe there is nothing to query.
            if (!IsConnected) return;
            if (!shouldUpdatePorts)
            {
                UpdateConnsStatus();
                return;
            }

            // Full reload path, taken right after connecting or after an unknown connection was
            // seen.
            GetLicense(true);
            UpdateConns();
        }

        /// <summary>
        /// Runs the action and refreshes status; only InvalidOperationException is caught, and
        /// other exceptions reach the caller.
        /// </summary>
        private void ManageService(string restartArg, Action<ServiceController> tryAction)
        {
            try
            {
                using (var service = new ServiceController("sec_service"))
                {
                    tryAction(service);
                    UpdateServiceStatus(service);
                }
            }
            catch (InvalidOperationException e)
            {
                // Native error 5 is the Win32 access-denied code; in that case restartArg is
                // passed to App.Restart instead of showing the error.
                if (e.InnerException is System.ComponentModel.Win32Exception win32 && win32.NativeErrorCode == 0x5)
                {
                    App.Restart(restartArg);
                }
                else
                {
                    Alert.Notify(e.Message, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Connect(0) throws at once if the server end is not available; the catch leaves the
        /// client disconnected and the next timer tick tries again.
        /// </summary>
        private void TryConnect()
        {
            if (pipe != null) { return; }

            try
            {
                pipe = new NamedPipeClientStream(".", "SEC_PIPE6", PipeDirection.InOut, PipeOptions.Asynchronous);
                pipe.Connect(0);
                pipe.ReadMode = PipeTransmissionMode.Byte;
                IsConnected = true;
                // Forces the first status check after connecting to load the license and the full
                // list.
                shouldUpdatePorts = true;
            }
            catch (Exception)
            {
                pipe = null;
                IsConnected = false;
            }
        }

        private void Disconnect()
        {
            pipe?.Dispose();
            pipe = null;
            IsConnected = false;
        }

        /// <summary>
        /// Merges the GETLIST connection elements into Connections by matching each Name against
        /// Xml.GetName of an element, filling entries with ReadXml; the flag is cleared only when
        /// the reply type is LIST.
        /// </summary>
        private void UpdateConns()
        {
            var (type, data) = SendRequest("GETLIST");
            if (type != "LIST") { return; }
            Connections.MergeXml(c => c.Name, data.Descendants("connection"), Xml.GetName, (c, x) => ReadXmlExtensions.ReadXml(c, x));
            shouldUpdatePorts = false;
        }

        /// <summary>
        /// For example, a STAT reply naming a connection that is not in Connections sets
        /// shouldUpdatePorts, and the list is reloaded at the end of the same call.
        /// </summary>
        private void UpdateConnsStatus()
        {
            var (type, data) = SendRequest("GETSTAT");
            if (type != "STAT") { return; }

            var names = new HashSet<string>();
            foreach (var stat in data.Descendants("connection"))
            {
                var name = Xml.GetName(stat);
                names.Add(name);

                var conn = Connections.FirstOrDefault(c => c.Name == name);
                if (conn != null)
                {
                    conn.ReadStatusXml(stat.Element("status"));
                }
                else
                {
                    shouldUpdatePorts = true;
                }
            }
            if (shouldUpdatePorts) { UpdateConns(); }
        }

        /// <summary>
        /// IsPaused changes locally only after the service answers SUCCESS, then statuses are
        /// refreshed.
        /// </summary>
        public void StartConnection(Connection conn) => SendConnOp("START", conn, c => c.IsPaused = false);

        public void StopConnection(Connection conn) => SendConnOp("STOP", conn, c => c.IsPaused = true);

        /// <summary>
        /// The connection is addressed by name through Xml.ApplyTo; on any reply other than SUCCESS
        /// neither the action nor the refresh runs.
        /// </summary>
        private void SendConnOp(string op, Connection conn, Action<Connection> action, XElement arg = null)
        {
            var (type, data) = SendRequest(op, arg, Xml.ApplyTo(conn.Name));
            if (type != "SUCCESS") return;
            action(conn);
            UpdateConnsStatus();
        }

        /// <summary>
        /// An existing connection is addressed by oldName so a renamed entry is still found; a null
        /// oldName falls back to the current name.
        /// </summary>
        public string SaveConnection(Connection conn, string oldName)
        {
            var xml = WriteXmlExtensions.WriteXml(conn);
            (string type, XElement data) res;
            if (!conn.IsNew)
            {
                res = SendRequest("UPDATE", xml, Xml.ApplyTo(oldName ?? conn.Name));
            }
            else
            {
                res = SendRequest("ADD", xml);
            }
            switch (res.type)
            {
                case "SUCCESS":
                    // An edited connection already in the collection is not added a second time.
                    if (!Connections.Contains(conn))
                    {
                        Connections.Add(conn);
                    }
                    conn.IsNew = false;
                    return null;

                case "ERROR":
                    return (string)res.data.Element("what") ?? Resources.Edit_Save_UnknownError;

                default:
                    return Resources.Edit_Save_UnknownError;
            }
        }

        public void DeleteConnection(Connection conn)
        {
            // On success the list is reloaded by the action, and SendConnOp then refreshes
            // statuses.
            SendConnOp("DELETE", conn, _ => UpdateConns(), new XElement("connection", new XElement("name", conn.Name)));
        }

        public void DeleteAllConnections()
        {
            // The list is reloaded whatever the reply.
            SendRequest("DELETE", null, new XAttribute("all", 1));
            UpdateConns();
        }

        public IEnumerable<XElement> GetRemoteConnections()
        {
            var (type, data) = SendRequest("GETBROADCASTLIST");
            if (type == "LIST")
            {
                return data.Descendants("connection");
            }
            return Enumerable.Empty<XElement>();
        }

        /// <summary>
        /// Clears every connection on the service, then replays each packet read from the file as a
        /// raw request, ignoring the replies; any exception, including failure to open the file,
        /// disconnects the pipe.
        /// </summary>
        public void RestoreConnectionsFromBackup(string path)
        {
            if (!IsConnected) { return; }
            try
            {
                using (var reader = new StreamReader(path, Encoding.UTF8))
                {
                    SendRequest("DELETE", null, new XAttribute("all", 1));
                    while (true)
                    {
                        var front = Packet.Extract(reader);
                        if (front == null) break;
                        Packet.Parse(SendRequest(s => front.CopyTo(s)));
                    }
                    UpdateConns();
                    UpdateConnsStatus();
                }
            }
            catch (Exception)
            {
                Disconnect();
            }
        }

        /// <summary>
        /// Writes one ADD packet per connection, each followed by a newline, in the form
        /// RestoreConnectionsFromBackup reads back with Packet.Extract.
        /// </summary>
        public void BackupConnections(string path)
        {
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                foreach (var conn in Connections)
                {
                    Packet.Write(writer, Packet.Make(Xml.OP_ADD, conn.WriteXml()), true);
                    writer.WriteLine();
                }
            }
        }

        public string ResetStat(Connection conn, Peer peer)
        {
            // The peer is identified by its Key; local statistics are reset only after SUCCESS.
            var (type, data) = SendRequest("RESETSTAT", null, Xml.ApplyTo(conn.Name), new XAttribute("peer", peer.Key));
            switch (type)
            {
                case "SUCCESS":
                    peer.ResetStat();
                    return null;

                case "ERROR":
                    return (string)data.Element("what") ?? Resources.Edit_Save_UnknownError;

                default:
                    return Resources.Edit_Save_UnknownError;
            }
        }

        public string DisconnectPeer(Connection conn, Peer peer)
        {
            var (type, data) = SendRequest("DISCONNECT", null, Xml.ApplyTo(conn.Name), new XAttribute("peer", peer.Key));
            switch (type)
            {
                case "SUCCESS":
                    return null;

                case "ERROR":
                    return (string)data.Element("what") ?? Resources.Edit_Save_UnknownError;

                default:
                    return Resources.Edit_Save_UnknownError;
            }
        }

        public string Activate(string code)
        {
            var (type, data) = SendRequest("ACTIVATE", new XElement("key", code));
            switch (type)
            {
                case "SUCCESS":
                    // A successful activation reloads the license so License reflects it.
                    GetLicense(true);
                    return null;

                case "ERROR":
                    return (string)data.Element("what") ?? Resources.Edit_Save_UnknownError;

                default:
                    return Resources.Edit_Save_UnknownError;
            }
        }

        /// <summary>
        /// Sends the code as the licrequest option and returns the value of the option with that
        /// name in the reply, or null when there is none.
        /// </summary>
        public string GetActivationRequest(string code)
        {
            var body = MakeOption(name: "licrequest", value: code);
            var (type, data) = SendRequest("GETOPTION", body);
            var xml = data.Elements("option").FirstOrDefault(x => "licrequest" == (string)x.Attribute("name"));
            return (string)xml?.Attribute("value");
        }

        private static XElement MakeOption(string name, string value) => new XElement(
            "option",
            new XAttribute("name", name),
            new XAttribute("value", value)
        );

        public string ActivateOffline(string file)
        {
            // The path goes to another process, so a relative name such as "lic.dat" is first
            // combined with the client's current directory.
            if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(Directory.GetCurrentDirectory(), file);
            }
            var body = MakeOption(name: "licfile", value: file);
            var (type, data) = SendRequest("SETOPTION", body);
            switch (type)
            {
                case "SUCCESS":
                    GetLicense(true);
                    return null;

                case "ERROR":
                    return (string)data.Element("what") ?? Resources.Edit_Save_UnknownError;

                default:
                    return Resources.Edit_Save_UnknownError;
            }
        }

        public IEnumerable<(string, bool)> GetPorts()
        {
            var (type, data) = SendRequest("GETPORTS");
            if (type == "PORTS")
            {
                // Each port becomes a pair of its name and its real flag, read from attributes.
                return data.Elements("port").Select(p => ((string)p.Attribute("name"), (bool)p.Attribute("real")));
            }
            return Enumerable.Empty<(string, bool)>();
        }
    }
}
