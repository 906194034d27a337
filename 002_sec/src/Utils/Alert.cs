/*
 * Shows a modal box titled with the program's name; Notify offers only OK, while Confirm offers
 * Yes and No and returns true for Yes alone.
 */
using System.Windows;

namespace sec
{
	/// <summary>
	/// Message boxes over the main window.
	/// </summary>
	public static class Alert
	{
		public static void Notify(string message, MessageBoxImage image) =>
			MessageBox.Show(message, Properties.Resources.AppTitle, MessageBoxButton.OK, image);

		public static bool Confirm(string message, MessageBoxImage image) =>
			MessageBox.Show(message, Properties.Resources.AppTitle, MessageBoxButton.YesNo, image) == MessageBoxResult.Yes;
	}
}
