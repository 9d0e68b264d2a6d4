/*
 * Holds a bullet object with a time and velocity, and toggles or reads its active state.
 */
using UnityEngine;

public class Bullet{
	public GameObject bu;
	public float time;
	public Vector3 velocity;
	
	public void show(){
		bu.SetActiveRecursively(true);
	}
	
	public void hide(){
		bu.SetActiveRecursively(false);
	}
	
	public bool isAlive(){
		return bu.active;
	}
}
