using UnityEngine;


/// <summary>
/// No behaviour, and ui is never assigned.
/// </summary>
public class Test1 : MonoBehaviour {
	
	private UISprite ui;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
