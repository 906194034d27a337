using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using sec.service;

namespace sec
{
	/// <summary>
	/// Opens the main window; started with "startsvc" or "stopsvc" (the elevated restart) it only
	/// starts or stops the service.
	/// </summary>
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			if (e.Args.Contains("startsvc") || e.Args.Contains("stopsvc"))
			{
				if (e.Args.Contains("startsvc"))
					Control.Instance.StartService();
				else
					Control.Instance.StopService();
				Shutdown();
				return;
			}
			MainWindow = new MainWindow();
			MainWindow.Show();
		}

		/// <summary>
		/// Runs this program again with administrator rights and the given argument.
		/// </summary>
		public static void Restart(string arg)
		{
			try
			{
				Process.Start(new ProcessStartInfo(Assembly.GetEntryAssembly().Location, arg) { Verb = "runas", UseShellExecute = true });
			}
			catch (Win32Exception)
			{
				// The user refused the elevation.
			}
		}
	}
}
