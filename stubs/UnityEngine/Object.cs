// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// The object model: Object (destroyed == null), GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, null) ? Dead(b) : ReferenceEquals(b, null) ? Dead(a) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives only the name, unlike Unity, which appends the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;
		internal Object CloneRaw() => (Object)MemberwiseClone();

		/// <summary>Destroyed at the end of the frame; from then on it equals null.</summary>
		public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
		/// <summary>A deep copy of the hierarchy, a live scene object at position (no parent).</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, template;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.objects.Add(this);
		}

				public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		internal Component AddComponent(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t))
			{
				if (t == typeof(RectTransform) && !(transform is RectTransform)) transform.BecomeRect();
				return transform;
			}
			if (typeof(UI.Graphic).IsAssignableFrom(t) || typeof(UI.Selectable).IsAssignableFrom(t)) transform.BecomeRect();
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			Engine.Register(c);
			if (c is Behaviour b) Engine.UpdateState(b);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		/// <summary>An active scene object by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (var g in Engine.objects) if (g.Live && g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal bool Live => !destroyed && !template;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set { if (on == value) return; on = value; Engine.UpdateState(this); } }
		internal bool ActiveAndEnabled => on && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledOn, started;
		internal Engine.Msgs msgs;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal long frame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
