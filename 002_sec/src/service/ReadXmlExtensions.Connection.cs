/*
 * Fills an existing Connection from one connection element, so the object must already exist and
 * keeps its own values wherever the element says nothing.
 */
using System.Xml.Linq;
using sec.model;

namespace sec.service
{
    public static partial class ReadXmlExtensions
    {
        /// <summary>
        /// Reads a connection element as WriteXmlExtensions.WriteXml writes it. Elements that are
        /// missing or unreadable leave the matching values as they were; a missing proxy clears it.
        /// </summary>
        public static void ReadXml(this Connection @this, XElement xml)
        {
            // Only the value 1 counts as paused, so a missing attribute un-pauses the connection.
            @this.IsPaused = (string)xml.Attribute("stopped") == "1";
            @this.Name = Xml.GetName(xml);
            if (xml.Element(Xml.T_TYPE).TryParseEnum(n => n.ToUpper(), out Mode mode))
                @this.Mode = mode;

            xml.Element(Xml.T_PORT).Do(x =>
            {
                if (x.TryParseAs(out SerialPort port))
                    @this.Port = port;
                // Packets are replaced whenever a port element exists, even when the port itself
                // fails to parse; the sendmode elements under it supply them.
                @this.Packets = ReadPackets(x.Elements("sendmode"));
            });
            if (xml.Element("protocol").TryParseAs(out Proto proto))
                @this.Proto = proto;
            if (xml.Element("network").TryParseAs(out Net net))
                @this.Net = net;
            @this.Proxy = xml.Element("proxy").TryParseAs(out Proxy proxy) ? proxy : null;

            // Security is built afresh, so every field is taken from this element; the password
            // attribute is stored as read, without decoding.
            xml.Element("security").Do(x => @this.Security = new Security
            {
                UseEncryption = x.Element("crypt").AsBool(),
                PasswordProtected = x.Element("auth").AsBool(),
                Password = (string)x.Element("auth")?.Attribute("pwd"),
            });
            xml.Element("ctrlsconn").Do(x => @this.ConnectedLines = x.ReadLines());
            xml.Element("ctrldisconn").Do(x => @this.DisconnectedLines = x.ReadLines());
        }
    }
}
