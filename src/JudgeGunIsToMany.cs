/*
 * Once this object has held more than two children for over four seconds of real time, it destroys
 * every child except ts and the menu UI's gunMainNow. The timer resets when the count falls to
 * two.
 */
using UnityEngine;

public class JudgeGunIsToMany : MonoBehaviour
{
	public GameObject ts;
	float timeFlag = 0f;
	void Update ()
	{
		if (transform.childCount > 2)
		{
			timeFlag += RealTime.deltaTime;
			if(timeFlag>4.0f)
			{
				if (GlobeMenu.instance != null && GlobeMenu.instance.UI.gunMainNow != null)
				{
					for (int i = 0; i < transform.childCount; i ++)
					{
						if(transform.GetChild(i).gameObject==ts)
						{
							continue;
						}
						if (transform.GetChild(i).gameObject != GlobeMenu.instance.UI.gunMainNow)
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
