/*
 * Drives Google Play in-app purchases of the five crystal packs. Update waits 2 seconds before
 * init, then, once the event listener reports initLoadOk == 1, more than 2 seconds before querying
 * the inventory. The listener calls back storeLoadSuccess with prices and buySuccess or buyFailed
 * after buy; the loading flag and overlay block a second purchase until one arrives.
 */
using UnityEngine;

public class StoreAndroidFunc : MonoBehaviour {

	public GameObject loadBack;
	public GoogleIABEventListener gIABEventL;
	public ShopParameMane shopParameMane;
	public ListShopContentMane listShopContentManeC;

	float initTime;
	bool initOk;
	
	float storeLoadTime;
	bool storeLoadOk;
	
	public bool loading;
	public string loadNowStoreID;
	
	string[] storeIDData = new string[]{ "crystal1","crystal2","crystal3","crystal4","crystal5" };
	
	void init(){
		string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(licenseKey);
		
		initOk = true;
	}
	
	
	/// <summary>
	/// Unknown product ids map to index 0.
	/// </summary>
	int getStoreID(string storeID){
		for (int i =  0, len = storeIDData.Length; i < len; i++) {
			if(storeIDData[i] == storeID){
				return i;
			}
		}
		return 0;
	}

	void storeLoad(){
		GoogleIAB.queryInventory(storeIDData);
		storeLoadOk = true;
	}

	public void storeLoadSuccess(string[] costStr, string[] id){
		int l = costStr.Length;
		string[] temp = new string[l];
		// Reorders prices into storeIDData order in place: with id[0] == "crystal3", costStr[2]
		// gets the first price.
		for (int i = 0; i < l; i++) {
			temp[i] = costStr[i];
		}
		for (int i = 0; i < l; i++) {
			costStr[getStoreID(id[i])] = temp[i];
		}
		shopParameMane.setStoreCost (costStr);
	}
	
	public void buy(int id){
		if (loading == false) {
			loading = true;
			loadNowStoreID = storeIDData [id];
			GoogleIAB.purchaseProduct (loadNowStoreID);
			loadBack.SetActive(true);
			listShopContentManeC.storeLoadStart ();
		}
	}
	
	public void buySuccess(string storeID){//購入できた
		loading = false;
		loadNowStoreID = string.Empty;
		int si = getStoreID (storeID);
		// Consuming the product lets the same pack be bought again.
		GoogleIAB.consumeProduct (storeID);
		shopParameMane.buyCrystal (si);
		loadBack.SetActive(false);
		listShopContentManeC.startLoadEnd ();
	}
	
	public void buyFailed(int response){
		// Response 7 consumes the pending product before the overlay is cleared.
		if (response == 7) {
			GoogleIAB.consumeProduct(loadNowStoreID);
			
		}
		loading = false;
		loadBack.SetActive(false);
		listShopContentManeC.startLoadEnd ();
	}


	void Update () {
		if (initOk == false) {
			initTime += Time.deltaTime;
			if(initTime >= 2f){
				init();
			}
		} else {
			if(storeLoadOk == false){
				if(gIABEventL.initLoadOk == 1){
					storeLoadTime += Time.deltaTime;
					if(storeLoadTime > 2f){
						storeLoad();
					}
				}
			}
		}
	
	}
}
