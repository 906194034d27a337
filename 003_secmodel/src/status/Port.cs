/*
 * Port status as read by XmlSerializer: State travels as an integer state attribute through
 * XmlState, settings and app are attributes, and name is a child element.
 */
using System.Xml.Serialization;

namespace sec.model.status
{
	[XmlRoot("port")]
	public class Port
	{
		public enum Status : int
		{
			Error = 0,
			Created,
			Open,
			Closed
		}
		[XmlIgnore]
		public Status State { get; set; }
		[XmlAttribute("state")]
		public int XmlState
		{
			get { return (int)State; }
			set { State = (Status)value; }
		}
		[XmlAttribute("settings")]
		public string Settings { get; set; }


		[XmlAttribute("app")]
		public string App { get; set; }

		[XmlElement("name")]
		public string Name { get; set; }
	}



}
