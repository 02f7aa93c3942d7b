// Stand-in for the game's config server that SarberInfo posts to. Written from SarberInfo's use.
// Usage: InfoServer PORT [si=N] [tpb1=N] [tpb2=N] [tpb3=N] [tpb4=N] [tpb5=N]
// Listens on http://127.0.0.1:PORT/ and answers every POST (any path) with
// si=..&tpb1=..&tpb2=..&tpb3=..&tpb4=..&tpb5=.. ; values not given keep their defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

static class InfoServer
{
	static int Main(string[] args)
	{
		int port;
		if (args.Length < 1 || !int.TryParse(args[0], out port)) {
			Console.Error.WriteLine("usage: InfoServer PORT [si=N] [tpb1=N] .. [tpb5=N]");
			return 2;
		}
		string[] keys = { "si", "tpb1", "tpb2", "tpb3", "tpb4", "tpb5" };
		Dictionary<string, int> v = new Dictionary<string, int> { { "si", 0 }, { "tpb1", 3 }, { "tpb2", 60 }, { "tpb3", 5 }, { "tpb4", 30 }, { "tpb5", 50 } };
		for (int i = 1; i < args.Length; i++) {
			string[] kv = args[i].Split('=');
			int n;
			if (kv.Length != 2 || !v.ContainsKey(kv[0]) || !int.TryParse(kv[1], out n)) {
				Console.Error.WriteLine("bad argument: " + args[i]);
				return 2;
			}
			v[kv[0]] = n;
		}
		List<string> parts = new List<string>();
		foreach (string k in keys) parts.Add(k + "=" + v[k]);
		byte[] answer = Encoding.UTF8.GetBytes(string.Join("&", parts));

		HttpListener l = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + port + "/");
		l.Start();
		Console.WriteLine("InfoServer listening on http://127.0.0.1:" + port + "/ answering " + string.Join("&", parts));
		while (true) {
			HttpListenerContext c = l.GetContext();
			string body;
			using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			Console.WriteLine(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + body);
			if (c.Request.HttpMethod == "POST") {
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.ContentLength64 = answer.Length;
				c.Response.OutputStream.Write(answer, 0, answer.Length);
			} else {
				c.Response.StatusCode = 405;
			}
			c.Response.Close();
		}
	}
}
