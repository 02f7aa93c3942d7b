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

	public Game() { Dir = Path.Combine(Path.GetTempPath(), "tower-tests", Guid.NewGuid().ToString("N")); Directory.CreateDirectory(Dir); }

	/// <summary>Hero and skill levels for the heroSkillLV save key: the hero at 1, the given ids at their levels.</summary>
	public static int[] SkillLv(params (int id, int lv)[] s) { var a = new int[13]; a[0] = 1; foreach (var (id, lv) in s) a[id] = lv; return a; }

	/// <summary>Builds the scene in a new save folder (seeded with the stored values of save, an object whose
	/// properties are ES2 keys), then runs wait seconds of game time (3 s: past the staged start-up).</summary>
	public static Game Start(string lang = "ja", object save = null, float wait = 3) => new Game().Open(lang, save, wait);

	/// <summary>A launch on this save folder (a relaunch drops the old scene, as when the app is killed).
	/// Without a server URL the config host points at a closed loopback port.</summary>
	public Game Open(string lang = "ja", object save = null, float wait = 3, string server = null, int seed = 1)
	{
		if (save != null) Seed(save);
		Host.Log = Log = new StringWriter();
		W = Scene.Build(new Options { Lang = lang, Save = Dir, Seed = seed, Server = server ?? "http://127.0.0.1:" + ClosedPort + "/" });
		W.Wait(wait);
		return this;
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

	/// <summary>Runs frames while real time passes (for answers from other threads) until cond holds or 10 s pass.</summary>
	public bool Until(Func<bool> cond)
	{
		for (var t = Stopwatch.StartNew(); t.ElapsedMilliseconds < 10000; System.Threading.Thread.Sleep(10)) { if (cond()) return true; Host.Frame(); }
		return cond();
	}

	/// <summary>Runs game time in steps until cond holds, at most max seconds.</summary>
	public bool WaitFor(Func<bool> cond, float max, float step = 1)
	{
		for (float t = 0; t < max && !cond(); t += step) W.Wait(step);
		return cond();
	}

	/// <summary>Waits for the failed config request's offline defaults, so they can't override values a test sets.</summary>
	public void Offline() => Assert.True(Until(() => Log.ToString().Contains("WWW Error")));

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
	public T Stored<T>(string key) => ES2.Exists(key) ? ES2.Load<T>(key) : default;
	/// <summary>Interstitials shown so far.</summary>
	public int Ads => Log.ToString().Split('\n').Count(l => l.Trim() == "[ad] show default");

	public void Dispose()
	{
		if (server != null) { try { server.Kill(); server.WaitForExit(2000); } catch (Exception) { } server.Dispose(); }
		try { Directory.Delete(Dir, true); } catch (Exception) { }
	}
}
