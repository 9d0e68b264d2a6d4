/*
 * Shows a reward popup and credits the reward. SetReward stores the type and amount and picks the
 * label and icon by the isSpe and isSale mode flags. It then calls init, which credits saved data,
 * shows the background and plays the scale tween and sound. getReward closes the popup, except in
 * sale mode, where the first press shows a second item and replays init.
 */
using UnityEngine;

public class DialogGet : MonoBehaviour {

	public GameObject ButtonGet;
	public GameObject bg;
	public UILabel GetNum;
	public UISprite GetImg;
	public int getType;
	public int getNum;
	public bool isSpe = false;
	public bool isSale = false;
	bool isFirst = false;

	private void Start () {
		
	}

	/// <summary>
	/// In special mode, type 1 pays money and type 2 pays gems. Every type then advances the saved
	/// speGameLevel (default 1) and refreshes the special game dialog.
	/// </summary>
	private void init(){
		if(isSpe){
			if(getType==1){
				GameData.SetMoneyNum(Globedata.moneyNum + getNum);
				MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
			}else if(getType==2){
				GameData.SetGemNum(Globedata.gemNum + getNum);
				MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
			}
			int tempLevel = GameData.GetGameData(DataName.speGameLevel, 1);
			GameData.SetGameData(DataName.speGameLevel,(tempLevel+1));
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSpeGame.initSpe();
		}else if(isSale){
		}else{
			// Types up to 3 add getNum to item key propsNum+"400"+(type+1); for example, type 2
			// adds to propsNum4003.
			if(getType<=3){
				int type = getType+1;
				int num = GameData.GetGameData(DataName.propsNum+"400"+type,0);
				GameData.SetGameData(DataName.propsNum+"400"+type,num+getNum);
			}else if(getType<=6){
				// Types 4 to 6 ignore getNum and add a fixed 100, 2000 or 5000 to the saved money,
				// matching the amounts that SetReward displays.
				int moneyNum = GameData.GetGameData(DataName.money,0);
				int addNum=0;
				if(getType==4){
					addNum=100;
				}else if(getType==5){
					addNum=2000;
				}else if(getType==6){
					addNum=5000;
				}
				GameData.SetMoneyNum(moneyNum + addNum);
				MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
			}else if(getType==7){
				// Type 7 grants gun 31 if unowned, otherwise 100 gems. SetReward reads the same
				// flag before init, so the label matches what is granted.
				if(GameData.GetGameData(DataName.gun+"31",0)==0){
					GameData.SetGameData(DataName.gun+"31",1);
				}else{
					int gemNum = GameData.GetGameData(DataName.gem,0);
					int addNum=100;
					GameData.SetGemNum(gemNum + addNum);
					MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
				}
			}
		}
		bg.SetActiveRecursively(true);
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().PlayForward();
		MonoInstance<AudioManager>.instance.play(Sounds.getReward);
	}

	public void getReward() {
		if(isSpe){
			bg.SetActiveRecursively(false);
			gameObject.SetActiveRecursively(false);
			isSpe = false;
		}else if(isSale){
			// isFirst records that the second sale item is already showing. Both flags reset on
			// close, so the next popup starts in normal mode; the replayed init credits nothing in
			// sale mode.
			if(isFirst){
				bg.SetActiveRecursively(false);
				gameObject.SetActiveRecursively(false);
				isSale=false;
				isFirst = false;
			}else{
				isFirst = true;
				GetNum.text = "Ratonarbiter";
				GetImg.spriteName = "g2";
				init();
			}
		}else{
			bg.SetActiveRecursively(false);
			gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Callers must set isSpe or isSale before calling, because both the label choice and init's
	/// crediting read them.
	/// </summary>
	public void SetReward(int type ,int num){
		getType = type;
		getNum = num;
		if(isSpe){
			if(type==1){
				GetNum.text = "Money   X"+num;
				GetImg.spriteName = "shengli_0001_gold1";
			}else if(type==2){
				GetNum.text = "Gem   X"+num;
				GetImg.spriteName = "ui_shop_qt14";
			}
		}else if(isSale){
			GetNum.text = "Venom";
			GetImg.spriteName = "g1";
		}else{
			if(type==0){
				GetNum.text = "Increased   X"+num;
				GetImg.spriteName = "neiyemian_0011_energy";
			}else if(type==1){
				GetNum.text = "double   X"+num;
				GetImg.spriteName = "neiyemian_0009_double";
			}else if(type==2){
				GetNum.text = "aiming  X"+num;
				GetImg.spriteName = "neiyemian_0012_aim";
			}else if(type==3){
				GetNum.text = "Unlimited   X"+num;
				GetImg.spriteName = "neiyemian_0014_bullet";
			}else if(type==4){
				GetNum.text = "money  X100";
				GetImg.spriteName = "ui_shop_qt08";
			}else if(type==5){
				GetNum.text = "money  X2000";
				GetImg.spriteName = "ui_shop_qt09";
			}else if(type==6){
				GetNum.text = "money  X5000";
				GetImg.spriteName = "ui_shop_qt10";
			}else if(type==7){
				if(GameData.GetGameData(DataName.gun+"31",0)==0){
					GetNum.text = "Thundergod!";
					GetImg.spriteName = "zhuanpanqiang";
				}else{
					GetNum.text = "gem  X100";
					GetImg.spriteName = "ui_shop_qt14";
				}
			}
		}
		init();
	}
}
