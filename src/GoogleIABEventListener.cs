/*
 * Passes the billing plugin's answers on. The support results only set initLoadOk, while prices
 * and purchase results go straight to storeAndroidFunc. Handlers are attached only between
 * OnEnable and OnDisable, so this component receives no answers while it is disabled.
 */
using UnityEngine;

/// <summary>
/// 課金プラグイン(GoogleIAB)の返事を StoreAndroidFunc に渡す。有効な間だけ登録する。
/// initLoadOk : 0 返事待ち, 1 課金OK(StoreAndroidFunc が商品を読む), -1 課金NG
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	public StoreAndroidFunc storeAndroidFunc;
	public int initLoadOk = 0;

	void OnEnable() {
		GoogleIAB.billingSupportedEvent += billingSupportedEvent;
		GoogleIAB.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIAB.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent += purchaseFailedEvent;
	}

	/// <summary>
	/// This removes the same handlers, so the static events stop calling this component.
	/// </summary>
	void OnDisable() {
		GoogleIAB.billingSupportedEvent -= billingSupportedEvent;
		GoogleIAB.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void billingSupportedEvent() {
		initLoadOk = 1;
	}

	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
		initLoadOk = -1;
	}

	//商品の値段 (ids と同じ順)
	void queryInventorySucceededEvent(string[] ids, string[] prices) {
		// The order flips here: storeLoadSuccess takes the prices first and then the ids, and
		// index i of each array describes the same product.
		storeAndroidFunc.storeLoadSuccess(prices, ids);
	}

	//購入できた
	void purchaseSucceededEvent(string productId) {
		storeAndroidFunc.buySuccess(productId);
	}

	//購入できなかった (7 は購入済み)
	void purchaseFailedEvent(int response, string error) {
		Debug.Log("purchaseFailedEvent: " + response + " " + error);
		// Only the response code is passed on; the error text is only logged.
		storeAndroidFunc.buyFailed(response);
	}
}
