/*
 * Serializes a Connection into a "connection" XElement built from its mode, its serial port with
 * packet detection, protocol, network, optional proxy, security and signal lines. The public
 * method hands each part to a private WriteXml overload, and most of these wrap a ToXElement call,
 * renaming or extending its result. In Modbus slave mode the security block and the disconnected
 * lines are left out.
 */
using System;
using System.Xml.Linq;
using sec.model;

namespace sec.service
{
  public static class WriteXmlExtensions
  {
    public static XElement WriteXml(this Connection conn)
    {
      var modeTag = conn.Mode.WriteXml();
      var portTag = conn.Port.WriteXml(conn.Packets);
      var proto = conn.Proto.WriteXml();
      var net = conn.Net.WriteXml();
      // Built up front but only added inside the security element below; a null password is
      // written as an empty pwd attribute.
      var pwd = conn.Security.PasswordProtected.WriteXml("auth", new XAttribute("pwd", conn.Security.Password ?? ""));
      var xml = new XElement("connection",
        new XAttribute("stopped", Convert.ToInt32(conn.IsPaused)),
        new XElement("name", conn.Name),
        modeTag, portTag, proto, net);
      var proxy = conn.Proxy?.WriteXml();
      if (proxy != null)
        xml.Add(proxy);
      if (conn.Mode != Mode.ModbusSlave)
        xml.Add(new XElement("security",
          conn.Security.UseEncryption.WriteXml("crypt"),
          pwd));
      xml.Add(conn.ConnectedLines.WriteXml("ctrlsconn"));
      if (conn.Mode != Mode.ModbusSlave)
        xml.Add(conn.DisconnectedLines.WriteXml("ctrldisconn"));
      return xml;
    }

    private static XElement WriteXml(this Mode mode)
    {
      // Looks the name up by the enum's numeric value, so value 2 yields the third declared name
      // in upper case.
      return new XElement("type", Enum.GetNames(typeof(Mode))[(int) mode].ToUpper());
    }

    private static XElement WriteXml(this SerialPort port, PacketsDetection packets)
    {
      var xml = port.ToXElement();
      // Only options that are set become sendmode children, numbered 1 to 4; with just WaitMs set,
      // a single child with mode 2 is written.
      addSendMode(packets.PauseMs, 1);
      addSendMode(packets.WaitMs, 2);
      addSendMode(packets.Size, 3);
      addSendMode(packets.Char, 4);
      return xml;

      void addSendMode<T>(T? val, int mode)
        where T: struct
      {
        if (val != null)
          xml.Add(new XElement("sendmode",
            new XAttribute("mode", mode),
            new XAttribute("param", val.Value)));
      }
    }

    private static XElement WriteXml(this bool cond, string tag, params object[] content)
    {
      return new XElement(tag, new XAttribute("enable", cond ? 1 : 0), content);
    }

    private static XElement WriteXml(this Proto proto)
    {
      return proto.ToXElement();
    }

    private static XElement WriteXml(this Net net)
    {
      return net.ToXElement();
    }

    private static XElement WriteXml(this SignalLines lines, string tag)
    {
      var xml = lines.ToXElement();
      xml.Name = tag;
      return xml;
    }

    private static XElement WriteXml(this Proxy proxy)
    {
      return proxy.ToXElement();
    }
  }
}
