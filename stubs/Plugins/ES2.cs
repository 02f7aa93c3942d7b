// Stand-in for Easy Save 2 (ES2), the save plugin. Written from the scripts' calls, not from the plugin.
// Every key lives in one JSON text file, Application.persistentDataPath/es2save.json, one key a line,
// rewritten whole on each save. Numbers are written in their shortest round-trip form, so doubles and
// floats come back exactly; a value can be edited by hand and is read on the next load.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	public const string FileName = "es2save.json";

	static readonly JsonSerializerOptions opt = new JsonSerializerOptions {
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
	};
	static readonly JsonDocumentOptions docOpt = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

	// key -> the value's JSON text, in the file's order; reread when the file changes on disk
	static Dictionary<string, string> data;
	static string dataPath;
	static System.DateTime dataTime;
	static long dataLen;

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

	static Dictionary<string, string> Data()
	{
		string p = FilePath;
		FileInfo f = new FileInfo(p);
		System.DateTime t = f.Exists ? f.LastWriteTimeUtc : System.DateTime.MinValue;
		long len = f.Exists ? f.Length : -1;
		if (data != null && p == dataPath && t == dataTime && len == dataLen) return data;
		data = new Dictionary<string, string>();
		if (f.Exists) {
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(p), docOpt))
				foreach (JsonProperty e in doc.RootElement.EnumerateObject())
					data[e.Name] = e.Value.GetRawText();
		}
		dataPath = p; dataTime = t; dataLen = len;
		return data;
	}

	static void Put(string key, string json)
	{
		Dictionary<string, string> d = Data();
		d[key] = json;
		StringBuilder sb = new StringBuilder("{\n");
		int i = 0;
		foreach (KeyValuePair<string, string> e in d)
			sb.Append(JsonSerializer.Serialize(e.Key, opt)).Append(": ").Append(e.Value).Append(++i < d.Count ? ",\n" : "\n");
		sb.Append("}\n");
		string dir = Path.GetDirectoryName(dataPath);
		if (dir != "") Directory.CreateDirectory(dir);
		string tmp = dataPath + ".tmp";
		File.WriteAllText(tmp, sb.ToString());
		File.Move(tmp, dataPath, true);
		FileInfo f = new FileInfo(dataPath);
		dataTime = f.LastWriteTimeUtc; dataLen = f.Length;
	}

	public static void Save<T>(T param, string key) { Put(key, JsonSerializer.Serialize(param, opt)); }

	public static void Save<T>(T[] param, string key) { Put(key, JsonSerializer.Serialize(param, opt)); }

	public static bool Exists(string key) { return Data().ContainsKey(key); }

	public static T Load<T>(string key) { return JsonSerializer.Deserialize<T>(Get(key), opt); }

	public static T[] LoadArray<T>(string key) { return JsonSerializer.Deserialize<T[]>(Get(key), opt); }

	static string Get(string key)
	{
		string s;
		if (!Data().TryGetValue(key, out s)) throw new KeyNotFoundException("ES2: no key \"" + key + "\" in " + FilePath);
		return s;
	}
}
