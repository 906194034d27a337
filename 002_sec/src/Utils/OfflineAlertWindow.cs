using sec.Activator;

namespace sec.Utils
{
	public class OfflineAlertWindow
	{
		public const int R_LATER = 0;
		public const int R_TRY_AGAIN = 1;
		public const int R_MANUAL = 2;

		/// <summary>
		/// Always returns 3, which is none of the R_ values above.
		/// </summary>
		public int Run(object parent) => 3;
	}
}
