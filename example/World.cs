// The built scene and the host's frame loop: runs frames of 1/60 s and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public class World
	{
		public List<GameObject> Roots;
		public MainGame Main;
		public MainGameUI MainUI;
		public WindowUIMana Windows;
		public MainParameMana Params;
		public ParameMane Parame;
		public MyManager Units;
		public EnemyFloorManager Floors;
		public GameCamera Camera;
		public ZikkouSkillManager Skills;
		public KakeraParameMane Items;
		public ShopParameMane Shop;
		public AdsMana Ads;
		public StoreAndroidFunc Store;
		public KumoTakarabako CloudChest;
		public L L;
		/// <summary>Where the commands write (Debug.Log and the other logs go to Host.Log).</summary>
		public TextWriter Out = Host.Log;
		public bool Quit;

		const float Dt = 1f / 60f;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public void Wait(float seconds) => Host.Run(seconds);

		/// <summary>An object by path from a root ("game/UI/Bottom/HeroButton"); NAME#i is the i-th sibling of that
		/// name, clones match without "(Clone)". A first name that is no root is looked up anywhere (without #i an
		/// active match first).</summary>
		public GameObject Find(string path)
		{
			var parts = path.Trim('/').Split('/');
			var g = Pick(RootObjects(), parts[0]) ?? Pick(All(), parts[0]);
			for (int k = 1; g != null && k < parts.Length; k++) g = Pick(Children(g), parts[k]);
			return g;
		}
		static GameObject Pick(IEnumerable<GameObject> list, string part)
		{
			int h = part.LastIndexOf('#'), i = 0;
			bool numbered = h > 0 && int.TryParse(part.Substring(h + 1), out i);
			if (numbered) part = part.Substring(0, h); else i = 0;
			var m = list.Where(x => Base(x) == part || x.name == part).ToList();
			if (!numbered && m.Any(x => x.activeInHierarchy)) m = m.Where(x => x.activeInHierarchy).ToList();
			return m.Skip(i).FirstOrDefault();
		}
		static string Base(GameObject g) => g.name.EndsWith("(Clone)") ? g.name.Substring(0, g.name.Length - 7) : g.name;
		static IEnumerable<GameObject> Children(GameObject g) { foreach (Transform t in g.transform) yield return t.gameObject; }
		/// <summary>The scene's roots: the built ones and those the scripts made (floorObj, enemyObj, myObj, ...).</summary>
		public IEnumerable<GameObject> RootObjects()
		{
			var r = Roots.Where(x => x != null).ToList();
			foreach (var o in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			{
				var g = (GameObject)o;
				if (g.transform.parent == null && !r.Contains(g) && g.activeSelf && GameObject.Find(g.name) == g) r.Add(g);
			}
			return r;
		}
		IEnumerable<GameObject> All()
		{
			var st = new Stack<GameObject>(RootObjects().Reverse());
			while (st.Count > 0) { var g = st.Pop(); yield return g; foreach (var c in Children(g).Reverse()) st.Push(c); }
		}
		/// <summary>The path that Find takes back to this object.</summary>
		public string PathOf(GameObject g)
		{
			var s = "";
			for (var t = g.transform; t != null; t = t.parent)
			{
				var sib = t.parent == null ? RootObjects().ToList() : Children(t.parent.gameObject).ToList();
				var same = sib.Where(x => Base(x) == Base(t.gameObject)).ToList();
				var n = Base(t.gameObject) + (same.Count > 1 ? "#" + same.IndexOf(t.gameObject) : "");
				s = s == "" ? n : n + "/" + s;
			}
			return s;
		}

		/// <summary>Runs one command line; false once the application has quit.</summary>
		public bool Do(string line)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) return !Quit;
			Out.WriteLine("> " + line);
			var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float F(int i, float d = 0) => a.Length > i ? float.Parse(a[i], Inv) : d;
			try
			{
				switch (a[0])
				{
					case "wait": Wait(F(1)); break;
					case "tap": Drag(F(1), F(2), F(1), F(2), 0); break;
					case "drag": Drag(F(1), F(2), F(3), F(4), F(5, 0.5f)); break;
					case "click": Press(a, 0); break;
					case "hold": Press(a, F(2)); break;
					case "show": Show(a.Length > 1 ? Find(a[1]) : null, a.Length > 1); break;
					case "world": WorldState(); break;
					case "pause": Host.Pause(true); break;
					case "resume": Host.Pause(false); break;
					case "quit": Host.Quit(); Quit = true; break;
					default: Out.WriteLine("unknown command; commands: wait S, tap X Y, drag X1 Y1 X2 Y2 [S], click PATH, hold PATH S, show [PATH], world, pause, resume, quit"); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Out.WriteLine("bad arguments: " + line); }
			return !Quit;
		}

		/// <summary>Mouse press at (x1,y1), moved to (x2,y2) over s seconds, released. Over an open list the
		/// host's event system also tells the list's mask that the pointer entered (and left).</summary>
		public void Drag(float x1, float y1, float x2, float y2, float s)
		{
			var p = new Vector3(x1, y1);
			var mask = UIMouseOverHantei.IsMouseOver(p) ? ListMask() : null;
			if (mask != null) Host.PointerEnter(mask);
			Host.MouseDown(p);
			Host.Frame(Dt);
			int n = s > 0 ? Math.Max(1, (int)Math.Round(s / Dt)) : 0;
			for (int i = 1; i <= n; i++) { Host.MouseMove(new Vector3(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n)); Host.Frame(Dt); }
			Host.MouseUp(new Vector3(x2, y2));
			Host.Frame(Dt);
			if (mask != null) Host.PointerExit(mask);
		}
		GameObject ListMask()
		{
			foreach (var l in new[] { MainUI.heroList, MainUI.soldierList, MainUI.kakeraList, MainUI.shopList })
				if (l.activeInHierarchy) return l.transform.Find("Mask").gameObject;
			return null;
		}

		void Press(string[] a, float hold)
		{
			var g = a.Length > 1 ? Find(a[1]) : null;
			if (g == null) { Out.WriteLine("no object " + (a.Length > 1 ? a[1] : "")); return; }
			if (!g.activeInHierarchy) { Out.WriteLine("inactive: " + PathOf(g)); return; }
			Host.PointerDown(g);
			Host.Frame(Dt);
			if (hold > 0) Host.Run(hold);
			Host.PointerUp(g);
			Host.Frame(Dt);
		}

		/// <summary>Each active Text under g (everything when null) as "path: text", each active Button as "path [on]/[off]".</summary>
		public void Show(GameObject g, bool asked = false)
		{
			if (g == null && asked) { Out.WriteLine("no object"); return; }
			if (g != null && !g.activeInHierarchy) { Out.WriteLine(PathOf(g) + " (inactive)"); return; }
			int n = 0;
			foreach (var r in g != null ? new[] { g } : RootObjects().ToArray()) n += ShowTree(r);
			if (g != null && n == 0) Out.WriteLine(PathOf(g) + " (active)");
		}
		int ShowTree(GameObject g)
		{
			if (!g.activeInHierarchy) return 0;
			int n = 0;
			var t = g.GetComponent<Text>();
			if (t != null && t.enabled) { Out.WriteLine(PathOf(g) + ": " + (t.text ?? "").Replace("\n", "\\n")); n++; }
			var b = g.GetComponent<Button>();
			if (b != null && b.enabled) { Out.WriteLine(PathOf(g) + (b.interactable ? " [on]" : " [off]")); n++; }
			foreach (var c in Children(g).ToList()) n += ShowTree(c);
			return n;
		}

		/// <summary>Open floor range, best floor, camera y, live units and enemies per floor.</summary>
		public void WorldState()
		{
			Out.WriteLine(string.Format(Inv, "floors open {0}-{1} (sealed below {0}), best floor {2}, camera y {3:0.#}, coins {4}",
				Floors.activeFloorMin, Floors.activeFloorMax - 1, Units.bestFloor, Camera.transform.position.y, MainUI.Coin.text));
			var rows = new SortedDictionary<int, int[]>();
			int[] Row(int f) => rows.TryGetValue(f, out var r) ? r : rows[f] = new int[3];
			var my = GameObject.Find("myObj");
			if (my != null)
				foreach (Transform t in my.transform)
				{
					var m = t.GetComponent<My>();
					if (m != null && m.on && !m.dead) Row(m.currentFloorNum)[m.myID == -1 ? 0 : 1]++;
				}
			var en = GameObject.Find("enemyObj");
			if (en != null)
				foreach (Transform t in en.transform)
				{
					var e = t.GetComponent<Enemy>();
					if (e != null && !e.dead) Row((int)Math.Round(t.position.y / 128f))[2]++;
				}
			var cam = Main.gameCamera;
			foreach (var kv in rows)
			{
				float y = cam.WorldToScreenPoint(new Vector3(0, kv.Key * 128 + 30)).y;
				Out.WriteLine($"floor {kv.Key}: heroes {kv.Value[0]}, soldiers {kv.Value[1]}, enemies {kv.Value[2]}" + (y > 0 && y < Screen.height ? $" (tap y {y:0})" : ""));
			}
			if (CloudChest.on)
			{
				var p = cam.WorldToScreenPoint(CloudChest.transform.position);
				Out.WriteLine($"cloud chest at tap {p.x:0} {p.y:0}");
			}
		}
	}
}
