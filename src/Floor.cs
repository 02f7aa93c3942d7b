using UnityEngine;

public class Floor:MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Disables itself on its first frame, so Update never runs.
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
