// Stand-in for the TweenSXY tween (scales a GameObject's x and y). Written from the scripts' calls:
// TweenSXY.Add(go, duration, to).From(x).Delay(d) adds this component, which waits d seconds of game
// time, scales x and y linearly from x to `to` over `duration` in its Update, then removes itself.
using UnityEngine;

public class TweenSXY : MonoBehaviour
{
	float duration, from, to, delay, time;

	public static TweenSXY Add(GameObject g, float duration, float to)
	{
		TweenSXY t = g.AddComponent<TweenSXY>();
		t.duration = duration;
		t.to = to;
		return t;
	}

	public TweenSXY From(float x) { from = x; return this; }

	public TweenSXY Delay(float d) { delay = d; return this; }

	void Update()
	{
		time += Time.deltaTime;
		if (time < delay) return;
		float r = duration > 0 ? System.Math.Min(1f, (time - delay) / duration) : 1f;
		float s = from + (to - from) * r;
		Vector3 v = transform.localScale;
		transform.localScale = new Vector3(s, s, v.z);
		if (r >= 1f) Destroy(this);
	}
}
