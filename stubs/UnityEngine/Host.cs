// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// Host: what the Unity player does around the scripts (scene load, frames, input, pause/quit, data tables).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public static TextWriter Log { get; set; } = Console.Out;
		public static string DataFolder { get; } = Path.Combine(AppContext.BaseDirectory, "data");
		public static Dictionary<string, string> Hosts { get; } = new Dictionary<string, string>();

		/// <summary>A fresh empty scene; time, input, screen, application settings and Random back to their defaults.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.timeD = 0; Time.deltaTime = 0;
			Input.Reset(); Screen.Reset(); Application.Reset(); Resources.Reset();
			// Unity seeds Random from an arbitrary value at startup, but each Reset here seeds it
			// with 0, so runs repeat the same numbers.
			Random.InitState(0);
			pressed = null;
		}

		/// <summary>Objects made until EndScene get no Awake/OnEnable; EndScene runs them in creation order.</summary>
		public static void BeginScene() => Engine.loading = true;
		public static void EndScene() => Engine.EndScene();

		/// <summary>Takes the object and its hierarchy out of the scene: a template for Instantiate.</summary>
		public static void MakePrefab(GameObject go)
		{
			void Mark(GameObject g)
			{
				foreach (var c in g.comps) if (c is MonoBehaviour m) Engine.Disable(m);
				g.template = true;
				foreach (var ch in g.transform.children) Mark(ch.gameObject);
			}
			Mark(go);
			go.transform.SetParent(null);
		}

		/// <summary>
		/// Each frame advances by a fixed dt (1/60 s by default), while Unity's deltaTime follows
		/// the real time that has elapsed.
		/// </summary>
		public static void Frame(float dt = 1f / 60f) => Engine.Frame(dt);
		public static void Run(float seconds)
		{
			for (double end = Time.timeD + seconds - 1e-6; Time.timeD < end;) Frame();
		}
		public static void Pause(bool paused) => Engine.Broadcast(m => m.OnApplicationPause, paused);
		public static void Quit() => Engine.Broadcast(m => m.OnApplicationQuit, null);

		// ---- mouse (screen pixels, origin bottom left) ----
		public static void MouseDown(Vector3 px) { Input.mousePosition = px; Input.down = true; }
		public static void MouseMove(Vector3 px) => Input.mousePosition = px;
		public static void MouseUp(Vector3 px) { Input.mousePosition = px; Input.up = true; }

		// ---- a press on a UI object, routed like the event system does ----
		static GameObject pressed;
		public static void PointerDown(GameObject ui)
		{
			var hit = Hit(ui);
			pressed = Handler<IPointerDownHandler>(hit);
			Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(new PointerEventData()));
			pressed ??= Handler<IPointerClickHandler>(hit);
		}
		public static void PointerUp(GameObject ui)
		{
			var p = pressed;
			pressed = null;
			if (p == null) return;
			Send<IPointerUpHandler>(p, h => h.OnPointerUp(new PointerEventData()));
			if (Handler<IPointerClickHandler>(Hit(ui)) == p) Send<IPointerClickHandler>(p, h => h.OnPointerClick(new PointerEventData()));
		}
		public static void PointerEnter(GameObject ui) => Bubble<IPointerEnterHandler>(ui, h => h.OnPointerEnter(new PointerEventData()));
		public static void PointerExit(GameObject ui) => Bubble<IPointerExitHandler>(ui, h => h.OnPointerExit(new PointerEventData()));
		/// <summary>
		/// Enter and exit go to the hit object and every ancestor above it, while Unity stops at
		/// the nearest ancestor shared with the object that was hovered before.
		/// </summary>
		static void Bubble<T>(GameObject ui, Action<T> call) { for (var g = Hit(ui); g != null; g = g.transform.parent?.gameObject) Send(g, call); }

		/// <summary>The object the press lands on: ui, or its nearest parent whose raycast filters accept it.</summary>
		static GameObject Hit(GameObject ui)
		{
			if (ui == null || !ui.activeInHierarchy) return null;
			for (var g = ui; g != null; g = g.transform.parent?.gameObject)
			{
				bool refused = false;
				foreach (var c in g.comps)
					if (c is ICanvasRaycastFilter f && (!(c is Behaviour b) || b.ActiveAndEnabled) && !f.IsRaycastLocationValid(ui.transform.position, null)) refused = true;
				if (!refused) return g;
			}
			return null;
		}
		static bool Takes<T>(Component c) => c is T && (!(c is Behaviour b) || b.ActiveAndEnabled);
		static GameObject Handler<T>(GameObject g)
		{
			for (; g != null; g = g.transform.parent?.gameObject)
				foreach (var c in g.comps) if (Takes<T>(c)) return g;
			return null;
		}
		static void Send<T>(GameObject g, Action<T> call)
		{
			if (g == null) return;
			foreach (var c in g.comps.ToArray())
				if (Takes<T>(c))
					try { call((T)(object)c); } catch (Exception ex) { Log.WriteLine("[exception] " + ex); }
		}

		/// <summary>A blank placeholder sprite (size in world units).</summary>
		public static Sprite Sprite(string name) => new Sprite { name = name, size = new Vector2(64, 64) };

		// ---- data tables: data/<T>.csv, or data/<T>.<n>.csv per sheet ----
		public static T LoadTable<T>() where T : ScriptableObject
		{
			// Unity loads a ScriptableObject from a serialized asset, but here each public List
			// field of the table is filled from CSV files in DataFolder.
			var table = (T)Activator.CreateInstance(typeof(T), true);
			table.name = typeof(T).Name;
			foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var x = ListItem(f.FieldType);
				if (x == null) continue;
				var list = (IList)Activator.CreateInstance(f.FieldType);
				f.SetValue(table, list);
				var rowsField = Array.Find(x.GetFields(BindingFlags.Public | BindingFlags.Instance), g => ListItem(g.FieldType) != null);
				if (rowsField == null) { ReadCsv(Path.Combine(DataFolder, table.name + ".csv"), x, list); continue; }
				for (int n = 0; File.Exists(Path.Combine(DataFolder, $"{table.name}.{n}.csv")); n++)
				{
					var sheet = Activator.CreateInstance(x, true);
					x.GetField("name")?.SetValue(sheet, n.ToString());
					var rows = (IList)Activator.CreateInstance(rowsField.FieldType);
					rowsField.SetValue(sheet, rows);
					ReadCsv(Path.Combine(DataFolder, $"{table.name}.{n}.csv"), ListItem(rowsField.FieldType), rows);
					list.Add(sheet);
				}
			}
			return table;
		}
		static Type ListItem(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static void ReadCsv(string path, Type rowType, IList into)
		{
			var records = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
			if (records.Count == 0) return;
			var cols = records[0].ConvertAll(h => rowType.GetField(h.Trim(), BindingFlags.Public | BindingFlags.Instance));
			for (int r = 1; r < records.Count; r++)
			{
				var row = Activator.CreateInstance(rowType, true);
				for (int i = 0; i < cols.Count && i < records[r].Count; i++)
					if (cols[i] != null) cols[i].SetValue(row, Convert(records[r][i], cols[i].FieldType));
				into.Add(row);
			}
		}
		static object Convert(string s, Type t)
		{
			var inv = CultureInfo.InvariantCulture;
			if (t == typeof(string)) return s;
			s = s.Trim();
			if (t == typeof(int)) return s == "" ? 0 : int.Parse(s, inv);
			if (t == typeof(float)) return s == "" ? 0f : float.Parse(s, inv);
			if (t == typeof(double)) return s == "" ? 0d : double.Parse(s, inv);
			throw new NotSupportedException("CSV field type " + t);
		}
		/// <summary>RFC 4180: quoted cells with "" escapes, commas and newlines inside quotes. Blank lines are skipped.</summary>
		static List<List<string>> ParseCsv(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var cell = new StringBuilder();
			bool quoted = false, any = false;
			if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"') cell.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else quoted = false;
				}
				else if (c == '"') quoted = any = true;
				else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); any = true; }
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					if (any || cell.Length > 0) { row.Add(cell.ToString()); rows.Add(row); }
					row = new List<string>(); cell.Clear(); any = false;
				}
				else cell.Append(c);
			}
			if (any || cell.Length > 0) { row.Add(cell.ToString()); rows.Add(row); }
			return rows;
		}
	}
}
