/*
 * In Awake, turns off the object's TrailRenderer when GlobalDefine.IsSmallPhone reports true.
 */
using UnityEngine;

public class TrailRenderEnabler : MonoBehaviour {
	
	void Awake () 
	{
		if(GlobalDefine.IsSmallPhone())
		{
			TrailRenderer trail = (TrailRenderer)GetComponent(typeof(TrailRenderer));
			trail.enabled = false;
		}
	}
}
