/*
 * Runs the seven-slot daily reward dialog: it marks earlier slots, shows today's and tomorrow's
 * reward icons, and grants the reward when the claim button is pressed. Platform.GetBonusDayCount
 * drives both paths. A value of -1 gives the "Claimed" layout, which is driven by the count of
 * rewards already collected. Any other value is the index of today's claimable reward, used for
 * both the display and getDaily. Slots 2 and 6 offer guns 9 and 24, with a gem fallback once the
 * gun is owned. dailyGun1 and dailyGun2 keep the gun icon showing after this dialog granted it,
 * until slot 0 comes round again.
 */
using UnityEngine;

public class DialogDaily : MonoBehaviour , OnButtonClickListener{

	public GameObject[] bg;
	public GameObject[] reward;
	public GameObject sp1;
	public GameObject sp3;
	public GameObject sp7;
	public GameObject tr1;
	public GameObject tr3;
	public GameObject tr7;
	public GameObject gem3;
	public GameObject label3;
	public GameObject gun3;
	public GameObject gem7;
	public GameObject label7;
	public GameObject gun7;


	public GameObject buttonClose;
	public GameObject buttonGet;
	public GameObject lightBg;

	private int day;
	
	/// <summary>
	/// Button id 0 closes the dialog; id 1 claims the reward. Both ids route to OnButtonClick.
	/// </summary>
	private void Start () {
		GameHelper.InitButtonClickListener(buttonClose,0, this);
		GameHelper.InitButtonClickListener(buttonGet,1, this);
	}

	public void OnButtonClick(int buttonId) {
		if (buttonId == 0) {
			gameObject.SetActiveRecursively(false);
		}else if(buttonId==1){
			// The index is read before Platform.SetBonusDay is called, so the reward granted is
			// the one the dialog was showing.
			int dayTime = Platform.GetBonusDayCount();
			Platform.SetBonusDay();
			getDaily(dayTime);
			// After a claim, the DailyReward notification is set again, with its text taken from
			// Platform.notification[1].
			Platform.setNotification(Notification.DailyReward, true, 0, Notification.DailyReward + "", Platform.notification[1]);
			initDialog();
		}
	}
	
