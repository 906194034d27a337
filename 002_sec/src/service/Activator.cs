using sec.model;

namespace sec.service
{
	/// <summary>
	/// The licence state as the service reports it.
	/// </summary>
	public class Activator : Utils.Activator
	{
		private License license;

		public Activator(License license)
		{
			this.license = license;
		}

		public Activator() : this(Control.Instance.GetLicense())
		{
		}

		public override long DaysLimit => license.days;
		public override bool IsExpired => license.expired != 0;
		public override bool IsGoodToWork => license.canUse != 0;
		public override bool IsDemoKey => license.demo != 0;
		public override bool IsSDKKey => license.regType == "SDK";

		/// <summary>
		/// The service's APE_ code; a licence the service did not report is an unknown one.
		/// </summary>
		public override string LicenseStatus => string.IsNullOrEmpty(license.errcode) ? APE_UNK_LICENSE : license.errcode;

		public override void UpdateStatus() => license = Control.Instance.GetLicense();

		public override string ActivateOnline(string key)
		{
			// Activate re-reads the licence from the service when it succeeds.
			var error = Control.Instance.Activate(key);
			license = Control.Instance.License;
			return error ?? APE_OK;
		}
	}
}
