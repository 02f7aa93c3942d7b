// Stand-in for APUnityPlugin and APUnityPluginSetting, a video-ad SDK. Written from the scripts' calls.
// No SDK here: every request answers its failure callback at once, so the caller falls back to its
// other ad path. The parsing helpers do their real work on the SDK's "{KEY=value, KEY=value}" text.
using System;
using System.Collections.Generic;
using System.Text;

public class APUnityPluginSetting
{
	public const string AndroidVideoAdAppKey = "AndroidVideoAdAppKey";
	public const string AndroidVideoAdTriggerKey = "AndroidVideoAdTriggerKey";
	public const string AndroidVideoAdUserId = "AndroidVideoAdUserId";
	public const string AndroidVideoAdSecretKey = "AndroidVideoAdSecretKey";
	public const string callbackInitVideoAdObject = "callbackInitVideoAdObject";
	public const string callbackPrepareAdDelegateObject = "callbackPrepareAdDelegateObject";
	public const string callbackLoadTriggerObject = "callbackLoadTriggerObject";
	public const string callbackOnTriggerClickObject = "callbackOnTriggerClickObject";
	public const string isReceiveEndcardEventNotification = "isReceiveEndcardEventNotification";

	public void setParam(string key, object value) { }
}

public static class APUnityPlugin
{
	const string noSdk = "video ad SDK not available";
	static readonly Random rnd = new Random();

	public static void InitVideoAdd(APUnityPluginSetting setting, Action success, Action<string> failure) { failure(noSdk); }

	public static void PrepareAdDelegate(APUnityPluginSetting setting, Action success, Action<string> failure) { failure(noSdk); }

	public static void LoadTrigger(APUnityPluginSetting setting, Action<string> success, Action<string> failure) { failure(noSdk); }

	public static void OnTriggerClick(APUnityPluginSetting setting, Action<string> success, Action<string> failure, Action endcardClose, Action<string> endcardFailure) { failure(noSdk); }

	// "{USERID=a, CreativeID=8, RewardAmount=50}" -> USERID:a, CreativeID:8, RewardAmount:50
	public static Dictionary<string, string> parseObjectToDictionary(string text)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		string s = (text ?? "").Trim();
		if (s.StartsWith("{")) s = s.Substring(1);
		if (s.EndsWith("}")) s = s.Substring(0, s.Length - 1);
		foreach (string part in s.Split(',')) {
			int i = part.IndexOf('=');
			if (i > 0) d[part.Substring(0, i).Trim()] = part.Substring(i + 1).Trim();
		}
		return d;
	}

	static string get(Dictionary<string, string> d, string key)
	{
		string v;
		return d.TryGetValue(key, out v) ? v : string.Empty;
	}

	public static string getTriggerUrl(Dictionary<string, string> d) { return get(d, "TriggerURL"); }

	public static string getTriggerKey(Dictionary<string, string> d) { return get(d, "TriggerKey"); }

	public static string getCreativeId(Dictionary<string, string> d) { return get(d, "CreativeID"); }

	public static string CreateRegisteredUserId(int length)
	{
		const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++) sb.Append(chars[rnd.Next(chars.Length)]);
		return sb.ToString();
	}
}
