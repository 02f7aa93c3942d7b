// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// Time, Input, Screen, Application, Debug, Resources and their enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		public static float deltaTime { get; internal set; }
		public static float time => (float)timeD;
	}

	public enum TouchPhase { Began, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The mouse as the host sets it; button edges last one frame; no touches.</summary>
	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static int touchCount => 0;
		public static Touch[] touches => Array.Empty<Touch>();
		internal static void EndFrame() { down = up = false; }
		internal static void Reset() { down = up = false; mousePosition = Vector3.zero; }
	}

	public enum ScreenOrientation { Portrait = 1, AutoRotation = 5 }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 1200;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
		internal static void Reset() { width = 800; height = 1200; orientation = ScreenOrientation.Portrait; sleepTimeout = 0; }
	}

	public enum SystemLanguage { Chinese = 6, English = 10, Indonesian = 20, Japanese = 22, Korean = 23, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	/// <summary>Device settings the host chooses; OpenURL logs "[url] ...".</summary>
	public static class Application
	{
		public static SystemLanguage systemLanguage { get; set; }
		public static RuntimePlatform platform { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static string persistentDataPath { get; set; }
		public static void OpenURL(string url) => Host.Log.WriteLine("[url] " + url);
		internal static void Reset()
		{
			systemLanguage = SystemLanguage.Japanese;
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		}
		static Application() => Reset();
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Log.WriteLine(message);
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
		internal static void Reset() => cache.Clear();

		/// <summary>Art is missing: a template GameObject with a SpriteRenderer holding a blank sprite named after the path's last part.</summary>
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out var g) && g) return g;
			var name = path.Substring(path.LastIndexOf('/') + 1);
			g = new GameObject(name);
			g.AddComponent<SpriteRenderer>().sprite = Host.Sprite(name);
			Host.MakePrefab(g);
			return cache[path] = g;
		}

		/// <summary>Every object of the type, inactive ones and templates included (an array of that element type).</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var l = new List<Object>();
			foreach (var g in Engine.objects)
			{
				if (g.destroyed) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				else foreach (var c in g.comps) if (type.IsInstanceOfType(c)) l.Add(c);
			}
			var a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}
	}
}
