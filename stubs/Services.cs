// Stand-ins for the ads layer (API) and the store (UnityIap): no ad network and no billing. The
// ads are printed; the store answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public static class API
{
	public static bool IsRemoveAds;

	public static void HideBanner () => Debug.Log ("Ads: banner hidden");

	public static void ShowFull ()
	{
		if (!IsRemoveAds) {
			Debug.Log ("Ads: full-screen ad");
		}
	}

	// The callback runs as after a watched video.
	public static void ShowVideo (System.Action callback)
	{
		if (!IsRemoveAds) {
			Debug.Log ("Ads: video ad");
		}
		callback ();
	}
}

public class UnityIap
{
	public static UnityIap Instance = new UnityIap ();
	readonly List<string> paid = new List<string> ();
	public event System.Action<List<string>> OnRestoreComplete;
	public event System.Action<string> OnPurchasingComplete;

	// For a test's own call only: nothing else marks an item paid.
	public void MarkPaid (string id) => paid.Add (id);

	public void RestorePurchases ()
	{
		Debug.Log ("Store: restore");
		if (OnRestoreComplete != null) {
			OnRestoreComplete (new List<string> (paid));
		}
	}

	public void BuyNonConsumable (string id)
	{
		if (!paid.Contains (id)) {
			Debug.Log ("Store: " + id + " not paid");
		} else if (OnPurchasingComplete != null) {
			OnPurchasingComplete (id);
		}
	}
}
