/*
 * Holds the protocol's operation, attribute and element names and converts between model objects
 * and XElement through XmlSerializer: ParseAs reads an element back into a type, and ToXElement
 * serializes an object into a standalone element.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace sec.model
{
	public static class Xml
	{
		public const string OP_ADD = "ADD";
		public const string OP_UPDATE = "UPDATE";
		public const string OP_GET_LIST = "GETLIST";
		public const string OP_GET_STATUS = "GETSTAT";
		public const string OP_START = "START";
		public const string OP_STOP = "STOP";
		public const string OP_DELETE = "DELETE";
		public const string OP_LIST = "LIST";
		public const string OP_STATUS = "STAT";
		public const string OP_SUCCESS = "SUCCESS";
		public const string OP_ERROR = "ERROR";

		public const string A_APPLYTO = "applyto";
		public const string A_ENABLE = "enable";
		public const string A_MAX = "max";

		public const string T_NAME = "name";
		public const string T_TYPE = "type";
		public const string T_PORT = "port";
		public const string T_CONNECTION = "connection";

		public static XAttribute ApplyTo(string name)
		{
			return new XAttribute(A_APPLYTO, name);
		}

		/// <summary>
		/// Returns null when the parent has no name child.
		/// </summary>
		public static string GetName(XElement parent)
		{
			return parent.Element(T_NAME)?.Value;
		}

		public static T ParseAs<T>(XElement xml)
		{
			var ser = new XmlSerializer(typeof(T));
			using var r = xml.CreateReader();
			return (T)ser.Deserialize(r);
		}

		public static XElement ToXElement<T>(this T t)
		{
			var ser = new XmlSerializer(typeof(T));
			var doc = new XDocument();
			using (var writer = doc.CreateWriter())
			{
				ser.Serialize(writer, t);
			}
			// Strips the namespace declarations that XmlSerializer adds to the root, so the
			// element can be embedded in a packet without them.
			doc.Root.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
			return doc.Root;
		}

	}
}
