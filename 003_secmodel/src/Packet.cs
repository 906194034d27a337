/*
 * Frames and builds the protocol's XML packets: Extract cuts one packet from line-based text,
 * Parse checks the proto envelope and returns the operation type and element, Make builds an
 * envelope that Parse accepts, and Write emits a packet without an XML declaration.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.IO;

using operation_t = System.ValueTuple<string, System.Xml.Linq.XElement>;

namespace sec.model
{
	public static class Packet
	{
		public static MemoryStream Extract(TextReader reader)
		{
			var buffer = new MemoryStream();
			// leaveOpen is true, so disposing the writer leaves the buffer open for the caller to
			// read.
			using (var writer = new StreamWriter(buffer, Encoding.Default, 1, true))
			{
				string line = "";
				while( ! line.EndsWith("</proto>"))
				{
					line = reader.ReadLine();
					// Input that ends before the closing proto line yields null, and the partial
					// packet is dropped.
					if (line == null) return null;
					writer.WriteLine(line);
				}
				writer.Flush();
			}
			buffer.Seek(0, SeekOrigin.Begin);
			return buffer;
		}
		public static operation_t Parse(Stream source)
		{
			var doc = XDocument.Load(source);

			var proto = doc.Root;
			// A wrong root or version gives a default tuple, so both the type and the element are
			// null.
			if (proto.Name != "proto")
				return default;

			if ((string)proto.Attribute("version") != "6.0")
				return default;

			var op = proto.Element("operation");

			return ((string)op?.Attribute("type"), op);
		}

		public static void Write(Stream stream, XElement packet)
		{
			using var writer = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = true});

			new XDocument(packet).WriteTo(writer);
			writer.Flush();
		}
		public static void Write(TextWriter stream, XElement packet, bool indent = false)
		{
			using var writer = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = indent });

			new XDocument(packet).WriteTo(writer);
			writer.Flush();
		}

		public static XElement Make(string op, XElement body = null, params XAttribute[] attrs)
		{
			var root = new XElement("operation", new XAttribute("type", op), attrs);
			if(body != null) root.Add(body);
			return new XElement("proto",
				new XAttribute("version", "6.0"),
				root);
		}


	}
}
