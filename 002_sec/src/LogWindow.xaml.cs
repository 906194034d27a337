using System.Collections.Specialized;
using System.Windows;
using sec.vm;

namespace sec
{
	public partial class LogWindow : Window
	{
		public LogWindow()
		{
			InitializeComponent();
			DataContextChanged += (s, e) => ((LogVM)DataContext).Log.CollectionChanged += ScrollToEnd;
		}

		/// <summary>
		/// Keeps the newest line in view while AutoScroll is on.
		/// </summary>
		private void ScrollToEnd(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (((LogVM)DataContext).AutoScroll && Lines.Items.Count > 0)
				Lines.ScrollIntoView(Lines.Items[Lines.Items.Count - 1]);
		}
	}
}
