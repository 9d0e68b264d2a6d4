/*
 * init toggles the light once, waits time seconds of scaled frame time, then deactivates the
 * GameObject and turns the light off. The loop breaks after one pass, so each init gives a single
 * flash.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (Light))]
public class WFX_LightFlicker : MonoBehaviour {
	
	float timer;
	
	public float time = 0.05f;	
	
	void Start () 
	{
		init();
	}

	public void init()
	{
		gameObject.active = true;
		
	    timer = time;
	    StartCoroutine("Flicker");
	}
	
	IEnumerator Flicker () 
	{
		while(true)
		{
			light.enabled = !light.enabled;
			do
			{
				timer -= Time.deltaTime;
				yield return null;
			}
			while(timer > 0);
			timer = time;
			break;
		}
		gameObject.active = false;
		light.enabled = false;
	}
}