	/// <summary>
	/// Grants reward num as follows: 0 gives 1000 money, 1 gives 7 gems, 2 gives gun 9 or 8 gems, 3
	/// gives 2000 money, 4 gives 10 gems, 5 gives 3000 money, and 6 gives gun 24 or 15 gems. Every
	/// num is logged as event 7000+num, even one that grants nothing.
	/// </summary>
	private void getDaily(int num){
		Platform.FlurryLogEvent(7000+num);
		if(num==0){
			GameData.SetMoneyNum(Globedata.moneyNum + 1000);
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else if(num==1){
			GameData.SetGemNum(Globedata.gemNum + 7);
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else if(num==2){
			// Gun 9 is granted only if unowned, and dailyGun1 records that this dialog granted it.
			// Otherwise 8 gems are paid, matching the "8" that initDialog shows.
			if(GameData.GetGameData(DataName.gun+"9",0)==0){
				GameData.SetGameData(DataName.gun+"9",1);
				GameData.SetGameData(DataName.dailyGun1,1);
			}else{
				GameData.SetGemNum(Globedata.gemNum + 8);
				MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
			}
		}else if(num==3){
			GameData.SetMoneyNum(Globedata.moneyNum + 2000);
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else if(num==4){
			GameData.SetGemNum(Globedata.gemNum + 10);
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else if(num==5){
			GameData.SetMoneyNum(Globedata.moneyNum + 3000);
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else if(num==6){
			if(GameData.GetGameData(DataName.gun+"24",0)==0){
				GameData.SetGameData(DataName.gun+"24",1);
				GameData.SetGameData(DataName.dailyGun2,1);
			}else{
				GameData.SetGemNum(Globedata.gemNum + 15);
				MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
			}
		}
	}

	public void initDialog(){
		// Reactivating the whole dialog first undoes any sprite hiding done by the previous
		// render, so showTodayReward and showTomorrowReward start from everything visible.
		gameObject.SetActiveRecursively(true);
		// day is the count of rewards already collected wrapped to 0..6, and it is only used in
		// the Claimed layout. For example, 9 collected gives day 2 and marks slots 0 to 2.
		day = Platform.GetBonusAlreadyGet() % 7;
		int today = Platform.GetBonusDayCount();
		if(today!=-1){
			// At the start of a new cycle, the dailyGun flags are cleared for guns that are owned,
			// so slots 2 and 6 switch to their gem fallback.
			if(today==0){
				if(GameData.GetGameData(DataName.dailyGun1,0)==1&&GameData.GetGameData(DataName.gun+"9",0)==1){
					GameData.SetGameData(DataName.dailyGun1,0);
				}
				if(GameData.GetGameData(DataName.dailyGun2,0)==1&&GameData.GetGameData(DataName.gun+"24",0)==1){
					GameData.SetGameData(DataName.dailyGun2,0);
				}
			}
			// Slots before today get the claimed sprite and today's own slot background is
			// deactivated; today must lie in 0..6 to index bg.
			for (int i=0 ;i<today;i++){
				bg[i].GetComponent<UISprite>().spriteName="ui_setting_qt04";
				bg[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			bg[today].SetActiveRecursively(false);
			showTodayReward(today);
			showTomorrowReward((today+1)%7);
			buttonGet.transform.FindChild("Label").GetComponent<UILabel>().text = "Claim";
			lightBg.active = true;
		}else{
			// With nothing to claim, slots 0 through day inclusive get the claimed sprite.
			for (int i=0 ;i<=day;i++){
				bg[i].GetComponent<UISprite>().spriteName="ui_setting_qt04";
				bg[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			showTodayReward(day%7);
			showTomorrowReward((day+1)%7);
			buttonGet.transform.FindChild("Label").GetComponent<UILabel>().text = "Claimed";
			lightBg.active = false;
		}

		// The slot-2 tile shows the gun while gun 9 is unowned or was granted by this dialog this
		// cycle. Otherwise it shows gems labelled 8, the fallback amount that getDaily pays.
		if(GameData.GetGameData(DataName.gun+"9",0)==0||GameData.GetGameData(DataName.dailyGun1,0)==1){
			gem3.SetActiveRecursively(false);
		}else{
			gun3.SetActiveRecursively(false);
			label3.GetComponent<UILabel>().text = "8";
		}

		// Same choice for slot 6 and gun 24, with a fallback of 15 gems.
		if(GameData.GetGameData(DataName.gun+"24",0)==0||GameData.GetGameData(DataName.dailyGun2,0)==1){
			gem7.SetActiveRecursively(false);
		}else{
			gun7.SetActiveRecursively(false);
			label7.GetComponent<UILabel>().text = "15";
		}
	}

	/// <summary>
	/// On slot 2 with the gun still on offer, only sp3 stays visible; on slot 6 in that case, only
	/// sp7 stays visible. In every other case sp3 and sp7 are hidden and sp1 gets a sprite chosen
	/// by slot, and the fallback sprite for slots 2 and 6 is the gem icon used elsewhere.
	/// </summary>
	private void showTodayReward(int today){
		if(today==2){//周三今日奖励
			//第一件提示
			if(GameData.GetGameData(DataName.gun+"9",0)==0||GameData.GetGameData(DataName.dailyGun1,0)==1){
				sp1.SetActiveRecursively(false);
				sp7.SetActiveRecursively(false);
			}else{
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt14";
				sp3.SetActiveRecursively(false);
				sp7.SetActiveRecursively(false);
			}
		}else if(today==6){
			if(GameData.GetGameData(DataName.gun+"24",0)==0||GameData.GetGameData(DataName.dailyGun2,0)==1){
				sp1.SetActiveRecursively(false);
				sp3.SetActiveRecursively(false);
			}else{
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt16";
				sp3.SetActiveRecursively(false);
				sp7.SetActiveRecursively(false);
			}
		}else{
			sp3.SetActiveRecursively(false);
			sp7.SetActiveRecursively(false);
			if(today==0){//周日
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt06";
			}else if(today==1){
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt13";
			}else if(today==3){
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt08";
			}else if(today==4){
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt15";
			}else if(today==5){
				sp1.GetComponent<UISprite>().spriteName = "ui_shop_qt09";
			}
		}
	}

	/// <summary>
	/// Same choice as showTodayReward, applied to the tr sprites.
	/// </summary>
	private void showTomorrowReward(int today){//明天领取的奖励
		// The argument is tomorrow's index, already wrapped by the caller, so slot 6 is followed
		// by slot 0.
		if(today==2){//周三今日奖励
			//第一件提示
			if(GameData.GetGameData(DataName.gun+"9",0)==0||GameData.GetGameData(DataName.dailyGun1,0)==1){
				tr1.SetActiveRecursively(false);
				tr7.SetActiveRecursively(false);
			}else{
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt14";
				tr3.SetActiveRecursively(false);
				tr7.SetActiveRecursively(false);
			}
		}else if(today==6){
			if(GameData.GetGameData(DataName.gun+"24",0)==0||GameData.GetGameData(DataName.dailyGun2,0)==1){
				tr1.SetActiveRecursively(false);
				tr3.SetActiveRecursively(false);
			}else{
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt16";
				tr3.SetActiveRecursively(false);
				tr7.SetActiveRecursively(false);
			}
		}else{
			tr3.SetActiveRecursively(false);
			tr7.SetActiveRecursively(false);
			if(today==0){//周日
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt06";
			}else if(today==1){
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt13";
			}else if(today==3){
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt08";
			}else if(today==4){
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt15";
			}else if(today==5){
				tr1.GetComponent<UISprite>().spriteName = "ui_shop_qt09";
			}
		}
	}

}
