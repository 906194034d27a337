namespace sec.model
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    #pragma warning disable
    [GeneratedCode("PropertyChanged.Fody", "3.2.6.0")]
    [DebuggerNonUserCode]
    internal static class PropertyChangeArgs
    {
        internal static readonly PropertyChangedEventArgs Address = new PropertyChangedEventArgs(nameof(Address));

        internal static readonly PropertyChangedEventArgs BytesReceived = new PropertyChangedEventArgs(nameof(BytesReceived));

        internal static readonly PropertyChangedEventArgs BytesSent = new PropertyChangedEventArgs(nameof(BytesSent));

        internal static readonly PropertyChangedEventArgs ConnectedLines = new PropertyChangedEventArgs(nameof(ConnectedLines));

        internal static readonly PropertyChangedEventArgs DisconnectedLines = new PropertyChangedEventArgs(nameof(DisconnectedLines));

        internal static readonly PropertyChangedEventArgs Host = new PropertyChangedEventArgs(nameof(Host));

        internal static readonly PropertyChangedEventArgs IsConnected = new PropertyChangedEventArgs(nameof(IsConnected));

        internal static readonly PropertyChangedEventArgs IsNew = new PropertyChangedEventArgs(nameof(IsNew));

        internal static readonly PropertyChangedEventArgs IsPaused = new PropertyChangedEventArgs(nameof(IsPaused));

        internal static readonly PropertyChangedEventArgs Key = new PropertyChangedEventArgs(nameof(Key));

        internal static readonly PropertyChangedEventArgs Mode = new PropertyChangedEventArgs(nameof(Mode));

        internal static readonly PropertyChangedEventArgs Name = new PropertyChangedEventArgs(nameof(Name));

        internal static readonly PropertyChangedEventArgs Net = new PropertyChangedEventArgs(nameof(Net));

        internal static readonly PropertyChangedEventArgs NetStatus = new PropertyChangedEventArgs(nameof(NetStatus));

        internal static readonly PropertyChangedEventArgs NetStatusString = new PropertyChangedEventArgs(nameof(NetStatusString));

        internal static readonly PropertyChangedEventArgs Packets = new PropertyChangedEventArgs(nameof(Packets));

        internal static readonly PropertyChangedEventArgs Peers = new PropertyChangedEventArgs(nameof(Peers));

        internal static readonly PropertyChangedEventArgs Port = new PropertyChangedEventArgs(nameof(Port));

        internal static readonly PropertyChangedEventArgs PortStatus = new PropertyChangedEventArgs(nameof(PortStatus));

        internal static readonly PropertyChangedEventArgs Proto = new PropertyChangedEventArgs(nameof(Proto));

        internal static readonly PropertyChangedEventArgs Proxy = new PropertyChangedEventArgs(nameof(Proxy));

        internal static readonly PropertyChangedEventArgs Received = new PropertyChangedEventArgs(nameof(Received));

        internal static readonly PropertyChangedEventArgs Security = new PropertyChangedEventArgs(nameof(Security));

        internal static readonly PropertyChangedEventArgs Sent = new PropertyChangedEventArgs(nameof(Sent));

        internal static readonly PropertyChangedEventArgs State = new PropertyChangedEventArgs(nameof(State));

        internal static readonly PropertyChangedEventArgs UptimeString = new PropertyChangedEventArgs(nameof(UptimeString));
    }
}
