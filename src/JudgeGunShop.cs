/*
 * Once this object has held more than one child for over four seconds of real time, it destroys
 * every child except the menu UI's gunShowNow. The timer resets at one child or fewer.
 */
using UnityEngine;

public class JudgeGunShop : MonoBehaviour {
	float timeFlag = 0f;
	void Update () {
		
		if (transform.childCount > 1)
		{
			timeFlag += RealTime.deltaTime;
			if(timeFlag>4.0f)
			{
				if (GlobeMenu.instance != null && GlobeMenu.instance.UI.gunShowNow != null)
				{
					for (int i = 0; i < transform.childCount; i ++)
					{
						if (transform.GetChild(i).gameObject != GlobeMenu.instance.UI.gunShowNow)
						{
							Destroy (transform.GetChild(i).gameObject);
						}
					}
				}
			}
		}else
		{
			timeFlag = 0;
		}
	}
}
