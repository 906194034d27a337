/*
 * Describes each page of the activation wizard as a model. A page supplies the title, subtitle,
 * button labels and optional link, and acts on clicks through the IWizardWindow it receives.
 * Message pages (demo, trial, expired) offer purchase or a switch to Register; Register sends the
 * typed code online and reports the result in alerts; Offline exchanges activation files. Pages
 * move between each other with window.SetModel. The model current when the window closes goes back
 * to LicenseUpdater, which uses its type to decide whether to close the app or recheck the status.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using sec.Properties;
using sec.service;

namespace sec.Utils
{
	public abstract class WizardModel
	{
		public abstract string DefaultButton { get; }
		public abstract void OnDefaultButtonClick (IWizardWindow window);
		public abstract string SecondButton { get; }
		public abstract void OnSecondButtonClick (IWizardWindow window);

		public virtual string GetTitle (IWizardWindow window) => Resources.Activator_Welcome;
		public virtual string GetSubTitle (IWizardWindow window) => Resources.Activator_AppInfo;
		public virtual string ThirdButton => null;
		public virtual void OnThirdButtonClick (IWizardWindow window) { }
		public virtual Link? GetLink (IWizardWindow window) => null;

		public abstract class Message: WizardModel
		{
			public override string DefaultButton => Resources.IDSA_btn_ordernow;
			public override void OnDefaultButtonClick (IWizardWindow window) => Purchase(window);
			public override string SecondButton => Resources.IDSA_btn_activate;
			public override void OnSecondButtonClick (IWizardWindow window) => EnterCode(window);

			protected void Purchase (IWizardWindow window) =>
				window.OpenPurchaseUrl();

			/// <summary>
			/// Switching to Register makes the window remember this message page, and Register's
			/// Cancel returns to it.
			/// </summary>
			protected void EnterCode (IWizardWindow window) =>
				window.SetModel(new Register());

			public sealed class Demo: Message
			{
				public override Link? GetLink (IWizardWindow window) =>
					new Link {
						prefix = Resources.Activator_TryFreePrefix,
						title = Resources.Activator_TryFreeTitle,
						uri = Url.REQUEST_TRIAL
					};
			}

			public sealed class Trial: Message
			{
				/// <summary>
				/// DaysLimit is the first argument formatted into the resource string.
				/// </summary>
				public override string GetSubTitle (IWizardWindow window) =>
					string.Format(Resources.IDSA_trial_left, window.Activator.DaysLimit);

				public override string ThirdButton => Resources.IDSA_continue_demo;

				/// <summary>
				/// Hiding leaves Trial as the wizard's result; LicenseUpdater returns right after
				/// showing Trial without rechecking.
				/// </summary>
				public override void OnThirdButtonClick (IWizardWindow window) =>
					window.Hide();
			}

			public sealed class TrialExpired: Message
			{
				public override string GetTitle (IWizardWindow window) => Resources.IDSA_expired;
				public override string GetSubTitle (IWizardWindow window) => Resources.Activator_Expired2;
			}
		}

		public sealed class Register: WizardModel
		{
			public override string DefaultButton => Resources.IDSA_btn_activate;
			public override void OnDefaultButtonClick (IWizardWindow window) => Activate(window);
			public override string SecondButton => Resources.Activator_Cancel;

			public override void OnSecondButtonClick (IWizardWindow window)
			{
				// With no remembered message page, as when Register is opened directly from an
				// alert, Cancel hides the window instead.
				if (window.MessageModel != null) {
					window.SetModel(window.MessageModel);
					return;
				}
				window.Hide();
			}

			public override Link? GetLink (IWizardWindow window) =>
				new Link {
					prefix = Resources.Activator_Lost,
					title = Resources.Activator_LostFollow,
					uri = Url.RECOVER
				};

			private void Activate (IWizardWindow window)
			{
				void ShowOkAlert (string firstLine, string secondLine) =>
					new AlertWindow { FirstLine = firstLine, SecondLine = secondLine }.Run(window);

				// Surrounding whitespace is trimmed from the typed code before it is sent.
				string code = window.RegCode.Trim();
				// The loop repeats only when an offline failure is retried. Every other outcome
				// shows at most one alert and then hides the window, except DEMO_IS_OVER and the
				// manual-activation choice, which switch page and keep the window open.
				while (true) {
					string result = window.Activator.ActivateOnline(code);
					// The status is refreshed before the switch so that DaysLimit in the success
					// text reflects the new key.
					window.Activator.UpdateStatus();

					switch (result) {
					case Activator.APE_OK:
					case Activator.APE_ALREADY:
						ShowOkAlert(Resources.IDSA_title_success,
							window.Activator.DaysLimit > 0 ? Resources.Activator_Success14 : Resources.IDSA_message_success);
						break;

					case Activator.APE_BAD_LOCALTIME:
						ShowOkAlert(Resources.IDSA_title_activation, Resources.IDSA_err_badlocaltime);
						break;

					case Activator.APE_DEMO_IS_OVER:
						window.SetModel(new Message.TrialExpired());
						return;

					case Activator.APE_OFFLINE:
						var offlineAlert = new AlertWindow {
							FirstLine = Resources.IDSA_title_failed,
							SecondLine = Resources.IDSA_msg_nolink,
							OkButtonText = Resources.IDSA_btn_tryagain,
							CancelButtonText = Resources.IDSA_btn_activate_later,
							ThirdButtonText = Resources.IDSA_btn_activate_manually
						};
						// Try again repeats the online attempt with the same code; the third
						// button opens the Offline page; Cancel falls through to hide the window.
						if (offlineAlert.Run(window))
							continue;
						if (offlineAlert.ThirdButtonClicked) {
							window.SetModel(new Offline());
							return;
						}
						break;

					case Activator.APE_MAX_HIDS:
						// Here Ok is the update-info button, so only accepting opens the
						// hardware-id change page.
						if (new AlertWindow {
							Title = Resources.IDSA_title_failed,
							FirstLine = Resources.IDSA_msg_maxhids,
							SecondLine = Resources.IDSA_msg_maxhids_update.Replace(
								"{update_info_button}", Resources.IDSA_btn_upd_info),
							CancelButtonText = Resources.IDSA_btn_activate_later,
							OkButtonText = Resources.IDSA_btn_upd_info
						}.Run(window))
							window.OpenChangeHidUrl();
						break;

					case Activator.APE_KEY_BANNED:
						ShowOkAlert(Resources.IDSA_title_error, Resources.IDSA_err_banned);
						break;

					case Activator.APE_BAD_KEY:
						ShowOkAlert(Resources.IDSA_title_error, Resources.IDSA_err_wrong_code);
						break;

					case Activator.APE_UNK_VERSION:
					case Activator.APE_UNK_PRODUCT:
						ShowOkAlert(Resources.IDSA_title_error, Resources.IDSA_err_wrong_version);
						break;

					case Activator.APE_UNK_LICENSE:
					case Activator.APE_BAD_REQ_NOHID:
					case Activator.APE_BAD_REQ_NOKEY:
					case Activator.APE_BAD_REQ_NOPID:
					case Activator.APE_BAD_REQ_NOVER:
					case Activator.APE_SRV_ERR_SAVE:
					case Activator.APE_SRV_ERR_UPD:
						ShowOkAlert(Resources.IDSA_title_error, Resources.IDSA_cant_activate_ask_us);
						break;

					default:
						ShowOkAlert(Resources.IDSA_title_error, Resources.IDSA_generic_cant_activate);
						break;
					}

					// Hiding ends the modal dialog with Register as its model, which
					// LicenseUpdater's demo and expired branches answer by rechecking the status.
					window.Hide();
					return;
				}
			}
		}

		public sealed class Offline: WizardModel
		{
			public override string DefaultButton => Resources.IDSA_btn_save_activate;
			public override string SecondButton => Resources.IDSA_btn_load_act;

			public override void OnDefaultButtonClick (IWizardWindow window)
			{
				// The request file is offered as SEC.activate by default; a cancelled dialog does
				// nothing.
				var dialog = new SaveFileDialog {
					FileName = "SEC",
					AddExtension = true,
					DefaultExt = ".activate",
					Filter = ".activate|*.activate"
				};
				if (dialog.ShowDialog() != true)
					return;

				string code = window.RegCode.Trim();
				// The request is built from the window's trimmed code field; a null or empty
				// result is reported as missing hardware information.
				string request = Control.Instance.GetActivationRequest(code);
				if (string.IsNullOrEmpty(request)) {
					Alert.Notify("Could not retrieve the hardware information", MessageBoxImage.Hand);
					return;
				}

				try {
					File.WriteAllText(dialog.FileName, request);
				} catch {
					Alert.Notify("Cannot save the activation file", MessageBoxImage.Hand);
				}
			}

			public override void OnSecondButtonClick (IWizardWindow window)
			{
				var dialog = new OpenFileDialog {
					FileName = "SEC",
					AddExtension = true,
					DefaultExt = ".bin",
					Filter = "Activation files (.bin)|*.bin"
				};
				if (dialog.ShowDialog() != true)
					return;

				// A null or empty return means success; any other text is shown to the user as the
				// error.
				string error = Control.Instance.ActivateOffline(dialog.FileName);
				if (string.IsNullOrEmpty(error)) {
					new AlertWindow {
						FirstLine = Resources.IDSA_title_success,
						SecondLine = Resources.IDSA_message_success
					}.Run(window);
					window.Hide();
					return;
				}
				Alert.Notify(error, MessageBoxImage.Hand);
			}

			public override Link? GetLink (IWizardWindow window) => null;
		}

		/// <summary>
		/// Optional hyperlink shown under a page: the prefix text, the clickable title and the
		/// target passed to Url.Open.
		/// </summary>
		public struct Link
		{
			public string prefix;
			public string title;
			public Uri uri;
		}
	}
}
