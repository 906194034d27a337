using System.Windows;
using System.Windows.Controls;

namespace sec.controls
{
    /// <summary>
    /// Interaction logic for PortList.xaml
    /// </summary>
    public partial class PortList : TreeView
    {
        public PortList()
        {
            InitializeComponent();
        }

        private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            // Only react to the Selected event raised by the TreeViewItem
            // whose IsSelected property was modified.  Ignore all ancestors
            // who are merely reporting that a descendant's Selected fired.
            if (!(sender is TreeViewItem Item)) return;

            // Scrolls the newly selected entry into view, so keyboard or code selection never
            // leaves it off screen.
            Item.BringIntoView();

            // Marking the event handled stops it bubbling to parent items, so only the selected
            // item scrolls into view.
            e.Handled = true;
        }
    }
}
