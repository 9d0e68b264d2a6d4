using UnityEngine;

public class Follow : MonoBehaviour 
{
	public Transform ts;							//追踪目标
	private Vector3 pos;
	
	void Awake () 
	{
		// The offset is captured once in Awake, so ts must already be assigned here.
		pos = transform.position - ts.position;     //此时二物体间距离
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = ts.position + pos;		//保持相同距离
	}
}
