namespace sec.model
{
	using System.Xml.Serialization;
	
	/// <summary>
	/// Flow Control
	/// </summary>
	public enum FlowControl
	{
		/// <summary>
		/// The enum values are written as plain ints, so keep the numbers fixed.
		/// </summary>
		None = 0,
		XonXoff = 1,
		Hardware = 2,		
	}
	
	/// <summary>
	/// Parity
	/// </summary>
	public enum Parity
	{
		None = 0,
		Odd = 1,
		Even = 2,
		Mark = 3,
		Space = 4,
	}
	
	/// <summary>
	/// Stop bits
	/// </summary>
	public enum Stopbits
	{
		/// <summary>
		/// One maps to 0 here, so zero means one stop bit, not none.
		/// </summary>
		One = 0,
		OneAndHalf = 1,
		Two = 2
	}
	
	/// <summary>
	/// Mode
	/// </summary>
	public enum Mode
	{
		/// <summary>
		/// A zero or missing value reads as Client.
		/// </summary>
		Client = 0,
		Server = 1,
		Udp = 2,
		ModbusSlave = 3
	}

	/// <summary>
	/// SignalLines
	/// </summary>
	public struct SignalLines
	{
		/// <summary>
		/// DTR
		/// </summary>
		[XmlAttribute("dtr")] public int DTR;
		/// <summary>
		/// RTS
		/// </summary>
		[XmlAttribute("rts")] public int RTS;
		/// <summary>
		/// CD
		/// </summary>
		[XmlAttribute("dcd")] public int CD;
	}
	
	/// <summary>
	/// License
	/// </summary>
	[XmlRoot("operation")]
	public struct License
	{
		public int expired;
		/// <summary>
		/// These fields are XML elements; those with no XmlElement name use the field name as
		/// written.
		/// </summary>
		[XmlElement("canuse")] public int canUse;
		public string key;
		public string username;
		public int days;
		public string type;
		public string errcode;
		[XmlElement("regtype")]  public string regType;
		public int demo;
	}
}
