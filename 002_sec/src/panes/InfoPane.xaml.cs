/*
 * Code-behind of the info pane; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace sec.panes
{
	public partial class InfoPane : UserControl
	{
		public InfoPane()
		{
			InitializeComponent();
		}
	}
}
