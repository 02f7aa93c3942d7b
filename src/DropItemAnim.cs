/*
 * Makes an object hop up and down in repeated bursts. Mode 0 runs a sine-based hop of up to 7
 * units above the position recorded on the first hop, and switches to mode 1 after half a second.
 * Mode 1 waits 0.7 seconds, then restarts mode 0. Because time starts at -1, the first hop begins
 * one second after updates start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropItemAnim : MonoBehaviour {
		
		private float time = -1.0f;
		private int mode = 0;
		private float waitTime = 0;
		private Vector3 basePos;
		private bool posSaved;
	void Update () {
				
				if(mode == 0){
						time += Time.deltaTime;
			
						if(time >= 0){
							if(!posSaved){
									basePos = transform.position;		
									posSaved = true;
							}
							Vector3 pos = transform.position;	
							
							float hop = (Mathf.Sin(time*10f)+1f)*0.5f;
							hop = hop*hop*hop*0.5f+hop*0.5f;
							if(hop < 0.15f){
									hop = 0;
							}
							if(time >= 0.5f){
									mode = 1;
							}
				
							pos.y = basePos.y + hop*7f;
				
							transform.position = pos;
						}
						
				}
				else{
						waitTime += Time.deltaTime;
						if(waitTime >= 0.7f){
								waitTime = 0;
								mode = 0;
								time = 0;
						}
				}
				
				
	}
}
