/*
 * Holds inspector references to a loading overlay, the shop parameters and the shop list.
 */
using UnityEngine;

public class StoreIOSFunc : MonoBehaviour {

	public GameObject loadBack;
	public ShopParameMane shopParameMane;
	public ListShopContentMane listShopContentManeC;

}
