using System;
using System.Windows;
using System.Windows.Controls;

namespace sec.Activator
{
    /// <summary>
    /// Interaction logic for AlertWindow.xaml
    /// </summary>
    public partial class AlertWindow : Window
    {
        private Utils.AlertWindow model;

        /// <summary>
        /// We use DialogResult to return the true/false result of the function that
        /// opens this window, instead of a member variable.
        /// </summary>
        /// <param name="model"></param>
        public AlertWindow(Utils.AlertWindow model)
        {
            this.model = model;
            InitializeComponent();
            // Binding targets this window, not the model, so the computed text and visibility
            // properties below are what XAML sees.
            DataContext = this;

            // Without a title from the model, the title set in XAML is kept.
            if (model.Title != null)
            {
                Title = model.Title;
            }
        }

        public string FirstLine => model.FirstLine;
        public string SecondLine => model.SecondLine;
        public string OkButtonText => model.OkButtonText ?? "";
        public string CancelButtonText => model.CancelButtonText ?? "";
        /// <summary>
        /// A null button text collapses the button, so a null cancel text gives a one-button
        /// dialog.
        /// </summary>
        public Visibility CancelButtonVisibility => model.CancelButtonText == null ? Visibility.Collapsed : Visibility.Visible;
        public string ThirdButtonText => model.ThirdButtonText ?? "";
        public Visibility ThirdButtonVisibility => model.ThirdButtonText == null ? Visibility.Collapsed : Visibility.Visible;

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            EndDialog(true);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            EndDialog(false);
        }

        private void ThirdButton_Click(object sender, RoutedEventArgs e)
        {
            // Recorded on the model because DialogResult can only say true or false; callers read
            // this flag to tell the third button from cancel.
            model.ThirdButtonClicked = true;
            EndDialog(false);
        }

        public void EndDialog(bool result)
        {
            // Setting DialogResult on a window opened with ShowDialog also ends it; Close then
            // covers any other case.
            DialogResult = result;
            Close();
        }

        /// <summary>
        /// Define a delegate, which is basically a callback function to return stuff from the dialog.
        /// </summary>
        public delegate void OnButtonClick();

        /// <summary>
        /// This is basically the static function that opens the dialog window, and captures all values
        /// returned from the window.
        /// </summary>
        /// <param name="alertWindow"></param>
        /// <param name="window"></param>
        /// <returns></returns>
        public static bool Run(Utils.AlertWindow alertWindow, object window)
        {
            // The cast throws if the caller passes anything but a Window.
            Window parentWindow = (Window)window;
            var Dialog = new AlertWindow(alertWindow);
            Dialog.Owner = parentWindow;
            bool? result = Dialog.ShowDialog();
            // Closing without a button leaves the result null, which counts as false here.
            return result == true;
        }
    }
}
