/*
 * Draws a special-game level map. Awake records each button's starting local position. initSpe
 * reads the current level, which defaults to 1, and marks the path lines up to it. It enables only
 * the current level's button, gives every button a sprite for done, current or locked, and scrolls
 * the view toward the current level. Reset works only while the saved reset counter is nonzero; it
 * sets the counter to 0 and the level back to 1, then redraws. initReset greys the reset button
 * when no resets are left.
 */
using UnityEngine;

public class DialogSpeGame : MonoBehaviour {
	public GameObject[] speLine;
	public Transform[] speButton;
	public Vector3[] posInit;
    public GameObject Scroll_ViewSpe;

	public UISprite buttonBg;
	public UILabel button;

	private int levelNum;
	private int levelLength;

	private void Awake(){
		// These positions are captured before any scrolling, so the scroll targets in initSpe use
		// the original layout.
		posInit=new Vector3[speButton.Length];
		for (int i=0; i<speButton.Length; i++) {
			posInit[i]=speButton[i].localPosition;
		}
	}


	public void initReset(){
		// speGameReset defaults to 1 when unset, so one reset is available at the start.
		if (GameData.GetGameData (DataName.speGameReset, 1) == 0) {
			buttonBg.color=Color.gray;
			button.color=Color.gray;
		} else {
			buttonBg.color=Color.white;
			button.color=Color.white;
		}
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.labelSpeReset.GetComponent<UILabel>().text = "Reset Times: " + GameData.GetGameData(DataName.speGameReset, 1) ;
	}

	public void Reset(){
		// With the counter at 0 nothing happens. Otherwise the counter is written as 0 rather than
		// decreased, so any count above zero drops straight to zero.
		if (GameData.GetGameData (DataName.speGameReset, 1) == 0) {
            return;
		}
		GameData.SetGameData (DataName.speGameReset, 0);
		GameData.SetGameData (DataName.speGameLevel, 1);
		initReset ();
		initSpe();
	}

	public void initSpe(){
		initReset ();
        levelNum = GameData.GetGameData(DataName.speGameLevel, 1);
        levelLength = speLine.Length;
		for (int i = 0; i < levelLength; i++) {          
			if(i<levelNum-1)
				speLine[i].GetComponent<UISprite>().spriteName="img_ditu_xian01";
			else
				speLine[i].GetComponent<UISprite>().spriteName="img_ditu_xian02";
		}
		// This loop and the next one reach index levelLength, so buttonSpeGame needs at least one
		// more entry than speLine.
		for (int i=0; i<=levelLength; i++) {
			// Only the current level's button (index levelNum-1) keeps its collider and scale
			// tween. The others lose both, and their scale is set back to 1 so a stopped tween
			// cannot leave them mid-scale.
			if(i!=levelNum-1){
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<BoxCollider>().enabled = true;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<BoxCollider>().enabled = false;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<TweenScale>().enabled = false;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].transform.localScale = Vector3.one;
			}else{
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<BoxCollider>().enabled = true;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<TweenScale>().enabled = true;
			}
		}
		for (int i = 0; i <= levelLength; i++) {
            UILabel label = MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].transform.FindChild("Label").GetComponent<UILabel>();
			label.text=(i+1).ToString();
			// An index at or above levelNum is locked, levelNum-1 is current, and lower indexes
			// are done. Every third button (labels 3, 6, 9…) uses separate art, and only the
			// locked ones among those are greyed.
			if(i>=levelNum){
				if(i%3==2)
				{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu04";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu04";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().defaultColor = Color.gray ;
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().color = Color.gray;
				}
				else{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu03";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu03";
				}
			}else if(i==levelNum-1){
				if(i%3==2)
				{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu02";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu02";
				}
				else{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu01";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu01";
				}
			}
			else{
				if(i%3==2)
				{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu05";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu05";
				}
				else{
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().spriteName = "bt_ditu_anniu01";
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UIButton>().normalSprite = "bt_ditu_anniu01";
				}
			}
            // Marks the sprite as changed so the new sprite name is redrawn.
            MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame[i].GetComponent<UISprite>().MarkAsChanged();
		}

		print (levelNum);
		// The target index is clamped to the range 4 to 11. For example, levelNum 3 becomes 5 and
		// then index 4, and levelNum 15 becomes 12 and then index 11, so posInit needs at least 12
		// entries.
		int temp = levelNum;
		if (temp < 5)
			temp = 5;
		else if (temp > 12)
			temp = 12;
		temp -= 1;
		float x = posInit [temp].x;
		// The panel moves left by x while clipOffset moves right by x. The clipping window stays
		// in place on screen, and the content inside it shifts.
		Scroll_ViewSpe.transform.localPosition = new Vector3 (-x, Scroll_ViewSpe.transform.localPosition.y, 0);
		Scroll_ViewSpe.GetComponent<UIPanel> ().clipOffset = new Vector2 (x, 0);

	}
}
