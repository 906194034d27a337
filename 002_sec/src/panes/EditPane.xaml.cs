/*
 * Code-behind of the edit pane; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace sec.panes
{
	public partial class EditPane : UserControl
	{
		public EditPane()
		{
			InitializeComponent();
		}
	}
}
