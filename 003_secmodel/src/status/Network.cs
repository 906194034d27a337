/*
 * Reads and writes a serverstate XML element as a nullable status and an active-connection count,
 * with the status stored as its integer.
 */
namespace sec.model.status{
	using System.Xml.Serialization;
	
	[XmlRoot("serverstate")]
	public class Network
	{
		public enum Status
		{
			Disconnected,
			Connected,
			Listen,
			Full,
			Error
		}
		
		[XmlIgnore]
		public Status? State { get; set; }
		
		[XmlAttribute("state")]
		public int XmlState {
			// Throws InvalidOperationException if State is null, such as when nothing has been set
			// yet.
			get => (int)State.Value;
			set => State = (Status)value;
		}
		
		[XmlAttribute("activeconns")]
		public int Connections { get; set; }
	}
}
