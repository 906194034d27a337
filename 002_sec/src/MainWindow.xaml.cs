/*
 * Binds the window to the shared MainWindowVM instance, initializes it once loaded, and forwards
 * the service button, manual link and port tree selection to it; each log click opens a separate
 * owned LogWindow with its own LogVM.
 */
using System.Windows;
using sec.vm;

namespace sec
{
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			DataContext = MainWindowVM.Instance;
			// Deferred to Loaded, so initialization starts after the window is shown rather than
			// in the constructor.
			Loaded += (s, e) => MainWindowVM.Instance.Initialize();
		}

		private void ServiceButton_Click(object sender, RoutedEventArgs e) => MainWindowVM.Instance.ToggleSuspend();

		private void PortList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) =>
			MainWindowVM.Instance.OnSelectionChange(e.NewValue);

		private void Manual_Click(object sender, RoutedEventArgs e) => Url.Open(Url.MANUAL);

		/// <summary>
		/// Opens the log window; its view model stops reading the log when the window closes.
		/// </summary>
		private void Log_Click(object sender, RoutedEventArgs e)
		{
			var log = new LogVM();
			var window = new LogWindow { DataContext = log, Owner = this };
			window.Closed += (s, a) => log.Dispose();
			window.Show();
		}
	}
}
