/*
 * Runs the startup license check. It reads the activator's status, shows the matching wizard or
 * alert over the parent window, and loops while the user's answer may have changed that status.
 * Subclasses supply the activator, the wizard window factory and the URL openers. The loop ends
 * only through a return. Each case that continues first calls UpdateStatus or ActivateOnline
 * before the status is read again.
 */
using System;
using System.Threading;
using System.Windows;
using sec.Activator;

namespace sec.Utils
{
	// Encapsulates activation logic.
	public abstract class LicenseUpdater: IUrlOpener
	{
		private readonly object parentWindow;

		public abstract global::sec.Utils.Activator Activator { get; }
		protected abstract IWizardWindow CreateWizardWindow(WizardModel model);
		public abstract void OpenPurchaseUrl ();
		public abstract void OpenChangeHidUrl ();

		public LicenseUpdater (object parentWindow)
		{
			this.parentWindow = parentWindow;
		}

		public void UpdateLicense ()
		{
			void ShowRegisterWindow () => ShowWizard(new WizardModel.Register());

			// Example: the demo wizard ends on Register after a successful activation, so this
			// flag is set and the loop continues. On the next pass the status is APE_OK with no
			// demo key and DaysLimit > 0, so the trial question is skipped and the method returns.
			bool askedTrialQuestion = false;
			while (true) {
				WizardModel wizardResult = null;
				string status = Activator.LicenseStatus;

				// An expired demo key is treated as DEMO_IS_OVER whatever status is reported,
				// except while the activator is still starting, so the starting wait below still
				// runs.
				if (Activator.IsDemoKey && Activator.IsExpired &&
					status != global::sec.Utils.Activator.APE_STARTING)
					status = global::sec.Utils.Activator.APE_DEMO_IS_OVER;

				switch (status) {
				case global::sec.Utils.Activator.APE_OK:
				case global::sec.Utils.Activator.APE_ALREADY:
					if (Activator.IsDemoKey) {
						wizardResult = ShowWizard(new WizardModel.Message.Demo());
						Activator.UpdateStatus();
						// A null result from the wizard ends the check.
						if (wizardResult == null)
							return;
						// The wizard returns whichever model was current when it closed. Ending on
						// a message page closes the application's main window, while ending on
						// Register or Offline loops to recheck the status.
						if (wizardResult is WizardModel.Message) {
							Application.Current.MainWindow.Close();
							return;
						}
						askedTrialQuestion = true;
						continue;
					}
					else if (Activator.DaysLimit > 0 && !askedTrialQuestion) {
						var trialResult = ShowWizard(new WizardModel.Message.Trial());
						return;
					}
					return;

				case global::sec.Utils.Activator.APE_DEMO_IS_OVER:
					wizardResult = ShowWizard(new WizardModel.Message.TrialExpired());
					Activator.UpdateStatus();
					// The status is refreshed first. The app closes only if the key is still
					// expired and the wizard ended on a message page. A still-expired key with a
					// Register or Offline result loops again, and anything else returns.
					if (Activator.IsExpired && wizardResult != null) {
						if (wizardResult is WizardModel.Message) {
							Application.Current.MainWindow.Close();
							return;
						}
						continue;
					}
					return;

				case global::sec.Utils.Activator.APE_TIME_BACKWARD:
					var answer = new AlertWindow {
						FirstLine = Properties.Resources.IDSA_time_backward,
						SecondLine = Properties.Resources.IDSA_trial_blocked,
						OkButtonText = Properties.Resources.IDSA_btn_activate,
						CancelButtonText = Properties.Resources.IDSA_btn_ordernow
					}.Run(parentWindow);
					// Ok reactivates with the demo key and rechecks; Cancel opens the purchase
					// page and ends the check.
					if (answer) {
						Activator.ActivateOnline(global::sec.Utils.Activator.AKEY_demo);
						continue;
					}
					OpenPurchaseUrl();
					return;

				case global::sec.Utils.Activator.APE_BAD_LOCALTIME:
					if (new AlertWindow {
						FirstLine = Properties.Resources.IDSA_badlocaltime,
						SecondLine = Properties.Resources.IDSA_setdatetime,
						OkButtonText = Properties.Resources.IDSA_btn_tryagain
					}.Run(parentWindow)) {
						Activator.ActivateOnline(global::sec.Utils.Activator.AKEY_reactivate);
						continue;
					}
					return;

				case global::sec.Utils.Activator.APE_KEY_BANNED:
					if (new AlertWindow {
						FirstLine = Properties.Resources.IDSA_error_key_banned,
						SecondLine = Properties.Resources.IDSA_support_email,
						OkButtonText = Properties.Resources.IDSA_btn_activate,
						CancelButtonText = Properties.Resources.IDSA_btn_ordernow
					}.Run(parentWindow)) {
						// Registration runs in its own wizard, and the check ends without
						// rechecking the status.
						ShowRegisterWindow();
					} else {
						OpenPurchaseUrl();
					}
					return;

				case global::sec.Utils.Activator.APE_MAX_HIDS:
					answer = new AlertWindow {
						Title = Properties.Resources.IDSA_title_cant_reactivate_anymore,
						FirstLine = Properties.Resources.IDSA_max_hids,
						SecondLine = Properties.Resources.IDSA_msg_maxhids_update.Replace(
							"{update_info_button}", Properties.Resources.IDSA_btn_upd_info),
						OkButtonText = Properties.Resources.IDSA_btn_activate,
						CancelButtonText = Properties.Resources.IDSA_btn_upd_info
					}.Run(parentWindow);
					if (answer) {
						ShowRegisterWindow();
					} else {
						OpenChangeHidUrl();
					}
					return;

				case global::sec.Utils.Activator.APE_WRONG_HID:
					answer = new AlertWindow {
						Title = Properties.Resources.IDSA_title_reactivation_required,
						FirstLine = Properties.Resources.IDSA_wrong_hid,
						SecondLine = Properties.Resources.IDSA_failed_reactivate,
						OkButtonText = Properties.Resources.IDSA_btn_tryagain,
						CancelButtonText = Properties.Resources.IDSA_btn_upd_info,
					}.Run(parentWindow);
					if (answer) {
						Activator.ActivateOnline(global::sec.Utils.Activator.AKEY_reactivate);
						continue;
					} else {
						OpenChangeHidUrl();
					}
					return;

				case global::sec.Utils.Activator.APE_STARTING:
					// Polls every 500 ms until the status leaves APE_STARTING.
					Thread.Sleep(500);
					Activator.UpdateStatus();
					continue;

				default:
					if (new AlertWindow {
						Title = Properties.Resources.IDSA_title_other_error,
						FirstLine =	Properties.Resources.IDSA_need_activate,
						SecondLine = Properties.Resources.IDSA_error_details.Replace("{error}", status),
						OkButtonText = Properties.Resources.IDSA_btn_tryagain,
						CancelButtonText = Properties.Resources.IDSA_btn_ordernow,
					}.Run(parentWindow)) {
						ShowRegisterWindow();
					} else {
						OpenPurchaseUrl();
					}
					return;
				}
			}
		}

		/// <summary>
		/// Each call builds a fresh window from the subclass factory and shows it modally over
		/// parentWindow.
		/// </summary>
		private WizardModel ShowWizard(WizardModel model) =>
			CreateWizardWindow(model).ShowWizard(parentWindow);
	}
}
