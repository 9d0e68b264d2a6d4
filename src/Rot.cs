/*
 * Spins the object about its local Z axis at speed degrees per second of scaled time.
 */
using UnityEngine;

public class Rot : MonoBehaviour {
	
	public int speed;

	void Update () 
	{
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
