// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// WWW: a real HTTP request (GET, or POST of a WWWForm) through HttpClient; Host.Hosts rewrites the authority.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	/// <summary>Runs in the background; a coroutine that yields it resumes once isDone. A failure sets error.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		public bool isDone => done;
		public string error { get; private set; }
		public string text { get; private set; } = "";
		public Texture texture => new Texture { name = "www" };

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					var uri = Rewrite(url);
					using var res = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
					text = await res.Content.ReadAsStringAsync();
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception ex) { error = ex.Message; }
				done = true;
			});
		}

		static Uri Rewrite(string url)
		{
			var b = new UriBuilder(url);
			if (Host.Hosts.TryGetValue(b.Host, out var to))
			{
				int i = to.LastIndexOf(':');
				b.Host = i < 0 ? to : to.Substring(0, i);
				b.Port = i < 0 ? -1 : int.Parse(to.Substring(i + 1));
			}
			return b.Uri;
		}

		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => HttpUtility.UrlEncode(s, e);
	}
}
