/*
 * Scene singleton per T. Awake claims instance or warns about a second copy, and OnDestroy frees
 * the slot only when this copy holds it.
 */
using UnityEngine;

public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
	public static T instance;

	public void Awake()
	{
		if(instance != null && instance != this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
		}
		else
		{
			instance = this as T;
		}
	}
	
	public void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}
}
