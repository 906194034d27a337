/*
 * What a wizard model may use from its host: show, hide, model swap, activator and typed code.
 */
using System;

namespace sec.Utils
{
	public interface IWizardWindow: IUrlOpener
	{
		WizardModel ShowWizard (object parent);
		void Hide ();
		void SetModel (WizardModel model);

		// Properties
		Activator Activator { get; }
		string RegCode { get; }
		WizardModel.Message MessageModel { get; }
	}
}
