using sec.model;

namespace sec.vm
{
	public static class Mode_GetPrefix
	{
		/// <summary>
		/// The start of a new connection's name, such as "Server_" before "COM3"; made of valid name
		/// characters only.
		/// </summary>
		public static string GetPrefix(Mode mode) => mode + "_";
	}
}
