/*
 * While the game is not paused, each frame reshapes this transform at random based on the global
 * guntype. Values 2 and 4 set half scale and a random Z angle from 0 to 90. Value 1 sets a random
 * scale from 0.3 to 0.7 plus the angle, and 3 sets the angle only. Any other value leaves the
 * transform unchanged.
 */
using UnityEngine;

public class Ran : MonoBehaviour
{
	void Update () 
	{
		if(MonoInstance<GlobeScript>.instance.gameScene.isPause)
		{
			return;
		}
		if( MonoInstance<GlobeScript>.instance.guntype == 2 || MonoInstance<GlobeScript>.instance.guntype == 4 )
		{
			transform.localScale = Vector3.one * 0.5f;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,Random.Range(0f,90f));
		}
		else if(MonoInstance<GlobeScript>.instance.guntype == 1)
		{
			transform.localScale = Vector3.one * Random.Range(0.3f,0.7f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,Random.Range(0f,90f));
		}
		else if(MonoInstance<GlobeScript>.instance.guntype == 3)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,Random.Range(0f,90f));
		}
	}
}
