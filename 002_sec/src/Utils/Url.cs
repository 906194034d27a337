using System;
using System.Diagnostics;

namespace sec
{
	/// <summary>
	/// The web pages the program links to, and opening one in the default browser.
	/// </summary>
	public static class Url
	{
		public static readonly Uri PURCHASE = new Uri("https://sec.example/purchase");
		public static readonly Uri CHANGE_HID = new Uri("https://sec.example/change-hid");
		public static readonly Uri REQUEST_TRIAL = new Uri("https://sec.example/trial");
		public static readonly Uri RECOVER = new Uri("https://sec.example/recover");
		public static readonly Uri MANUAL = new Uri("https://sec.example/manual");
		public static readonly Uri CHANGELOG = new Uri("https://sec.example/changelog");

		public static void Open(Uri uri) => Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
	}
}
