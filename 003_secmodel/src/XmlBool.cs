/*
 * Stores a flag as an enable attribute; any nonzero value reads as true, and true writes 1.
 */
using System.Xml.Serialization;

namespace sec.model
{
	public struct XmlBool
	{
		[XmlAttribute("enable")]
		public int Value { get; set; }

		public static implicit operator bool(XmlBool me) => me.Value != 0;
		public static implicit operator XmlBool(bool me) => new XmlBool { Value = me ? 1 : 0 };
		public override string ToString() => Value.ToString();
	}
}
