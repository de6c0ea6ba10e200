// Stand-in for the app store's in-app purchases, which can't run here: it answers unpaid
// (PurchaseCanceled); only a test's own call may set it to answer paid (PurchaseSuccessful).
using UnityEngine;

public interface IGSSInAppPurchases {

	void PurchaseSuccessful(string id);
	void PurchaseCanceled(string id);
}

public class GSSInAppPurchases {

	internal static bool paid;

	public static void PurchaseItem(string id, IGSSInAppPurchases listener){
		Debug.Log("store: " + id + (paid ? " paid" : " not paid"));
		if(paid)
			listener.PurchaseSuccessful(id);
		else
			listener.PurchaseCanceled(id);
	}
}

public class PELDERIXInAppPurchases {

	public static void PurchaseItem(string id, IGSSInAppPurchases listener){
		GSSInAppPurchases.PurchaseItem(id, listener);
	}
}
