/*
 * Tests for the packet layer and serial port model of sec.model. Packets are built by Packet.Make
 * and written by Packet.Write, either to a TextWriter or to a stream. Packet.Extract cuts one
 * packet at a time from a text reader, and Packet.Parse turns it into a (type, operation) pair.
 * The serial tests check that the comma-separated Settings string maps onto the separate port
 * properties, and that the port survives the XML round trip through ToXElement and Xml.ParseAs.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using sec.model;
using Xunit;

namespace sec.Tests
{
	/// <summary>
	/// The packet format and the serial settings string of sec.model.
	/// </summary>
	public class ModelTests
	{
		/// <summary>
		/// Encodes the text as UTF-8 bytes, so Packet.Parse gets a stream rather than a string.
		/// </summary>
		static MemoryStream Stream(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

		[Fact]
		public void PacketWrittenThenExtractedParsesBackToItsOperation()
		{
			var writer = new StringWriter();
			// Both packets go to one writer, so the reader below must return them in order, each
			// Extract call continuing where the previous one stopped.
			Packet.Write(writer, Packet.Make(Xml.OP_ADD, new XElement("connection", new XElement("name", "a")), Xml.ApplyTo("a")), true);
			writer.WriteLine();
			Packet.Write(writer, Packet.Make(Xml.OP_DELETE), true);
			writer.WriteLine();

			var reader = new StringReader(writer.ToString());
			// The first packet gives back its type, its applyto attribute and the nested
			// connection element.
			var (type, op) = Packet.Parse(Packet.Extract(reader));
			Assert.Equal("ADD", type);
			Assert.Equal("a", (string)op.Attribute("applyto"));
			Assert.Equal("a", Xml.GetName(op.Element("connection")));
			Assert.Equal("DELETE", Packet.Parse(Packet.Extract(reader)).Item1);
			// Once both packets are consumed, the end of the input gives null rather than an empty
			// packet.
			Assert.Null(Packet.Extract(reader));
		}

		[Fact]
		public void PacketWrittenToAStreamHasNoDeclaration()
		{
			var stream = new MemoryStream();
			Packet.Write(stream, Packet.Make(Xml.OP_GET_LIST));
			// The expected text has the version attribute and no XML declaration; TrimStart drops
			// a byte-order mark if the writer put one in front.
			Assert.Equal("<proto version=\"6.0\"><operation type=\"GETLIST\" /></proto>", Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));
		}

		[Fact]
		public void ParseRefusesOtherVersionsAndRootsAndToleratesAMissingOperation()
		{
			// Parse returns the default tuple (null, null) for a wrong version, a wrong root, or a
			// proto element with no operation, and it throws in none of these cases.
			Assert.Equal(default, Packet.Parse(Stream("<proto version=\"5.0\"><operation type=\"LIST\"/></proto>")));
			Assert.Equal(default, Packet.Parse(Stream("<other version=\"6.0\"><operation type=\"LIST\"/></other>")));
			Assert.Equal(default, Packet.Parse(Stream("<proto version=\"6.0\"/>")));
		}

		[Fact]
		public void ExtractDropsATruncatedPacket()
		{
			// An unclosed packet at the end of input yields null rather than a partial element,
			// and so does empty input.
			Assert.Null(Packet.Extract(new StringReader("<proto version=\"6.0\">\n<operation type=\"LIST\">")));
			Assert.Null(Packet.Extract(new StringReader("")));
		}

		[Fact]
		public void SerialSettingsStringReadsAndWritesEveryPart()
		{
			// The parts are read in order: baud rate, parity letter, data bits, stop bits and flow
			// letter. Here E is Even, 1.5 is OneAndHalf and X is XonXoff.
			var port = new SerialPort { Settings = "19200,E,7,1.5,X" };
			Assert.Equal((19200, Parity.Even, 7, Stopbits.OneAndHalf, FlowControl.XonXoff),
				(port.Baudrate, port.Parity, port.Databits, port.Stopbits, port.FlowControl));
			Assert.Equal("19200,E,7,1.5,X", port.Settings);

			// In the second string N is None, 2 is Two and P is Hardware, and writing Settings
			// back gives the same text.
			port.Settings = "9600,N,8,2,P";
			Assert.Equal("9600,N,8,2,P", port.Settings);
			Assert.Equal((Parity.None, Stopbits.Two, FlowControl.Hardware), (port.Parity, port.Stopbits, port.FlowControl));
		}

		[Fact]
		public void SerialPortSerializesItsSettingsAndBuffer()
		{
			// Only ComPort, IsVirtual and Buffer are set, so the settings element shows the
			// defaults 9600,N,8,1 with no flow part. The buffer size is written as a max
			// attribute.
			var xml = new SerialPort { ComPort = "COM4", IsVirtual = true, Buffer = 512 }.ToXElement();
			Assert.Equal("port", xml.Name);
			Assert.Equal("Virtual", (string)xml.Element("type"));
			Assert.Equal("9600,N,8,1", (string)xml.Element("settings"));
			Assert.Equal("512", (string)xml.Element("buffer").Attribute("max"));
			Assert.DoesNotContain(xml.Attributes(), a => a.IsNamespaceDeclaration);

			var back = Xml.ParseAs<SerialPort>(xml);
			// Buffer reads back as the unsigned value 512.
			Assert.Equal(("COM4", true, 512u), (back.ComPort, back.IsVirtual, back.Buffer));
		}
	}
}
