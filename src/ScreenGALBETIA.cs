/*
 * Makes ScreenSetting active, reads its width, and stores half of the amount beyond 800 units in
 * marginW (0 if narrower). It then destroys ScreenSetting, so marginW keeps only that one
 * measurement. For example, a width of 1000 gives marginW 100.
 */
using UnityEngine;

public class ScreenGALBETIA : MonoBehaviour
{
		public RectTransform ScreenSetting;
		public float marginW = 0;
		
		private float baseWidth = 800;
		
		// Use this for initialization
		void Start ()
		{
				ScreenSetting.gameObject.SetActive (true);
				marginW = ScreenSetting.sizeDelta.x - baseWidth;
				if (marginW < 0) {
						marginW = 0;
				}
				marginW /= 2;
				
				
				Destroy (ScreenSetting.gameObject);
			
		}


}
