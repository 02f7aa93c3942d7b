using UnityEngine;

public class GetTablet : MonoBehaviour
{
		
		
		public AdsMana adsMana;

		private UniWebView _webView;
		
		void Start ()
		{
				_webView = GetComponent<UniWebView> ();
				if (_webView == null) {
						_webView = gameObject.AddComponent<UniWebView> ();
						// Handlers are attached only when the web view is created here; a
						// UniWebView already on the object gets none.
						_webView.OnReceivedMessage += OnReceivedMessage;
						_webView.OnLoadComplete += OnLoadComplete;
				}
				
				string html = string.Empty;
				html += "<html><body><script type='text/javascript'>";
				// Tablet means Android without Mobile, an iPad, or either of two listed model
				// strings. indexOf(...) > 0 requires the term to appear after the first character
				// of the user agent.
				html += "if((navigator.userAgent.indexOf('Android') > 0 && navigator.userAgent.indexOf('Mobile') == -1) || navigator.userAgent.indexOf('A1_07') > 0 || navigator.userAgent.indexOf('SC-01C') > 0 || navigator.userAgent.indexOf('iPad') > 0){";
				html += "location.replace('uniwebview://tb');";
				// Phone means iPhone but not iPad, iPod, or Android with Mobile. Anything matching
				// neither test reports o.
				html += "} else if ((navigator.userAgent.indexOf('iPhone') > 0 && navigator.userAgent.indexOf('iPad') == -1) || navigator.userAgent.indexOf('iPod') > 0 || (navigator.userAgent.indexOf('Android') > 0 && navigator.userAgent.indexOf('Mobile') > 0)){";
				html += "location.replace('uniwebview://sp');";
				html += "}else{";
				html += "location.replace('uniwebview://o');";
				html += "}";
				html += "</script></body></html>";
				
				
				_webView.LoadHTMLString (html, null);
		}
		
		void OnLoadComplete (UniWebView webView, bool success, string errorMessage)
		{
				if (success) {
				} else {
						Debug.Log ("Something wrong in webview loading: " + errorMessage);
						adsMana.setTablet (string.Empty);
						webView.Hide ();
						Destroy (webView);
						webView.OnReceivedMessage -= OnReceivedMessage;
						webView.OnLoadComplete -= OnLoadComplete;
						_webView = null;
						Destroy (gameObject);
				}
		}
		
		void OnReceivedMessage (UniWebView webView, UniWebViewMessage message)
		{
				print ("setTablet OnReceivedMessage");
				adsMana.setTablet (message.path);
				webView.Hide ();
				Destroy (webView);
				webView.OnReceivedMessage -= OnReceivedMessage;
				webView.OnLoadComplete -= OnLoadComplete;
				_webView = null;
				Destroy (gameObject);
		}
}
