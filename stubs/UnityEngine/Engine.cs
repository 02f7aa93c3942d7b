// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// The runtime behind Host: registries, life cycle, Instantiate, coroutines, triggers, end-of-frame Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static bool loading;
		internal static long frame;
		static double fixedAcc;
		static int colliderSeq;

		internal static void Reset()
		{
			// Like a scene unload: live scripts hear OnDisable first, so static subscriptions are let go.
			foreach (var m in scripts.ToArray()) Disable(m);
			// The old scene's objects then count as destroyed, so references kept in statics equal null.
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); scripts.Clear(); colliders.Clear(); pendingDestroy.Clear(); coroutines.Clear(); touching.Clear();
			loading = false; frame = 0; fixedAcc = 0;
		}

		// ---- message methods, looked up once per type (private ones too) ----
#pragma warning disable CS0649 // set by reflection
		internal sealed class Msgs { public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, OnApplicationPause, OnApplicationQuit, OnTriggerEnter2D; }
		static readonly Dictionary<Type, Msgs> msgCache = new Dictionary<Type, Msgs>();
		static Msgs MsgsOf(Type t)
		{
			if (msgCache.TryGetValue(t, out var m)) return m;
			m = new Msgs();
			foreach (var f in typeof(Msgs).GetFields()) f.SetValue(m, FindMethod(t, f.Name));
			return msgCache[t] = m;
		}
		static MethodInfo FindMethod(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) return mi;
			return null;
		}
		/// <summary>Calls a message; like Unity, an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour m, MethodInfo mi, object arg = null)
		{
			if (mi == null) return;
			try
			{
				var args = arg == null ? null : new[] { arg };
				if (mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) StartCoroutine(m, e);
			}
			catch (Exception ex) { Host.Log.WriteLine("[exception] " + ex); }
		}

		internal static void Disable(MonoBehaviour m) { if (m.enabledOn) { m.enabledOn = false; Call(m, m.msgs.OnDisable); } }

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour m) { m.msgs = MsgsOf(m.GetType()); scripts.Add(m); }
			else if (c is BoxCollider2D b) { b.seq = ++colliderSeq; colliders.Add(b); }
		}

		// ---- life cycle: Awake when first active in hierarchy, then OnEnable / OnDisable as the state changes ----
		internal static void UpdateState(Behaviour b)
		{
			if (b is BoxCollider2D box && !box.OnNow) DropPairs(box);
			if (!(b is MonoBehaviour m) || loading || m.destroyed || m.gameObject.template) return;
			var go = m.gameObject;
			if (!m.awoken)
			{
				if (!go.activeInHierarchy) return;
				m.awoken = true;
				Call(m, m.msgs.Awake);
				if (m.destroyed) return;
			}
			bool on = m.enabled && go.activeInHierarchy;
			if (on != m.enabledOn) { m.enabledOn = on; Call(m, on ? m.msgs.OnEnable : m.msgs.OnDisable); }
			if (!go.activeInHierarchy) StopCoroutines(m);
		}

		/// <summary>After an activity change: every behaviour of the hierarchy, parents first.</summary>
		internal static void Refresh(GameObject root)
		{
			if (loading || root.template) return;
			var list = new List<Behaviour>();
			void Collect(GameObject g) { foreach (var c in g.comps) if (c is Behaviour b) list.Add(b); foreach (var ch in g.transform.children) Collect(ch.gameObject); }
			Collect(root);
			foreach (var b in list) UpdateState(b);
		}

		/// <summary>EndScene: Awake + OnEnable per object in creation order.</summary>
		internal static void EndScene()
		{
			loading = false;
			foreach (var m in scripts.ToArray()) UpdateState(m);
		}

		// ---- Instantiate: a deep copy with references into the copied hierarchy pointed at the copies ----
		internal static Object Instantiate(Object original, Vector3 position)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var src = (GameObject)original;
			var copy = CopyTree(src, null, map);
			foreach (var v in map.Values) if (v is Component c && !(c is Transform)) RemapFields(c, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position;
			Refresh(copy);
			return copy;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = g;
			if (src.transform is RectTransform r) { g.transform.BecomeRect(); ((RectTransform)g.transform).sizeDelta = r.sizeDelta; }
			var t = g.transform;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (var c in src.comps)
			{
				if (c is Transform) continue;
				var cc = (Component)c.CloneRaw();
				cc.gameObject = g;
				if (cc is MonoBehaviour m) m.awoken = m.enabledOn = m.started = false;
				g.comps.Add(cc);
				map[c] = cc;
				Register(cc);
			}
			foreach (var ch in src.transform.children) CopyTree(ch.gameObject, t, map);
			return g;
		}
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		static void RemapFields(object o, Dictionary<object, object> map)
		{
			var type = o.GetType();
			if (!fieldCache.TryGetValue(type, out var fields))
			{
				fields = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.FieldType != typeof(string) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) fields.Add(f);
				fieldCache[type] = fields;
			}
			foreach (var f in fields) f.SetValue(o, Remap(f.GetValue(o), map));
		}
		/// <summary>Objects of the copied hierarchy become their copies; arrays and lists are new, remapped.</summary>
		static object Remap(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a when a.Rank == 1:
					var na = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Remap(e, map));
					return nl;
				case UI.Button.ButtonClickedEvent ev: return ev.Copy();
			}
			return v;
		}

		// ---- coroutines: yield return null (next frame) or a WWW (when done) ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			try { co.done = !co.routine.MoveNext(); }
			catch (Exception ex) { co.done = true; Host.Log.WriteLine("[exception] " + ex); }
			if (!co.done) { co.wait = co.routine.Current; co.frame = frame; }
		}
		internal static void StopCoroutines(MonoBehaviour m) { foreach (var c in coroutines) if (c.owner == m) c.done = true; }
		static void StepCoroutines()
		{
			if (coroutines.Count == 0) return;
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				// Any other yielded value, such as a WaitForSeconds or a nested Coroutine, resumes
				// on the next frame here; Unity would wait for it.
				if (co.wait is WWW w ? w.isDone : frame > co.frame) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the frame ----
		internal static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.timeD += dt;
			var snap = scripts.ToArray();
			foreach (var m in snap) Start(m);
			for (fixedAcc += dt; fixedAcc >= 0.02 - 1e-7; fixedAcc -= 0.02)
			{
				Time.deltaTime = 0.02f;
				foreach (var m in snap) if (m.enabledOn && !m.destroyed) Call(m, m.msgs.FixedUpdate);
			}
			Time.deltaTime = dt;
			foreach (var m in snap) if (m.enabledOn && !m.destroyed) { Start(m); Call(m, m.msgs.Update); }
			StepCoroutines();
			Triggers();
			while (pendingDestroy.Count > 0) DestroyPending();
			Input.EndFrame();
		}
		static void Start(MonoBehaviour m)
		{
			if (m.started || !m.enabledOn || m.destroyed) return;
			m.started = true;
			Call(m, m.msgs.Start);
		}

		internal static void Broadcast(Func<Msgs, MethodInfo> message, object arg)
		{
			foreach (var m in scripts.ToArray())
				if (m.awoken && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, message(m.msgs), arg);
		}

		// ---- 2D triggers: a sweep over the enabled boxes of active objects; new overlaps enter ----
		static void Triggers()
		{
			var boxes = new List<(BoxCollider2D c, float x0, float y0, float x1, float y1)>();
			foreach (var c in colliders)
			{
				if (!c.OnNow) continue;
				Vector3 s = c.transform.lossyScale, p = c.transform.position;
				float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y, hw = Math.Abs(c.size.x * s.x) / 2, hh = Math.Abs(c.size.y * s.y) / 2;
				boxes.Add((c, cx - hw, cy - hh, cx + hw, cy + hh));
			}
			boxes.Sort((a, b) => a.y0.CompareTo(b.y0));
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			var enters = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count && boxes[j].y0 <= boxes[i].y1; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					if (a.x0 > b.x1 || b.x0 > a.x1 || a.c.gameObject == b.c.gameObject) continue;
					var key = a.c.seq < b.c.seq ? (a.c, b.c) : (b.c, a.c);
					now.Add(key);
					if (!touching.Contains(key)) enters.Add(key);
				}
			touching = now;
			// Only OnTriggerEnter2D is sent; unlike Unity, this stub never sends OnTriggerStay2D
			// or OnTriggerExit2D.
			foreach (var (a, b) in enters) { SendTrigger(a, b); SendTrigger(b, a); }
		}
		static void SendTrigger(BoxCollider2D self, BoxCollider2D other)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			foreach (var c in self.gameObject.comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && m.msgs.OnTriggerEnter2D != null) Call(m, m.msgs.OnTriggerEnter2D, other);
		}
		internal static void DropPairs(BoxCollider2D c) { if (touching.Count > 0) touching.RemoveWhere(p => p.Item1 == c || p.Item2 == c); }

		// ---- end-of-frame Destroy ----
		static void DestroyPending()
		{
			var list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var o in list) Kill(o);
			objects.RemoveAll(g => g.destroyed);
			scripts.RemoveAll(m => m.destroyed);
			colliders.RemoveAll(c => c.destroyed);
		}
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
				foreach (var c in g.comps.ToArray()) KillComponent(c);
				g.destroyed = true;
				g.transform.parentT?.children.Remove(g.transform);
			}
			else if (o is Transform t) Kill(t.gameObject);
			else if (o is Component c) { KillComponent(c); c.gameObject.comps.Remove(c); }
			else o.destroyed = true;
		}
		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour m)
			{
				// Only OnDisable is sent here; Unity would also call OnDestroy, which this stub
				// never looks up.
				Disable(m);
				StopCoroutines(m);
			}
			c.destroyed = true;
			if (c is BoxCollider2D b) DropPairs(b);
		}
	}
}
