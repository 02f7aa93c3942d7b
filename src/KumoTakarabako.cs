/*
 * Shows a chest that drops from 2000 units above the camera, bobs in place, and calls
 * windowUIMana.dougaWindowStart when a click lands within 35 units of it.
 */
using UnityEngine;

public class KumoTakarabako : MonoBehaviour 
{
	public GameCamera gameCamera;
	public WindowUIMana windowUIMana;
	public bool on;
	
	float dropY;
	float tx,ty;
	float setTime;
	void Awake()
	{
		gameObject.SetActive(false);
		on=false;
	}
	
	public void setAoTkarabako()
	{
		setTime=0f;
		tx=UnityEngine.Random.Range(-220,-150);
		ty=UnityEngine.Random.Range(-40,60);
		
		dropY=2000;
		on=true;
		gameObject.SetActive(true);
	}
	
	void Update () 
	{
		Vector3 setPos = gameCamera.transform.position;
		setPos.x=tx;
		setPos.y+=dropY+ty+Mathf.Sin(setTime*0.6f)*50;
		if(dropY>0f)
		{
			// Each frame keeps 95% of the drop minus 1, so the fall slows and stops at exactly 0.
			dropY*=0.95f;
			dropY-=1f;
			if(dropY<0f){dropY=0f;}
		}
		
		setPos.z=0;
		transform.position=setPos;
		setTime+=Time.deltaTime;
	}
	
	public void setMpos(Vector3 pos)
	{
		float d=Vector3.Distance(pos,transform.position);
		if(d<35f)
		{
			gameObject.SetActive(false);
			on=false;
			windowUIMana.dougaWindowStart();
			SE.ok();
		}
	}
}
