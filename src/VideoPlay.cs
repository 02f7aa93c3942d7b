/*
 * Plays a rewarded video ad through APUnityPlugin as a chain of callbacks. videoStart initialises
 * the video SDK, and InitVideoAdSuccess then prepares the ad delegate. PrepareAdSuccess loads a
 * trigger, and LoadTriggerSuccess then plays it through OnTriggerClick. If init, prepare, trigger
 * loading or playback fails, control falls back to unityAdsScriptC.showFunc(). The reward window
 * opens through windowUIMana.kakutokuWindowStart(1, 1) only when the end card closes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class VideoPlay : MonoBehaviour
{
		//--------- unity Related ---------
		Texture buttonTexture;
		GUIStyle labelStyle;

		// ad
		public WindowUIMana windowUIMana = null;
		public UnityAdsScript unityAdsScriptC = null;


		private string imageUrl = String.Empty;
		private string triggerKey = String.Empty;
		private string creativeId = String.Empty;
		private string resultText = String.Empty;
		private string endcardText = String.Empty;
		private string errorMsg = String.Empty;

		private static string objectName;
		/// <summary>
		/// True only between a successful prepare and a successful trigger load. If LoadTrigger
		/// fails it stays true, so the next videoStart skips init and prepare and goes straight to
		/// videoStart1.
		/// </summary>
		private bool yomikomiConmpTriggerNo = false;
		/// <summary>
		/// Static: ImageLoad sets it to true after a good download, and VideoAdPlaySuccess sets it
		/// back to false once a reward response arrives.
		/// </summary>
		private static bool isDownloadDone = false;

		// Use this for initialization
		void Start ()
		{
				objectName = name;

		}

		public void videoStart()
		{
				if (yomikomiConmpTriggerNo) {

						videoStart1 ();
	
				} else {
	
						// The SDK has to be initialised before PrepareAdDelegate, which
						// InitVideoAdSuccess calls; its success then continues into videoStart1.
						APUnityPluginSetting setting = new APUnityPluginSetting ();
						setting.setParam (APUnityPluginSetting.AndroidVideoAdAppKey, "YOUR_APP_KEY");
						setting.setParam (APUnityPluginSetting.callbackInitVideoAdObject, objectName);
						APUnityPlugin.InitVideoAdd (setting, InitVideoAdSuccess, InitVideoAdFailure);

				}
		}
		private void InitVideoAdSuccess ()
		{
				Debug.Log ("Success InitVideoAdCallback On Unity");
				APUnityPluginSetting setting = new APUnityPluginSetting ();
				setting.setParam (APUnityPluginSetting.callbackPrepareAdDelegateObject, objectName);
				APUnityPlugin.PrepareAdDelegate (setting, PrepareAdSuccess, PrepareAdFailure);
		}
		
		private void InitVideoAdFailure (string error)
		{
				errorMsg = error;
				Debug.Log ("Fail InitVideoAdCallback On Unity. msg => " + error);
				// An init failure hands the ad slot to the other ad script rather than retrying
				// here.
				unityAdsScriptC.showFunc();
		}

		private void PrepareAdSuccess ()
		{
				Debug.Log ("Success PrepareAdCallback On Unity");
				yomikomiConmpTriggerNo = true;
				videoStart1 ();
		}
		
		private void PrepareAdFailure (string error)
		{
				errorMsg = error;
				Debug.Log ("Fail prepareAdFailure On Unity. msg => " + error);
				unityAdsScriptC.showFunc();
		}

		private void videoStart1(){
				APUnityPluginSetting setting = new APUnityPluginSetting ();
				setting.setParam (APUnityPluginSetting.AndroidVideoAdTriggerKey, "YOUR_TRIGGER_KEY");
				setting.setParam (APUnityPluginSetting.callbackLoadTriggerObject, name);
				APUnityPlugin.LoadTrigger (setting, LoadTriggerSuccess, LoadTriggerFailure);
		}
		/// <summary>
		/// Parses the trigger response. The triggerKey kept here is what videoStart2 passes to
		/// OnTriggerClick, so this must run before playback.
		/// </summary>
		private void LoadTriggerSuccess (string responseText)
	{
		// Create Dictionary
		Dictionary<string, string> responseObject = APUnityPlugin.parseObjectToDictionary (responseText);
	
		// Image url
		this.imageUrl = APUnityPlugin.getTriggerUrl (responseObject);
			triggerKey = APUnityPlugin.getTriggerKey (responseObject);
			creativeId = APUnityPlugin.getCreativeId (responseObject);
		
			// Cleared here, so after a trigger loads the next videoStart runs the full init and
			// prepare chain again.
			yomikomiConmpTriggerNo = false;
			videoStart2 ();
	
	}

		private void LoadTriggerFailure (string error)
		{
				Debug.Log ("Fail LoadTriggerCallback On Unity. msg => " + error);
				
				unityAdsScriptC.showFunc();
		}

		private void videoStart2()
		{
				Screen.orientation = ScreenOrientation.AutoRotation;
				APUnityPluginSetting setting = new APUnityPluginSetting ();
				// The user id from CreateRegisteredUserId(15) is sent with the trigger key saved
				// by LoadTriggerSuccess.
				String userId = APUnityPlugin.CreateRegisteredUserId (15);
				setting.setParam (APUnityPluginSetting.AndroidVideoAdTriggerKey, triggerKey);
				setting.setParam (APUnityPluginSetting.AndroidVideoAdUserId, userId);
				setting.setParam (APUnityPluginSetting.AndroidVideoAdSecretKey, "YOUR_SECRET_KEY");
				setting.setParam (APUnityPluginSetting.callbackOnTriggerClickObject, name);
				// Requests end card events, so VideoAdEndcardClose or VideoAdEndcardFailure is
				// called after playback.
				setting.setParam (APUnityPluginSetting.isReceiveEndcardEventNotification, true);
				APUnityPlugin.OnTriggerClick (setting, VideoAdPlaySuccess, VideoAdPlayFailure, VideoAdEndcardClose, VideoAdEndcardFailure);
	}


		/// <summary>
		/// Coroutine that downloads imageUrl. On a download error, buttonTexture and isDownloadDone
		/// are left as they were.
		/// </summary>
		IEnumerator ImageLoad ()
		{
				WWW www = new WWW (imageUrl);
				yield return www;
				if (!string.IsNullOrEmpty (www.error)) {
				} else {
						//ButtonTexture  
						buttonTexture = www.texture;
						
						isDownloadDone = true;
				}
		}
	
		
		private void VideoAdPlaySuccess (string responseText)
		{
				// response形式{USERID=temp_user_name2048, CreativeID=800000002, RewardAmount=50, RewardUnit=coin}
				// Create Dictionary
				Dictionary<string, string> responseObject = APUnityPlugin.parseObjectToDictionary (responseText);
				
				string RewardAmount = String.Empty;
				// When a key is missing, TryGetValue sets the out string to null, and the
				// concatenation below then shows that part as empty.
				responseObject.TryGetValue ("RewardAmount", out RewardAmount);
				
				string RewardUnit = String.Empty;
				responseObject.TryGetValue ("RewardUnit", out RewardUnit);
				
				string USERID = String.Empty;
				responseObject.TryGetValue ("USERID", out USERID);
				
				// Builds a three-line text of the reward amount, unit and user id, joined by CRLF.
				resultText = "報酬量は" + RewardAmount + "\r\n" + "報酬単位は" + RewardUnit + "\r\n" + "ユーザ名は" + USERID;
				isDownloadDone = false;
				

		}
		
		private void VideoAdPlayFailure (string error)
		{
				Debug.Log ("Fail VideoAdPlayFailure On Unity. msg => " + error);
				unityAdsScriptC.showFunc();
		}
		
		private void VideoAdEndcardClose ()
		{
				endcardText = "エンドカードを閉じました。";
				// The reward window is opened here, when the end card closes, not in
				// VideoAdPlaySuccess.
				windowUIMana.kakutokuWindowStart (1, 1);
				
		}

		private void VideoAdEndcardFailure (string error)
		{
				Debug.Log ("Endcard close is failure." + error);
		}


}
