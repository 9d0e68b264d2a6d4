/*
 * Runs an in-game booster tutorial. Start marks the level4 guide as seen, adds two of item 4004 to
 * saved data and to the play UI, then frames the highlight through init.
 */
using UnityEngine;

public class DialogGuideGame : MonoBehaviour {

	public UISprite spriteL;
	public UISprite spriteR;
	public UISprite spriteU;
	public UISprite spriteD;
	public GameObject bg;
	public GameObject labelText;
	public GameObject hand;
	float sx;
	public int step=0;
	int x;
	int y;
	int z;
	int w;
	
	
	private void Start () {
		GameData.SetGameData(DataName.guide+"level4",1);
		int infiniteNum = GameData.GetGameData(DataName.propsNum+"4004",0);
		GameData.SetGameData(DataName.propsNum+"4004",infiniteNum+2);
		// Play UI slot 3 shows item 4004 and is set directly to the new total.
		MonoInstance<GlobeScript>.instance.UIplay.setPropsNum(3,infiniteNum+2);
		init();
	}

	/// <summary>
	/// Same layout arithmetic as DialogGuide.initRect; init's values leave a 65-unit wide opening
	/// starting at x 485.
	/// </summary>
	public void initRect(int x,int y,int z,int w){
		sx = (float) Screen.width * 480f / 800 / Screen.height;//sx 可能小于1 或者大于1
		spriteD.SetDimensions(
			(int)(800 * sx),
			y*2);
		spriteU.bottomAnchor.absolute = w;
		spriteL.rightAnchor.absolute = (int)(x * sx);
		spriteR.leftAnchor.absolute = -(int)((800 - x - z) * sx);
	}
	
	public void init(){
		labelText.GetComponent<UILabel>().text = "Let's try the booster, tap the unlimited bullet!";
		initRect(485,10,65,65);
	}
}
