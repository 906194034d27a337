/*
 * Lets wizard models open the purchase and hardware-id-change pages.
 */
namespace sec.Utils
{
	public interface IUrlOpener
	{
		void OpenPurchaseUrl ();
		void OpenChangeHidUrl ();
	}
}
