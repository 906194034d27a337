/*
 * Extends Connection with host and address text that raise change notifications only on an ordinal
 * difference, plus read-only display strings built from the protocol and serial port.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
namespace sec.model
{
#pragma warning disable 67
	public class RemoteConnection : Connection
	{

		string host;
		public string Host {
			get => host;
			set
			{
				if (!String.Equals(host, value, StringComparison.Ordinal))
				{
					host = value;
					RaisePropertyChanged(PropertyChangeArgs.Host);
				}
			}
		}
		string address;
		public string Address {
			get => address;
			set
			{
				if (!String.Equals(address, value, StringComparison.Ordinal))
				{
					address = value;
					RaisePropertyChanged(PropertyChangeArgs.Address);
				}
			}
		}

		public string Protocol => (Proto.IsTelnet ? "Telnet" : "RAW");
		/// <summary>
		/// For virtual ports the line settings are left out of the text.
		/// </summary>
		public string PortInfo => Port.ComPort + ": " + (Port.IsVirtual ? "Virtual" : Port.Settings.Replace(",", ", "));
	}
}
