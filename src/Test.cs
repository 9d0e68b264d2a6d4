/*
 * On start, logs every active GameObject that has a UISprite, with its atlas and depth, and every
 * one that has a UILabel, with its depth.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public float testTime;
	public float speed;

	void Start () 
	{
		GameObject[] all = (GameObject[])FindObjectsOfType(typeof(GameObject));
		for(int i = 0; i < all.Length; i++)
		{
			if(all[i].GetComponent<UISprite>() != null)
			{
				print(all[i].name + " " + all[i].GetComponent<UISprite>().atlas + ":" + all[i].GetComponent<UISprite>().depth);
			}
	
			if(all[i].GetComponent<UILabel>() != null)
			{
				print(all[i].name + " base:" + all[i].GetComponent<UILabel>().depth);
			}
		}
	}
	
	void Update () 
	{
	}
}
