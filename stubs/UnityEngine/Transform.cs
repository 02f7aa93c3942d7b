// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// Transform and RectTransform: a hierarchy with positions and scales, no rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>world position = parent world + parent lossyScale * localPosition.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
			set => localPosition = parentT == null ? value : Div(value - parentT.position, parentT.lossyScale);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Transform parent { get => parentT; set => SetParent(value); }
		/// <summary>Keeps the world position and the world scale, as Unity does.</summary>
		public void SetParent(Transform p)
		{
			if (ReferenceEquals(p, parentT)) return;
			Vector3 pos = position, scale = lossyScale;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			localScale = p == null ? scale : Div(scale, p.lossyScale);
			position = pos;
			Engine.Refresh(gameObject);
		}

		public int childCount => children.Count;
		/// <summary>A child by name, or a path "a/b" of descendants; inactive ones included.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				var next = t.children.Find(c => c.gameObject.name == part);
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

		/// <summary>UI objects carry a RectTransform in place of the Transform.</summary>
		internal void BecomeRect()
		{
			if (this is RectTransform) return;
			var r = new RectTransform { gameObject = gameObject, parentT = parentT, children = children, localPosition = localPosition, localScale = localScale };
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			foreach (var c in children) c.parentT = r;
			gameObject.comps[0] = r;
			gameObject.transform = r;
			destroyed = true;
		}
	}

	/// <summary>Pivot in the middle; rect is sizeDelta around it (anchors are not modelled).</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
