/*
 * Widens a UI element in Awake to fit the screen's aspect compared with an 800x480 layout. The ad
 * setting picks what gets multiplied: the transform scale, the sprite width, the panel rect, the
 * grid cell width or the tween's x endpoints. The local x position is scaled for every setting.
 */
using UnityEngine;

public class AdjustPositionX : MonoBehaviour {

	private UISprite uiSprite;
	private UIPanel uiPanel;
	private UIGrid uiGrid;
	
	
	public AdjustType ad = AdjustType.none;
	
	private float sx;

	void Awake () 
	{
		uiSprite = GetComponent<UISprite>();
		uiPanel = GetComponent<UIPanel>();
		uiGrid = GetComponent<UIGrid>();
		
		// Ratio of the screen aspect to 800/480. On 1280x720, 1280 * 480 / 800 = 768, and 768 /
		// 720 gives about 1.067.
		sx = Screen.width * 480 / 800.0f / Screen.height;
		
		if(ad == AdjustType.adjustScale)
		{
			transform.localScale = new Vector3(sx,1,1);
		}
		else if(ad == AdjustType.adjustSprite)
		{
			uiSprite.SetDimensions((int)(uiSprite.width * sx), uiSprite.height);
		}
		else if(ad == AdjustType.adjustPanel)
		{
			uiPanel.SetRect(0,0,uiPanel.GetViewSize().x * sx,uiPanel.GetViewSize().y);
		}
		else if(ad == AdjustType.adjustGird)
		{
			uiGrid.cellWidth = uiGrid.cellWidth * sx;	
		}
		else if(ad == AdjustType.adjustTweenPosition)
		{
			Vector3 from = GetComponent<TweenPosition>().from;
			GetComponent<TweenPosition>().from = new Vector3(from.x * sx,from.y,from.z);
			
			Vector3 to = GetComponent<TweenPosition>().to;
			GetComponent<TweenPosition>().to = new Vector3(to.x * sx,to.y,to.z);
		}
		
		transform.localPosition = new Vector3(transform.localPosition.x * sx,transform.localPosition.y,transform.localPosition.z);
	}
}
