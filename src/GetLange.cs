using UnityEngine;

public class GetLange : MonoBehaviour {
	private UniWebView _webView;
	public L l;
	
	void Start()
	{
		_webView = GetComponent<UniWebView>();
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
			// The message and load handlers are hooked up only when this script adds the web view
			// itself.
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
		}
		
		string html = string.Empty;
		html += "<html><body><script type='text/javascript'>";
		html += "location.replace('uniwebview://'+navigator.language);";
		html += "</script></body></html>";
		
		
		_webView.LoadHTMLString(html, null);
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
		}
		else
		{
			Debug.Log("Something wrong in webview loading: " + errorMessage);
			l.setLan("");
			webView.Hide();
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			_webView = null;
			Destroy(gameObject);
		}
	}
	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		l.setLan(message.path);
		webView.Hide();
		Destroy(webView);
		webView.OnReceivedMessage -= OnReceivedMessage;
		webView.OnLoadComplete -= OnLoadComplete;
		_webView = null;
		Destroy(gameObject);
	}
}
