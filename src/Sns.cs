/*
 * Opens share and review pages and reports back which one the player used. Each public action sets
 * the sns code (1 tweet, 2 Facebook, 3 LINE, 4 review) and opens a URL; when leaving for that page
 * pauses the app, the code is saved, and on resume it goes to mainParaMana.setSNS. If the
 * app-scheme tweet does not pause the app within 3 seconds, Update falls back to the web tweet
 * page.
 */
using UnityEngine;
using System.Text;

public class Sns : MonoBehaviour {

	public MainParameMana mainParaMana;
	public GameObject lineButton;

	string urlAndroid = "https://goo.gl/e6RUqz";
	string urliOS = "https://goo.gl/13DfLN";

	string reViewAndroid = "https://play.google.com/store/apps/details?id=com.Cybeto.Tower";
	string reViewiOS = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=993117266&mt=8&type=Purple+Software";


	int backSns;
	int sns;
	float time;

	void Start () {
		// The LINE button is kept only when the system language is Japanese.
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			Destroy(lineButton.gameObject);		
		}
	}

	void Update () {
		if (sns == 1) {
			time += Time.deltaTime;
			if (time > 3f) {
				tweet2();
			}
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			// The web tweet fallback (11) is reported as a tweet (1); clearing sns also stops the
			// Update timer.
			if(sns == 11){
				sns = 1;
			}
			backSns = sns;
			sns = 0;
		} else {
			if(backSns != 0){
				mainParaMana.setSNS(backSns);
				backSns = 0;
			}
		}
	}

	void openURL(string s){
		if (Application.internetReachability == NetworkReachability.NotReachable) {	
			// With no network nothing opens, and sns 0 means nothing is reported on the next
			// resume.
			sns = 0;
			return;
		}
		// Restarts the 3 second fallback timer.
		time = 0f;
		Application.OpenURL (s);
	}


	public void tweet () {
		sns = 1;
		string url = "twitter://post?message=";
		string str = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			str += "[iPhone]" +"\n"+urliOS+"\n";
			str += "[Android]"  +"\n"+urlAndroid;
			url += WWW.EscapeURL(str);
		}else{
			str += "[Android]"  +"\n"+urlAndroid+"\n";
			str += "[iPhone]" +"\n"+urliOS;
			url += WWW.EscapeURL(str, Encoding.UTF8);
		}
		openURL (url);
	}

	void tweet2 () {
		sns = 11;
		string url = "https://twitter.com/intent/tweet?";
		url += "related=towerdev&" + "text=";
		string str = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			str += "[iPhone]" +"\n"+urliOS+"\n";
			str += "[Android]"  +"\n"+urlAndroid;
		}else{
			str += "[Android]"  +"\n"+urlAndroid+"\n";
			str += "[iPhone]" +"\n"+urliOS;
		}
		url += WWW.EscapeURL(str);

		openURL(url);
	}

	public void facebook () {
		sns = 2;
		string url = "http://www.facebook.com/sharer.php?u=";
		string str = urliOS;
		url += WWW.EscapeURL (str);
		openURL (url);
	}
	void facebook2(){

	}



	public void line () {
		sns = 3;
		string url = "line://msg/text/";
		string str = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			str += "[iPhone]" +"\n"+urliOS+"\n";
			str += "[Android]"  +"\n"+urlAndroid;
		}else{
			str += "[Android]"  +"\n"+urlAndroid+"\n";
			str += "[iPhone]" +"\n"+urliOS;
		}
		url += WWW.EscapeURL(str);
		openURL(url);
	}

	void line2(){

	}

	public void rebyu(){
		sns = 4;
		if(Application.platform == RuntimePlatform.Android){
			openURL(reViewAndroid);
		}else{
			openURL(reViewiOS);
		}
	}

	

}
