/*
 * Holds an alert's text and button labels, then hands itself to the WPF AlertWindow in
 * sec.Activator and returns its boolean answer.
 */
using System;
using System.Windows;
using sec.Activator;
using sec.Properties;

namespace sec.Utils
{
	public class AlertWindow
	{
		public string Title { get; set; }
		public string FirstLine { get; set; }
		public string SecondLine { get; set; }
		public string OkButtonText { get; set; } = Resources.IDSA_btn_ok;
		public string CancelButtonText { get; set; }
		public string ThirdButtonText { get; set; }
		public bool ThirdButtonClicked { get; set; }

		public bool Run(object parent) => global::sec.Activator.AlertWindow.Run(this, parent);
	}
}
