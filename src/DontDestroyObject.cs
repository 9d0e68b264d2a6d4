/*
 * Keeps one persistent instance per T. The static constructor builds a GameObject that survives
 * scene loads and carries T. Awake warns on extra copies, and OnDestroy clears the slot.
 */
using UnityEngine;

public class DontDestroyObject<T> : MonoBehaviour where T : DontDestroyObject<T>
{
	public static T instance;		//instance
	
	static DontDestroyObject()
    {
        GameObject obj = new GameObject("Globa");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<T>();
    }
	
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
