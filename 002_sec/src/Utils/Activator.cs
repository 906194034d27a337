/*
 * Declares the licensing contract that the activation UI works against: string result codes
 * returned by LicenseStatus and ActivateOnline, and abstract queries about the current key.
 * LicenseUpdater and WizardModel switch on these exact strings, so changing a value sends that
 * status into their default branches.
 */
using System;
using System.Windows;

namespace sec.Utils
{
	public abstract class Activator
	{
		public const string APE_OK = "0";
		public const string APE_ALREADY = "ALREADY_ACTIVATED";
		public const string APE_DEMO_IS_OVER = "DEMO_IS_OVER";
		public const string APE_MAX_HIDS = "NO_AVAILABLE_ACTIVATIONS";
		public const string APE_KEY_BANNED = "KEY_BANNED";
		public const string APE_BAD_KEY = "CANT_FIND_KEY_CODE";
		public const string APE_BAD_REQ_NOHID = "NO_REQUEST_HID";
		public const string APE_BAD_REQ_NOKEY = "NO_REQUEST_KEY_CODE";
		public const string APE_BAD_REQ_NOPID = "NO_REQUEST_PRODUCT_ID";
		public const string APE_BAD_REQ_NOVER = "NO_REQUEST_PRODUCT_VERSION";
		public const string APE_UNK_PRODUCT = "UNKNOWN_PRODUCT";
		public const string APE_UNK_VERSION = "KEY_NOT_FOR_THIS_VERSION";
		public const string APE_UNK_LICENSE = "UNKNOWN_LICENSE";
		public const string APE_SRV_ERR_SAVE = "CANT_SAVE_ACTIVATION_RECORD";
		public const string APE_SRV_ERR_UPD = "CANT_UPDATE_ACTIVATION_RECORD";

		public const string APE_STARTING = "+STARTING";
		public const string APE_WRONG_HID = "+WRONG_HID";
		public const string APE_WRONG_PRODUCT_VERSION = "+WRONG_PRODUCT_VERSION";
		public const string APE_WRONG_OEM = "+WRONG_OEM";
		public const string APE_REACTIVATE = "+REACTIVATE";
		public const string APE_GRACE = "+GRACE";
		public const string APE_GRACE_EXPIRED = "+GRACE_EXPIRED";
		/// <summary>
		/// APE_OFFLINE carries no "+" prefix; WizardModel.Register handles it as a result of
		/// ActivateOnline.
		/// </summary>
		public const string APE_OFFLINE = "OFFLINE";
		public const string APE_BAD_LOCALTIME = "+BADTIME";
		public const string APE_TIME_BACKWARD = "+BACKWARDTIME";
		public const string APE_CORRUPTED_DATA = "+CORRUPTED";
		public const string APE_OUTDATED = "+OUTDATED";
		public const string APE_CANNOT_SAVE_FILE = "+CANNOT_SAVE_DATA";

		public abstract long DaysLimit { get; }
		/// <summary>
		/// LicenseUpdater reads IsExpired together with IsDemoKey to turn a status into
		/// DEMO_IS_OVER.
		/// </summary>
		public abstract bool IsExpired { get; }
		public abstract bool IsGoodToWork { get; }
		public abstract bool IsDemoKey { get; }
		public abstract bool IsSDKKey { get; }
		public abstract void UpdateStatus ();
		public abstract string LicenseStatus { get; }
		public abstract string ActivateOnline (string key);

		/// <summary>
		/// Special keys that LicenseUpdater passes to ActivateOnline: demo after the backward-time
		/// alert, reactivate after bad local time or a wrong hardware id.
		/// </summary>
		public const string AKEY_demo = "demo";
		public const string AKEY_reactivate = "reactivate";
	}
}
