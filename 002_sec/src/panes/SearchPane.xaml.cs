/*
 * Code-behind of the search pane; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace sec.panes
{
	public partial class SearchPane : UserControl
	{
		public SearchPane()
		{
			InitializeComponent();
		}
	}
}
