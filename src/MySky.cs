/*
 * Scrolls the main texture offset of the shared material along X, Y or both, at the set speeds. It
 * uses real time, so the scrolling continues while timeScale is zero. Each axis moves back by one
 * unit once it passes 1 or -1.
 */
using UnityEngine;


public class MySky : MonoBehaviour {
	
	public UVDirection uvDirection =  UVDirection.XY;				//那个方向
	
	public float xSpeed;											//x轴移动方向
	public float ySpeed;											//y轴移动方向
	
	private Material materail;										//材质
	
	private float preRealTime;

	// Use this for initialization
	void Start () {
		// sharedMaterial, so every renderer using this material scrolls together.
		materail = renderer.sharedMaterial;
	}
	
	void OnEnable()
	{
		// Resetting here keeps the first frame after re-enabling from jumping by all the time
		// spent disabled.
		preRealTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		float delta = Time.realtimeSinceStartup - preRealTime;
		preRealTime = Time.realtimeSinceStartup;
		switch(uvDirection)
		{
			case UVDirection.X:
				//x轴移动
				float tempx = materail.mainTextureOffset.x + xSpeed * delta;
				// For example, 0.98 + 0.05 gives 1.03, which becomes 0.03.
				if( tempx > 1 )//超出边界
				{
					tempx -= 1;
				}
				else if( tempx < -1 )//超出边界
				{
					tempx += 1;
				}
				materail.mainTextureOffset = new Vector2(tempx,materail.mainTextureOffset.y);//重新定义材质offset.x
				break;
			case UVDirection.Y:
				//y轴移动
				float tempy = materail.mainTextureOffset.y + ySpeed * delta;
				if( tempy > 1 )
				{
					tempy -= 1;
				}
				else if( tempy < -1 )
				{
					tempy += 1;
				}
				materail.mainTextureOffset = new Vector2(materail.mainTextureOffset.x,tempy);
				break;
			case UVDirection.XY:
				//x轴移动
				tempx = materail.mainTextureOffset.x + xSpeed * delta;
				if( tempx > 1 )
				{
					tempx -= 1;
				}
				else if( tempx < -1 )
				{
					tempx += 1;
				}
				//y轴移动
				tempy = materail.mainTextureOffset.y + ySpeed * delta;
				if( tempy > 1 )
				{
					tempy -= 1;
				}
				else if( tempy < -1 )
				{
					tempy += 1;
				}
				materail.mainTextureOffset = new Vector2(tempx,tempy);
				break;
		}
	}
}
