/*
 * trace prepends each message to the Text, so the newest appears first.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreKitEventListener : MonoBehaviour {

	public Text text;
	public StoreIOSFunc storeIOSFunc;

	public void trace(string str){
		text.text = str + "\n" + text.text;
	}
}
