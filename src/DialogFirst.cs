/*
 * Swaps the menu between this dialog and the main menu objects. initDialog sets the shared
 * background sprite, hides objInMain and shows this dialog, while hide restores the other
 * background sprite and objects and hides the dialog.
 */
using UnityEngine;

public class DialogFirst : MonoBehaviour,DialogBase {

	public GameObject[] objInMain;
	public GameObject ButtonPlay;
	public GameObject ButtonMoreGames;
	public GameObject ButtonRate;
	public GameObject ButtonSetting;
	public GameObject redPoint;

	public void initDialog(){
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "ui_zhujiemian_qtbg";

		for(int i=0;i<objInMain.Length;i++){
			objInMain[i].SetActiveRecursively(false);
		}
		gameObject.SetActiveRecursively(true);
		// redPoint is deactivated after the activation above whenever the saved moreGames value is
		// nonzero.
		if(GameData.GetGameData(DataName.moreGames,0)!=0){
			redPoint.active = false;
		}
	}

	public void hide(){
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "zhuye_0030_beijing 1";
		for(int i=0;i<objInMain.Length;i++){
			objInMain[i].SetActiveRecursively(true);
		}
		// 隐藏
		gameObject.SetActiveRecursively(false);
	}
}
