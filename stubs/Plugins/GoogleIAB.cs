// Stand-in for GoogleIAB, the Google Play billing plugin, and its answer events. Written from the
// scripts' calls. There is no store here: init answers billing supported, an inventory query lists
// the asked product ids with no price, every purchase is answered unpaid (failed, user cancelled),
// consuming succeeds. Like the plugin, each answer arrives on a later frame (through a short-lived
// GameObject "GoogleIABAnswer"). The answers are public static delegates, so a test can raise one
// itself (for example a paid purchase: GoogleIAB.purchaseSucceededEvent("crystal1")).
using System;
using UnityEngine;

public static class GoogleIAB
{
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;

	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	// (product ids, prices) in the same order
	public static Action<string[], string[]> queryInventorySucceededEvent;
	public static Action<string> purchaseSucceededEvent;
	// (response code, message)
	public static Action<int, string> purchaseFailedEvent;

	public static void init(string publicKey)
	{
		Debug.Log("[iab] init");
		Answer(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[iab] queryInventory " + string.Join(",", skus));
		string[] ids = (string[])skus.Clone();
		string[] prices = new string[ids.Length];
		for (int i = 0; i < prices.Length; i++) prices[i] = string.Empty;
		Answer(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(ids, prices); });
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[iab] purchaseProduct " + sku + ": unpaid");
		Answer(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(BILLING_RESPONSE_RESULT_USER_CANCELED, "User cancelled."); });
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("[iab] consumeProduct " + sku);
	}

	static void Answer(Action a)
	{
		new GameObject("GoogleIABAnswer").AddComponent<GoogleIABAnswer>().Set(a);
	}
}

// Runs one answer on the first frame after the call, then removes its GameObject.
public class GoogleIABAnswer : MonoBehaviour
{
	Action answer;
	float time;

	public void Set(Action a) { answer = a; time = Time.time; }

	void Update()
	{
		if (Time.time <= time) return;
		Destroy(gameObject);
		answer();
	}
}
