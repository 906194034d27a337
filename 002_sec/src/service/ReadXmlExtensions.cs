/*
 * Fills model objects from the service's XML replies. ReadStatusXml updates a Connection from one
 * status element: paused flag, port status, byte counters, a peer list merged by PeerKey with an
 * uptime text, and a network status that is either parsed or, in client mode, derived from
 * connected peers. The private helpers accept missing elements by returning false, doing nothing
 * or giving defaults, so absent parts of a reply leave earlier values in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using sec.model;

namespace sec.service
{
    public static partial class ReadXmlExtensions
    {
        private static T ParseAs<T>(this XElement xml) => Xml.ParseAs<T>(xml);

        /// <summary>
        /// A null element gives default and false; otherwise the element text is compared with cvt
        /// applied to each candidate that EnumFactory.TryConstruct offers.
        /// </summary>
        private static bool TryParseEnum<E>(this XElement xml, Func<string, string> cvt, out E result)
            where E : struct, Enum
        {
            if (xml == null) { result = default(E); return false; }
            string text = xml.Value;
            return EnumFactory.TryConstruct<E>(p => cvt(p) == text, out result);
        }

        /// <summary>
        /// Parse exceptions are swallowed, so a malformed optional element leaves the caller's
        /// existing value untouched.
        /// </summary>
        private static bool TryParseAs<T>(this XElement xml, out T result)
        {
            if (xml != null)
            {
                try
                {
                    result = Xml.ParseAs<T>(xml);
                    return true;
                }
                catch (Exception) { }
            }
            result = default(T);
            return false;
        }

        private static void Do(this XElement xml, Action<XElement> action)
        {
            if (xml != null)
            {
                action(xml);
            }
        }

        /// <summary>
        /// True only when the enable attribute reads as 1; a missing element or attribute gives
        /// false.
        /// </summary>
        private static bool AsBool(this XElement xml)
            => ((int?)xml?.Attribute("enable")) == 1;

        /// <summary>
        /// Each mode 1 to 4 sets one field from param; other modes are ignored, a missing param
        /// gives null, and a later element with the same mode overwrites an earlier one.
        /// </summary>
        private static PacketsDetection ReadPackets(IEnumerable<XElement> elements)
        {
            var packets = new PacketsDetection();
            foreach (var send_mode in elements)
            {
                XAttribute param = send_mode.Attribute("param");
                var mode = (int)send_mode.Attribute("mode");
                switch (mode)
                {
                    case 1:
                        packets.PauseMs = (uint?)param;
                        break;

                    case 2:
                        packets.WaitMs = (uint?)param;
                        break;

                    case 3:
                        packets.Size = (uint?)param;
                        break;

                    case 4:
                        packets.Char = (byte?)(int?)param;
                        break;
                }
            }
            return packets;
        }

        /// <summary>
        /// A fixed culture gives a fixed day-before-month order when parsing peer times, whatever
        /// the machine's locale.
        /// </summary>
        private static System.Globalization.CultureInfo en_GB = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
        public static void ReadStatusXml(this Connection @this, XElement status)
        {
            // Only the exact string "1" means paused.
            @this.IsPaused = (string)status.Attribute("stopped") == "1";

            if (TryParseAs<sec.model.status.Port>(status.Element("port"), out sec.model.status.Port state_port))
            {
                @this.PortStatus = state_port;
            }
            status.Element("stat").Do(x =>
            {
                @this.BytesReceived = (long?)x.Attribute("recv") ?? 0;
                @this.BytesSent = (long?)x.Attribute("sent") ?? 0;
            });

            @this.Peers.MergeXml(p => p.Key, status.Elements("remotehost"), PeerKey, (p, x) =>
            {
                var state = x.ParseAs<Peer.PeerState>();
                // Uptime shows "-" for a paused connection, or in client mode for a peer whose
                // State is not 1.
                if (@this.IsPaused || @this.Mode == Mode.Client && state.State != 1)
                {
                    state.Time = "-";
                }
                else
                {
                    // If the time cannot be parsed, the peer's Created time is used; elapsed time
                    // is formatted as, for example, 1 day 2 h 3 min 4 s giving "1d 02:03:04".
                    if (!DateTime.TryParse(state.Time, en_GB, System.Globalization.DateTimeStyles.None, out var epoch))
                    {
                        epoch = p.Created;
                    }
                    state.Time = DateTime.Now.Subtract(epoch).ToString(@"%d\d\ hh\:mm\:ss");
                }
                p.State = state;

                // The key is assigned only once, for a newly created peer.
                if (p.Key == null)
                    p.Key = PeerKey(x);
            });

            // A parsed serverstate wins; without one, only client mode derives a status.
            if (TryParseAs<sec.model.status.Network>(status.Element("serverstate"), out sec.model.status.Network net_state))
            {
                @this.NetStatus = net_state;
            }
            else if (@this.Mode == Mode.Client)
            {
                // For example two connected peers give Connected with Connections 2, and none
                // gives Listen with 0.
                int connections = @this.Peers.Count(p => p.IsConnected);
                @this.NetStatus = new sec.model.status.Network
                {
                    Connections = connections,
                    State = connections > 0 ? sec.model.status.Network.Status.Connected : sec.model.status.Network.Status.Listen,
                };
            }
        }

        /// <summary>
        /// The dcd attribute fills CD.
        /// </summary>
        private static SignalLines ReadLines(this XElement xml) => new SignalLines
        {
            DTR = (int)xml.Attribute("dtr"),
            RTS = (int)xml.Attribute("rts"),
            CD = (int)xml.Attribute("dcd"),
        };

        /// <summary>
        /// Uses the id attribute when present, otherwise host and port joined with nothing between
        /// them, e.g. host "srv" and port 4000 give "srv4000".
        /// </summary>
        internal static string PeerKey(XElement h)
        {
            string id = (string)h.Attribute("id");
            if (id != null) { return id; }
            Peer.PeerState state = h.ParseAs<Peer.PeerState>();
            return String.Format("{0}{1}", state.Host, state.Port);
        }
    }
}
