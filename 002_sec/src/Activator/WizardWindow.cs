/*
 * Hosts a WizardModel as a modal WPF dialog and binds to it. The model supplies titles, button
 * labels, the link and which tab shows, and button clicks go back to the model with this window
 * passed as IWizardWindow. A model can replace itself through SetModel, which rebinds the view.
 * Whichever model is current when ShowDialog returns is what ShowWizard hands back.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using sec.Utils;

namespace sec.Activator
{
	public partial class WizardWindow: IWizardWindow
	{
		private WizardModel model;
		private WizardModel.Message messageModel;
		private readonly global::sec.Utils.Activator activator;

		public WizardWindow(WizardModel model)
		{
			this.model = model;
			// Each window gets its own activator instance, which models reach through
			// IWizardWindow.Activator.
			activator = new service.Activator();
			InitializeComponent();
			// Bindings read the computed properties below from the window itself, so they all
			// follow whichever model is current.
			DataContext = this;
		}

		WizardModel IWizardWindow.ShowWizard(object parent) =>
			ShowWizard((Window)parent);

		WizardModel.Message IWizardWindow.MessageModel => messageModel;

		public WizardModel ShowWizard(Window mainWindow)
		{
			// The owner is shown and activated before ShowDialog so the modal wizard has a visible
			// parent; a null owner is allowed.
			mainWindow?.Show();
			mainWindow?.Activate();
			Owner = mainWindow;
			ShowDialog();
			return model;
		}

		global::sec.Utils.Activator IWizardWindow.Activator => activator;
		string IWizardWindow.RegCode => RegCode.Text;

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			// Opens the current model's link target; pages that return no link do nothing.
			var uri = model.GetLink(this)?.uri;
			if (uri != null)
				Url.Open(uri);
		}

		public string TitleText => model.GetTitle(this);
		public string SubTitleText => model.GetSubTitle(this);
		public string DefaultButton => model.DefaultButton;
		public string RightButton => model.SecondButton;
		public string ThirdButton => model.ThirdButton;
		/// <summary>
		/// The third button appears only for models that give it a label, which in the models shown
		/// is only Trial.
		/// </summary>
		public bool HasThirdButton => model.ThirdButton != null;
		public bool ShowMessageTab => model is WizardModel.Message;
		public bool ShowRegisterTab => model is WizardModel.Register;
		public bool ShowOfflineTab => model is WizardModel.Offline;
		public string LinkPrefix => model.GetLink(this)?.prefix;
		public string LinkTitle => model.GetLink(this)?.title;
		public Visibility LinkVisibility =>
			model.GetLink(this) == null ? Visibility.Collapsed : Visibility.Visible;

		private void DefaultButton_Click(object sender, RoutedEventArgs e) =>
			model.OnDefaultButtonClick(this);

		private void RightButton_Click(object sender, RoutedEventArgs e) =>
			model.OnSecondButtonClick(this);

		private void ThirdButton_Click(object sender, RoutedEventArgs e) =>
			model.OnThirdButtonClick(this);

		void IUrlOpener.OpenPurchaseUrl() =>
			Url.Open(Url.PURCHASE);

		void IUrlOpener.OpenChangeHidUrl() =>
			Url.Open(Url.CHANGE_HID);

		void IWizardWindow.Hide() => Hide();

		void IWizardWindow.SetModel(WizardModel model)
		{
			// Remembers the outgoing message page, so that Register's Cancel can switch back to it
			// instead of hiding the window.
			if (this.model is WizardModel.Message m)
				messageModel = m;

			this.model = model;
			// Setting DataContext to null first makes every binding re-read the computed
			// properties, which raise no change notifications of their own.
			DataContext = null;
			DataContext = this;
		}

		/// <summary>
		/// Used by hyperlinks that carry their own NavigateUri rather than the model's link.
		/// </summary>
		private void Hyperlink_Click_1(object sender, RoutedEventArgs e) =>
			Url.Open(((Hyperlink)sender).NavigateUri);
	}
}
