// Stand-in for the in-app billing plug-in (outside code that can't be had): every purchase answers
// unpaid and restoring finds nothing. Only a test's own call may set it to approve.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseCanceled(string id);
}

public static class GSSInAppPurchases
{
	internal static bool approve;

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log ("Billing: " + id + (approve ? " paid" : " not paid"));
		if (approve)
		{
			listener.PurchaseSuccessful (id);
		}
		else
		{
			listener.PurchaseCanceled (id);
		}
	}

	public static void restorePurchases(IGSSInAppPurchases listener)
	{
		Debug.Log ("Billing: no purchases to restore");
		listener.PurchaseCanceled (string.Empty);
	}
}
