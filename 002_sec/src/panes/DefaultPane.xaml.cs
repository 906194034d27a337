namespace sec.panes
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Static initial/default pane/page for when no Active Port, Client, or Server is selected/open.
    /// </summary>
    public partial class DefaultPane : UserControl
    {
        /// <summary>
        /// Returns an instance of this Default page / pane.
        /// </summary>
        public DefaultPane()
        {
            InitializeComponent();
        }

        /// Handle a click from the "manual" link
        private void ReadMore_Click(object sender, RoutedEventArgs e)
        {
            // Opens the target held in Url.MANUAL through Url.Open; the page itself holds no link
            // text.
            Url.Open(Url.MANUAL);
        }

        /// Handle a click from the "release notes" link
        private void Changelog_Click(object sender, RoutedEventArgs e)
        {
            // Same path as the manual link, using Url.CHANGELOG instead.
            Url.Open(Url.CHANGELOG);
        }

        /// <summary>
        /// Empty handlers keep the XAML event wiring valid; clicking these buttons does nothing
        /// here.
        /// </summary>
        private void NewClientButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void NewServerButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
