/*
 * Posts the language, id, platform and version to the info endpoint and turns the reply into ad
 * settings. startFunc builds the form, POST sends it, and the WaitForRequest coroutine parses the
 * key=value&key=value body, stores si on MainGame and hands si and five tpb values to AdsMana. On
 * a request error it sends fixed fallback values instead, so AdsMana is configured either way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SarberInfo : MonoBehaviour {

	public MainGame mainC;
	public AdsMana adsMana;

	string infoUrl = "http://api.example/app_game/tower/var104/Info.php";

	public WWW GET (string url){ //GET関数

		WWW www = new WWW (url);
		// Returns the WWW at once; parsing happens later when the coroutine resumes.
		StartCoroutine (WaitForRequest (www)); //リクエストが完了したときにコルーチンを再開
		return www;
	}

	public WWW POST (string url, string[] key, string[] str){ //POST関数

		WWWForm form = new WWWForm ();
		// key and str are parallel arrays; str must be at least as long as key.
		for(int i=0,len = key.Length; i < len; i++){
			form.AddField(key[i], str[i]);
		}
		WWW www = new WWW(url, form);
		StartCoroutine(WaitForRequest(www));
		return www;
	}
	
	private IEnumerator WaitForRequest(WWW www) //リクエスト応答用
	{
		yield return www; //受け取りまで待機
		if (www.error == null) //エラーチェック
		{
			string str = www.text; ///strは返されるテキストデータ
			
			string[] pairs = str.Split('&');
			
			Dictionary<string, string> data = new Dictionary<string, string>();
			int i = 0;
			for(int len = pairs.Length; i < len; i++){
				string[] kv = pairs[i].Split('=');
				data[kv[0]] = kv[1];
			}

			// si and tpb1 to tpb3 must be present in the reply; only tpb4 and tpb5 have defaults
			// (10 and 50).
			int si = int.Parse(data["si"]);
			// On Android si is forced to 0 whatever the server sent, which makes the shop show its
			// si == 0 texts for entry 3.
			if(Application.platform == RuntimePlatform.Android){
				si = 0;
			}
			
			int tpb1 = int.Parse (data ["tpb1"]);
			int tpb2 = int.Parse (data ["tpb2"]);
			int tpb3 = int.Parse (data ["tpb3"]);
			int tpb4 = 10;
			if (data.ContainsKey ("tpb4")) {
				tpb4 = int.Parse (data ["tpb4"]);
			}

			int tpb5 = 50;
			if (data.ContainsKey ("tpb5")) {
				tpb5 = int.Parse (data ["tpb5"]);
			}

			mainC.si = si;
			adsMana.setServerInfo(si, tpb1, tpb2, tpb3, tpb4, tpb5);
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
			adsMana.setServerInfo(1, 10, 10, 10, 10, 50);
		}
	}


	public void startFunc(int lan, double id, int version ){
		// os code: 1 on iPhone, 2 on Android, 0 anywhere else.
		int os = 0;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			os = 1;
		} else if(Application.platform == RuntimePlatform.Android){
			os = 2;
		}
		POST(infoUrl, new string[]{"s_key","s_lan","s_id","s_os", "s_var" }, new string[]{"YOUR_SERVER_KEY",lan+string.Empty,id+string.Empty,os+string.Empty,version+string.Empty});
	}
	
	
	void Update () {
	
	}
}
