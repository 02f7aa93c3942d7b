// Stand-in for UniWebView (a web view component) and UniWebViewMessage. Written from the scripts' calls.
// No web engine runs here: a load answers OnLoadComplete(view, false, reason) on the next frame, so
// the scripts take their own failure path.
using UnityEngine;

// What a page sends by opening "uniwebview://path"
public struct UniWebViewMessage
{
	public string path;
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public event LoadCompleteDelegate OnLoadComplete;
#pragma warning disable 0067 // no page runs here to send a message
	public event ReceivedMessageDelegate OnReceivedMessage;
#pragma warning restore 0067

	bool loading;
	float loadTime;

	public void LoadHTMLString(string htmlString, string baseUrl)
	{
		loading = true;
		loadTime = Time.time;
	}

	public void Hide() { }

	void Update()
	{
		if (!loading || Time.time <= loadTime) return;
		loading = false;
		if (OnLoadComplete != null) OnLoadComplete(this, false, "no web engine in this host");
	}
}
