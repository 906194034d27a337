/*
 * Declares the operations the UI uses against a Windows service and its connections. These cover
 * starting and stopping the service, saving and deleting connections, backup and restore, reading
 * license state, and both online and file-based activation. It raises property-change
 * notifications for bindings. WizardModel.Offline reaches GetActivationRequest and ActivateOffline
 * through Control.Instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.ServiceProcess;
using System.Xml.Linq;
using sec.model;
using License = sec.model.License;

namespace sec.service
{
	public interface IControl: INotifyPropertyChanged
	{
		void StartService ();
		void StopService ();
		void StartConnection (Connection conn);
		void StopConnection (Connection conn);
		bool IsConnected { get; }
		ServiceControllerStatus Status { get; }
		License License { get; }
		ObservableCollection<Connection> Connections { get; }
		string SaveConnection (Connection conn, string oldName = null);
		void DeleteConnection (Connection conn);
		void DeleteAllConnections ();
		License GetLicense (bool update = true);
		string Activate (string code);
		IEnumerable<XElement> GetRemoteConnections ();
		/// <summary>
		/// Writes one ADD packet per connection, which RestoreConnectionsFromBackup sends back.
		/// </summary>
		void BackupConnections (string path);
		void RestoreConnectionsFromBackup (string path);
		string ResetStat (Connection conn, Peer peer);
		string DisconnectPeer (Connection conn, Peer peer);
		string GetActivationRequest (string code);
		/// <summary>
		/// Returns error text; WizardModel.Offline treats null or empty as success.
		/// </summary>
		string ActivateOffline (string file);
		IEnumerable<(string port, bool serial)> GetPorts ();
	}
}
