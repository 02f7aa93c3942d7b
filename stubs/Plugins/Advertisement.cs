// Stand-in for Unity Ads (namespace UnityEngine.Advertisements). Written from the scripts' calls.
// No ad network here: Show shows nothing, writes "[ad] show ..." to Host.Log and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			initialized = true;
			Host.Log.WriteLine("[ad] init " + appId + (testMode ? " (test)" : ""));
		}

		public static bool isReady() { return initialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Host.Log.WriteLine("[ad] show " + (zoneId ?? "default") + (options != null && options.resultCallback != null ? " (rewarded)" : ""));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
