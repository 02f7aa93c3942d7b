// The test fixture: the start's own scene (Example.Scene.Build) for one test, with a fresh engine, an
// empty temp save folder (optionally seeded with stored values), a fixed seed and a captured log.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public World W;
	public StringWriter Log;
	public string Dir;
	Process server;

	/// <summary>Builds the scene in a new save folder (seeded with the stored values of save, an object whose
	/// properties are ES2 keys), then runs wait seconds of game time (3 s: past the staged start-up).</summary>
	public static Game Start(string lang = "ja", object save = null, int seed = 1, float wait = 3, string server = null)
	{
		var g = new Game { Dir = Path.Combine(Path.GetTempPath(), "tower-tests", Guid.NewGuid().ToString("N")) };
		Directory.CreateDirectory(g.Dir);
		if (save != null) g.Seed(save);
		g.Build(lang, seed, server);
		g.W.Wait(wait);
		return g;
	}

	/// <summary>A new launch on the same save folder (the old scene is dropped, as when the app is killed).</summary>
	public void Restart(string lang = "ja", float wait = 3) { Build(lang, 1, null); W.Wait(wait); }

	void Build(string lang, int seed, string url)
	{
		// Until Host.Reset ends the old scene itself: destroy it, so statics that cache scene objects
		// (Enemy.mainC, My.mainC, GetCoin's camera) compare equal to null and find the new scene's.
		foreach (GameObject o in Resources.FindObjectsOfTypeAll(typeof(GameObject))) UnityEngine.Object.Destroy(o);
		Host.Frame();
		GoogleIAB.purchaseSucceededEvent = null; GoogleIAB.purchaseFailedEvent = null; GoogleIAB.queryInventorySucceededEvent = null;
		GoogleIAB.billingSupportedEvent = null; GoogleIAB.billingNotSupportedEvent = null;
		Host.Log = Log = new StringWriter();
		Host.Hosts["api.example"] = "127.0.0.1:" + ClosedPort;   // no server: the request fails at once
		W = Scene.Build(new Options { Lang = lang, Save = Dir, Seed = seed, Server = url });
	}

	/// <summary>Writes stored values into the save file (before a start, or while paused).</summary>
	public void Seed(object save)
	{
		var f = Path.Combine(Dir, ES2.FileName);
		var d = File.Exists(f) ? JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, JsonElement>>(File.ReadAllText(f))
			: new System.Collections.Generic.Dictionary<string, JsonElement>();
		foreach (var p in save.GetType().GetProperties()) d[p.Name] = JsonSerializer.SerializeToElement(p.GetValue(save));
		File.WriteAllText(f, JsonSerializer.Serialize(d));
		File.SetLastWriteTimeUtc(f, DateTime.UtcNow.AddSeconds(1));   // the save system rereads a changed file
	}

	/// <summary>Starts the config server stand-in on a free loopback port with these answers; returns its URL.</summary>
	public static string InfoServer(Game owner, string answers)
	{
		int port = FreePort();
		var dll = Path.Combine(AppContext.BaseDirectory, "InfoServer.dll");
		var p = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", $"\"{dll}\" {port} {answers}")
			{ RedirectStandardOutput = true, UseShellExecute = false });
		owner.server = p;
		Assert.Contains("listening", p.StandardOutput.ReadLine());
		return "http://127.0.0.1:" + port + "/";
	}

	static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }
	static readonly int ClosedPort = FreePort();

	public GameObject Find(string path) => W.Find(path);
	public bool On(string path) { var o = W.Find(path); return o != null && o.activeInHierarchy; }
	public string Text(string path) => W.Find(path).GetComponent<Text>().text;
	public Button Button(string path) => W.Find(path).GetComponent<Button>();
	public void Do(params string[] commands) { foreach (var c in commands) W.Do(c); }
	public void Click(string path) => W.Do("click " + path);
	public void Wait(float s) => W.Wait(s);
	/// <summary>Log lines written since the last call.</summary>
	public string NewLog() { var s = Log.ToString(); Log.GetStringBuilder().Clear(); return s; }
	public int Count(string logged) { var s = Log.ToString(); int n = 0; for (int i = s.IndexOf(logged); i >= 0; i = s.IndexOf(logged, i + 1)) n++; return n; }
	public double Coins => double.Parse(Text("game/UI/Top/Coin"));
	/// <summary>A stored value of the save file.</summary>
	public T Stored<T>(string key) => ES2.Load<T>(key);

	public void Dispose()
	{
		if (server != null) { try { server.Kill(); server.WaitForExit(2000); } catch (Exception) { } server.Dispose(); }
		try { Directory.Delete(Dir, true); } catch (Exception) { }
	}
}
