using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace sec.model
{
	public class Peer : INotifyPropertyChanged
	{
		string key;
		public string Key
		{
			get => key;
			set
			{
				if (!String.Equals(key, value, StringComparison.Ordinal))
				{
					key = value;
					RaisePropertyChanged(PropertyChangeArgs.Key);
				}
			}
		}
		
		PeerState state;
		public PeerState State
		{
			get => state;
			set
			{
				if (!EqualityComparer<PeerState>.Default.Equals(state, value))
				{
					state = value;
					RaisePropertyChanged(PropertyChangeArgs.Sent);
					RaisePropertyChanged(PropertyChangeArgs.Received);
					RaisePropertyChanged(PropertyChangeArgs.Host);
					RaisePropertyChanged(PropertyChangeArgs.Address);
					RaisePropertyChanged(PropertyChangeArgs.Port);
					RaisePropertyChanged(PropertyChangeArgs.IsConnected);
					RaisePropertyChanged(PropertyChangeArgs.UptimeString);
					RaisePropertyChanged(PropertyChangeArgs.State);
				}
			}
		}
		public long Sent => State.Sent;
		public long Received => State.Received;
		public string Host => State.Host;
		public ushort? Port => State.Port > 0 ? State.Port : (ushort?)null;
		public bool IsConnected => State.State != 0;

		public string Address => Host + (Port.HasValue ? $":{Port}" : "");

		public string UptimeString => State.Time;

		public void ResetStat() { var o = State; o.Received = o.Sent = 0; State = o; }

		public DateTime Created { get; } = DateTime.Now;

#pragma warning disable 67
		public event PropertyChangedEventHandler PropertyChanged;

		[GeneratedCode("PropertyChanged.Fody", "3.2.6.0")]
		[DebuggerNonUserCode]
		protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			PropertyChanged?.Invoke(this, eventArgs);
		}

		[XmlRoot("remotehost")]
		public struct PeerState
		{
			[XmlAttribute("host")]
			public string Host;
			[XmlAttribute("port")]
			public ushort Port;
			[XmlAttribute("time")]
			public string Time;
			[XmlAttribute("sent")]
			public long Sent;
			[XmlAttribute("recv")]
			public long Received;
			[XmlAttribute("state")]
			public int State;

			public override string ToString()
			{
				return $"{Host}:{Port} {Time} {Sent},{Received} {State}";
			}
		}
	}

}
