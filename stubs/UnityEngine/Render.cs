// Stands in for the Unity engine: a plain stand-in so the game's scripts run headless.
// Camera, sprites, assets, audio and 2D box colliders.
namespace UnityEngine
{
	/// <summary>An orthographic camera at its transform on a Screen.width x Screen.height screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		float HalfW => orthographicSize * Screen.width / Screen.height;
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfW, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / (2 * HalfW) + 0.5f, (w.y - c.y) / (2 * orthographicSize) + 0.5f, w.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	/// <summary>Art is absent: a sprite is a name and a size in world units.</summary>
	public class Sprite : Object
	{
		internal Vector2 size;
	}
	public class Texture : Object { }
	public class Font : Object { }
	public class GUIStyle { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public bool enabled { get; set; } = true;
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		/// <summary>The sprite's box around the position, scaled by lossyScale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, z = sprite == null ? Vector3.zero : (Vector3)sprite.size;
				return new Bounds { size = new Vector3(System.Math.Abs(z.x * s.x), System.Math.Abs(z.y * s.y), 0) };
			}
		}
	}

	/// <summary>PlayOneShot logs "[se] clip" when the source is enabled and its object active.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && gameObject.activeInHierarchy && clip != null) Host.Log.WriteLine("[se] " + clip.name);
		}
	}

	public class Collider2D : Behaviour { }

	/// <summary>A box of size around offset, scaled by lossyScale; see Engine for the trigger pass.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
		public Vector2 offset { get; set; }
		internal int seq;
		internal bool OnNow => enabled && !destroyed && gameObject.Live && gameObject.activeInHierarchy;
	}
}
