/*
 * Drives the game's front-end menu. Panels for main, tasks, gun shop, combine, the modes, reward,
 * money shop and item shop are moved in and out by coroutines that slide, scale or fade them.
 * Labels and sprites are filled from GameData and Globedata, and the code handles gun buying,
 * selecting and stat upgrades. Two gun numbers are shared state: GlobeMenu.gunNum is the gun being
 * browsed in the shop, and Globedata.gunNum is the equipped gun; gunQue lists owned guns for the
 * main-screen arrows. Callers use the public show/hide methods, setHide dispatches on a MenuType,
 * and while an animation runs its coroutine holds one of the public is*Flag fields true. Update
 * polls the browsed gun's download every frame and refreshes the life and special-mode timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIMenu : MonoBehaviour {
	
	/// <summary>
	/// Holds the references to every widget this class touches. It must be assigned before Awake
	/// runs, because Awake already writes the task button labels through it.
	/// </summary>
	public UIMenuGetter uiGetter;
	/// <summary>
	/// 1-based number of the task button that setTaskNum highlighted last. 0 means none is
	/// highlighted yet, so nothing needs un-highlighting; a rejected task selection falls back to
	/// this value.
	/// </summary>
	private int preTaskNum;
	
	/// <summary>
	/// True while a hide coroutine (baseHide, mainHide, speHide, mainHideSp) runs. Several
	/// coroutines share it, so whichever finishes first resets it.
	/// </summary>
	public bool isHideFlag;
	/// <summary>
	/// True while a show or transition coroutine (baseShow, mainShow, speShow, changeChapterNum,
	/// changeMoneyGem, mainShowSp) runs. Like isHideFlag, it is shared between those coroutines.
	/// </summary>
	public bool isShowFlag;
	/// <summary>
	/// True while the mode button set is switching, in changeButtonToGun or changeButtonToMain.
	/// </summary>
	public bool isChangeFlag;
	public bool isGunShowFlag;
	public bool isGunHideFlag;
	/// <summary>
	/// True while mode buttons 0-3 (the main set) are the visible set. changeButtonToGun clears it
	/// and changeButtonToMain sets it. setGunShow and setShopTrue only switch button sets when it
	/// is true.
	/// </summary>
	public bool isMainFlag;
	/// <summary>
	/// When true, the gun shop was entered from the task flow. setGunShow then clamps the task to
	/// progress, equips a recommended gun, unlocks only the recommended types and shows the Play
	/// bar. setTaskShow clears it.
	/// </summary>
	public bool isPlaying;
	/// <summary>
	/// Like isPlaying, this flag brings the Play bar into the shop. It does not restrict gun types.
	/// </summary>
	public bool isSpePlay;
	/// <summary>
	/// One-shot flag. setGunShow clears it and, on that call only, keeps the currently browsed gun
	/// instead of resetting it.
	/// </summary>
	public bool isMoneyShop;
	/// <summary>
	/// Owned gun numbers in ascending order, rebuilt by initMainGunData. Awake gives it room for 50
	/// entries.
	/// </summary>
	public int[] gunQue;
	public int gunQueLen;
	/// <summary>
	/// Index into gunQue of the gun shown on the main screen. mainChange moves it, and
	/// initMainGunLeftAndRight clamps it.
	/// </summary>
	public int gunQueNow;
	/// <summary>
	/// Gun object currently displayed in the shop. gunHide moves it into gunShowPre, and the next
	/// gunShow destroys that object only after the new gun has finished growing.
	/// </summary>
	public GameObject gunShowNow;
	private GameObject gunShowPre;
	/// <summary>
	/// Gun object displayed on the main screen. mainHide and mainGunChange destroy it.
	/// </summary>
	public GameObject gunMainNow;
	/// <summary>
	/// Orange-tinted label color used whenever the buy button reads "Selected".
	/// </summary>
	private Color selectColor;
	/// <summary>
	/// Buy-button label, looked up again by isBuyClick and initShopGunInfo before each use.
	/// </summary>
	private UILabel uilab;
	private UISprite us;
	
	/// <summary>
	/// Toggled by ShowGun. When false, the next ShowGun hides the main UI and enlarges the gun;
	/// when true, it brings the UI back. mainHide resets it to false.
	/// </summary>
	private bool isShow;
	
	private float progress;
	private int progressNum;
	/// <summary>
	/// Set by itemChange so that the next changeButtonToGun leaves mode button 4 alone.
	/// changeButtonToGun resets it at its end.
	/// </summary>
	private bool isItem;
	/// <summary>
	/// Allocates gunQue before any initMainGunData can fill it. isMainFlag starts true because the
	/// menu opens on the main button set.
	/// </summary>
	void Awake () {
		gunQue = new int[50];
		initTaskLabel();
		selectColor = new Color(1f, 0.72f, 0.2f, 1f);
		isMainFlag = true;
	}
	
	void Start () {
		initMoneyLabel();
	}
	/// <summary>
	/// Reads the widgets through the GlobeMenu singleton's UI rather than this instance's uiGetter.
	/// Both gems and money fall back to Globedata.moneyInit when nothing is saved.
	/// </summary>
	public void initMoneyLabel(){
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.labelGem.GetComponent<UILabel>().text = GameData.GetGameData(DataName.gem, Globedata.moneyInit).ToString();
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.labelMoney.GetComponent<UILabel>().text = GameData.GetGameData(DataName.money, Globedata.moneyInit).ToString();
	}
	/// <summary>
	/// Post-increment numbers the ten buttons 1 through 10 in the order written.
	/// </summary>
	private void initTaskLabel(){
		int num = 1;
		uiGetter.buttonTask1.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask2.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask3.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask4.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask5.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask6.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask7.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask8.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask9.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
		uiGetter.buttonTask10.transform.FindChild("label").GetComponent<UILabel>().text = "Task " + (num++);
	}
	/// <summary>
	/// Does nothing on the first-run menu. With full lives, the label reads INFINITY while freeTime
	/// is positive (1800 is the default when unsaved) and FULL otherwise. Below full, it shows the
	/// refill countdown. The first num power sprites are then enabled; for example, with lifeMax 5
	/// and 3 lives, sprites 0-2 are on and 3-4 are off.
	/// </summary>
	private void initFillTime(){
		if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.first){
			return;
		}
		int num = GameData.GetLifeNum();
		if(num == GameData.lifeMax){
			float cd = GameData.GetGameData(DataName.freeTime, 1800f);
			if(cd > 0){
				uiGetter.labelPowerTime.GetComponent<UILabel>().text = " INFINITY";
			}else{
				uiGetter.labelPowerTime.GetComponent<UILabel>().text = "FULL";
			}
		}else{
			uiGetter.labelPowerTime.GetComponent<UILabel>().text = Utils.getFillTime(GameData.GetFillTime());
		}
		for(int i  = 0; i < GameData.lifeMax; i++){
			if(i < num){
				uiGetter.spritePower[i].SetActiveRecursively(true);
			}else{
				uiGetter.spritePower[i].SetActiveRecursively(false);
			}
		}
	}
	/// <summary>
	/// Updates the sale label only while it is active. Once its parent is hidden, this branch is
	/// skipped on every later call.
	/// </summary>
	private void initSpeGameTime(){
		uiGetter.labelSpeTime.GetComponent<UILabel>().text = Utils.getSpeTime(GameData.GetSpeGameTime());
		if(uiGetter.labelSaleTime.active){
			int time = GameData.GetSaleTime();
			// Owning both gun 32 and gun 33 sets saleFlag for good and hides the sale countdown.
			if(GameData.GetGameData(DataName.gun + "32", 0) == 1 && GameData.GetGameData(DataName.gun + "33", 0) == 1){
				GameData.SetGameData(DataName.saleFlag, 1);
				uiGetter.labelSaleTime.transform.parent.gameObject.SetActiveRecursively(false);
			}else{
				// Otherwise the countdown shows only while time remains and saleFlag is unset.
				if(time > 0 && GameData.GetGameData(DataName.saleFlag, 0) == 0){
					uiGetter.labelSaleTime.GetComponent<UILabel>().text = Utils.getSpeTime(time);
				}else{
					uiGetter.labelSaleTime.transform.parent.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	/// <summary>
	/// Scans gun ids 1 through gunAll for an owned flag of 1. For example, owning guns 1, 4 and 7
	/// with 4 equipped gives gunQue [1,4,7], gunQueLen 3 and gunQueNow 1. If the equipped gun is
	/// not owned, gunQueNow keeps its previous value.
	/// </summary>
	private void initMainGunData(){
		// init queue
		gunQueLen = 0;
		for(int i = 1; i<= Globedata.gunAll; i++){
			if(GameData.GetGameData(DataName.gun + i.ToString(), 0) == 1){
				if(Globedata.gunNum == i){
					gunQueNow = gunQueLen;
				}
				gunQue[gunQueLen++] = i;
			}
		}
		// Fills the five main-screen stat bars for the equipped gun. The setGunInfo overload is
		// picked by each getter's return type.
		MonoInstance<GlobeMenu>.instance.UI.setGunInfo(0, GameData.GetGunAtk(Globedata.gunNum));
		MonoInstance<GlobeMenu>.instance.UI.setGunInfo(1, GameData.GetGunReload(Globedata.gunNum));
		MonoInstance<GlobeMenu>.instance.UI.setGunInfo(2, GameData.GetGunStability(Globedata.gunNum));
		MonoInstance<GlobeMenu>.instance.UI.setGunInfo(3, GameData.GetGunAccuracy(Globedata.gunNum));
		MonoInstance<GlobeMenu>.instance.UI.setGunInfo(4, GameData.GetGunBullet(Globedata.gunNum));

		// A bundled gun in gunInNum is instantiated from Resources and handed to changeObjectMain,
		// which supplies gunMainNow. Any other gun is only requested for download, and gunMainNow
		// is not set here.
		for(int i = 0; i < Globedata.gunInNum.Length; i++){
			if(Globedata.gunInNum[i] == Globedata.gunNum){
				GameObject obj = Instantiate(Resources.Load("gun/gun" + Globedata.gunNum)) as GameObject;
				gunMainNow = DontDestroyObject<CachingLoadExample>.instance.changeObjectMain(obj);
				return ;
			}
		}
		DontDestroyObject<CachingLoadExample>.instance.getDownload(Globedata.gunNum);
	}
	/// <summary>
	/// Marks each task button's label and sprite as changed so they redraw. baseShow calls it every
	/// frame while the task panel slides in.
	/// </summary>
	private void bugForLable(){
		for(int i  = 0; i < 10; i++){
			uiGetter.buttonTask[i].transform.FindChild("label").GetComponent<UILabel>().MarkAsChanged();
			uiGetter.buttonTask[i].GetComponent<UISprite>().MarkAsChanged();
		}
	}
	/// <summary>
	/// Checks the browsed gun number GlobeMenu.gunNum against the bundled list gunInNum.
	/// </summary>
	private bool judge(int x){
		for(int i  = 0; i < Globedata.gunInNum.Length; i++){
			if(Globedata.gunInNum[i] == MonoInstance<GlobeMenu>.instance.gunNum){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Handles the buy/select button according to its current label. A click is ignored unless the
	/// browsed gun is bundled or already cached. "Selected" does nothing, "Buy" attempts a
	/// purchase, and any other text equips the owned gun.
	/// </summary>
	public void isBuyClick(){
		uilab = uiGetter.buttonBuy.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

		if(!judge(MonoInstance<GlobeMenu>.instance.gunNum) && !DontDestroyObject<CachingLoadExample>.instance.isCached(MonoInstance<GlobeMenu>.instance.gunNum)){
			return;
		}
		if(uilab.text.CompareTo("Selected") == 0){
			return ;
		}
		if(uilab.text.CompareTo("Buy") == 0){
			// A gunprice of -1 marks a gem-priced gun, whose cost is read from gungem instead.
			if(Globedata.gunprice[MonoInstance<GlobeMenu>.instance.gunNum] == -1){
				if(Globedata.gemNum >= Globedata.gungem[MonoInstance<GlobeMenu>.instance.gunNum]){
						// Logs events numbered 11000 plus the gun number, and 19000 plus the saved
						// level for gem purchases (18000 plus level for money purchases).
						Platform.FlurryLogEvent(11000 + MonoInstance<GlobeMenu>.instance.gunNum);
						Platform.FlurryLogEvent(19000 + GameData.GetGameData(DataName.levelNum, 1));
					// Deducts the gems, marks the gun as owned, equips it and refreshes the
					// currency labels and shop panel.
					GameData.SetGemNum(Globedata.gemNum - Globedata.gungem[MonoInstance<GlobeMenu>.instance.gunNum]);
					GameData.SetGameData(DataName.gun + "" + MonoInstance<GlobeMenu>.instance.gunNum, 1);
					GameData.SetGunNum(MonoInstance<GlobeMenu>.instance.gunNum);
					Globedata.gunNum = MonoInstance<GlobeMenu>.instance.gunNum;
					initMoneyLabel();
					uilab.text = "Selected";
					uilab.color = selectColor;
					// Stores this gun as the preferred gun of its type under gunPre plus the type;
					// getLimitNum reads this key back.
					GameData.SetGameData(DataName.gunPre + Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum].ToString(), MonoInstance<GlobeMenu>.instance.gunNum);
					initShopGunInfo();
					MonoInstance<AudioManager>.instance.play(Sounds.buyGun);
				}else{
						// When gems are short, the shared dialog opens in its gem variant instead.
						uiGetter.dialogWindows.windowType = WindowType.gem;
						uiGetter.dialogWindows.initDialog();
				}
			}
			else {
				if(Globedata.moneyNum >= Globedata.gunprice[MonoInstance<GlobeMenu>.instance.gunNum]){
						Platform.FlurryLogEvent(11000 + MonoInstance<GlobeMenu>.instance.gunNum);
						Platform.FlurryLogEvent(18000 + GameData.GetGameData(DataName.levelNum, 1));
					GameData.SetMoneyNum(Globedata.moneyNum - Globedata.gunprice[MonoInstance<GlobeMenu>.instance.gunNum]);
					GameData.SetGameData(DataName.gun + "" + MonoInstance<GlobeMenu>.instance.gunNum, 1);
					GameData.SetGunNum(MonoInstance<GlobeMenu>.instance.gunNum);
					Globedata.gunNum = MonoInstance<GlobeMenu>.instance.gunNum;
					initMoneyLabel();
					uilab.text = "Selected";
					uilab.color = selectColor;
					initShopGunInfo();
					GameData.SetGameData(DataName.gunPre + Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum].ToString(), MonoInstance<GlobeMenu>.instance.gunNum);
					MonoInstance<AudioManager>.instance.play(Sounds.buyGun);
				}else{
						// When money is short, the shared dialog opens in its money variant.
						uiGetter.dialogWindows.windowType = WindowType.money;
						uiGetter.dialogWindows.initDialog();
				}
			}
			
		}else{
			// The gun is already owned, so it is only equipped and remembered as the preferred gun
			// of its type.
			MonoInstance<AudioManager>.instance.play(Sounds.selectGun);
			GameData.SetGunNum(MonoInstance<GlobeMenu>.instance.gunNum);
			uilab.text = "Selected";
			uilab.color = selectColor;
			GameData.SetGameData(DataName.gunPre + Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum].ToString(), MonoInstance<GlobeMenu>.instance.gunNum);
		}
	}
	public void isCombineClick(){
		uiGetter.dialogCombine.GetComponent<DialogCombine>().combineGun();
	}
	/// <summary>
	/// The label shows the raw value, and the bar fills value divided by GunInfoMax[id]; for
	/// example, 40 with a max of 100 fills 0.4.
	/// </summary>
	public void setGunInfo(int id, int num){
		uiGetter.labelGunInfo[id].GetComponent<UILabel>().text = num + "";
		uiGetter.spriteGunInfo[id].GetComponent<UISprite>().fillAmount = num * 1f / Globedata.GunInfoMax[id];
	}
	/// <summary>
	/// Converts a float stat to a score with (3 - t) * 50 + 30, truncated, so a smaller input gives
	/// a higher score. For example, 1.5 becomes 105 and 3 becomes 30.
	/// </summary>
	public void setGunInfo(int id, float tnum){
		int num = (int)((3f - tnum) * 50) + 30;
		uiGetter.labelGunInfo[id].GetComponent<UILabel>().text = num + "";
		uiGetter.spriteGunInfo[id].GetComponent<UISprite>().fillAmount = num * 1f / Globedata.GunInfoMax[id];
	}
	/// <summary>
	/// A next value of -1 means no further upgrade level, so only the current value shows.
	/// Otherwise the gain is appended; for example, 40 with next 45 shows "40  (+5)".
	/// </summary>
	public void setShopGunInfo(int id, int num, int next){
		if(next == -1){
			uiGetter.labelShopGunInfo[id].GetComponent<UILabel>().text = num.ToString();
		}else{
			uiGetter.labelShopGunInfo[id].GetComponent<UILabel>().text = num.ToString() + "  (+" + (next - num) + ")";
		}
		uiGetter.spriteShopGunInfo[id].GetComponent<UISprite>().fillAmount = num * 1f / Globedata.GunInfoMax[id];
	}
	/// <summary>
	/// Both values go through the same (3 - t) * 50 + 30 mapping. The -1 test uses the raw next
	/// value, not the converted one. For example, 2.0 and 1.8 become 80 and 90, shown as "80
	/// (+10)".
	/// </summary>
	public void setShopGunInfo(int id, float tnum, float next){
		int num = (int)((3f - tnum) * 50) + 30;
		int num1 = (int)((3f - next) * 50) + 30;
		if(next == -1f){
			uiGetter.labelShopGunInfo[id].GetComponent<UILabel>().text = num.ToString();
		}else{
			uiGetter.labelShopGunInfo[id].GetComponent<UILabel>().text = num.ToString() + "  (+" + (num1 - num) + ")";
		}
		uiGetter.spriteShopGunInfo[id].GetComponent<UISprite>().fillAmount = num * 1f / Globedata.GunInfoMax[id];
	}
	/// <summary>
	/// Closes any open shared dialog first, then hides the panel that matches menuType. Types not
	/// listed here do nothing.
	/// </summary>
	public void setHide(MenuType menuType){
		if(uiGetter.dialogWindows.gameObject.active){
			uiGetter.dialogWindows.gameObject.SetActiveRecursively(false);
		}
		if(menuType == MenuType.main){
			setMainHide();
		}else if(menuType == MenuType.task){
			setTaskHide();
		}else if(menuType == MenuType.gunShop){
			setGunHide();
		}else if(menuType == MenuType.combine){
			setCombineHide();
		}else if(menuType == MenuType.doomMode){
			setDoomHide();
		}else if(menuType == MenuType.comMode){
			setComHide();
		}else if(menuType == MenuType.speMode){
			setSpeHide();
		}else if(menuType == MenuType.reward){
			setRewardHide();
		}else if(menuType == MenuType.moneyShop){
			setMoneyHide();
		}else if(menuType == MenuType.itemShop){
			setItemHide();
		}else if(menuType == MenuType.first){
			uiGetter.dialogFirst.hide();
		}
	}
	public void changeButton(){
		StartCoroutine(changeButtonToMain());
	}
	/// <summary>
	/// Rebuilds the owned-gun queue and loads the equipped gun before the animations start. The
	/// first-main guide takes priority over the daily dialog. The daily dialog opens at most once
	/// per run, and only when neither the server time nor the bonus day count is -1.
	/// </summary>
	public void setMainShow(){
		initMainGunData();
		StartCoroutine(ButtonMainShow());
		StartCoroutine(mainShow());
		initFillTime();
		if(GameData.GetGameData(DataName.guide + 0.ToString(), 0) == 0){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType = GuideType.firstMain;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
		}else if(!Globedata.isShowDaily){
			if(Platform.GetServerTime() != -1 && Platform.GetBonusDayCount() != -1){
				Globedata.isShowDaily = true;
				uiGetter.dialogDaily.initDialog();
			}
		}
		// Arrow state depends on the gunQue index that initMainGunData just recomputed.
		initMainGunLeftAndRight();
		// While the special flag is unset, the lock icon replaces the special-mode timer.
		if(GameData.GetGameData(DataName.special, 0) == 0){
			uiGetter.speLock.active = true;
			uiGetter.speTime.active = false;
		}else{
			uiGetter.speLock.active = false;
			uiGetter.speTime.active = true;
		}
	}
	/// <summary>
	/// Animates the title change and activates the reward dialog before initialising it.
	/// </summary>
	public void setRewardShow(){
		StartCoroutine(nameChange());
		uiGetter.dialogReward.gameObject.SetActiveRecursively(true);
		uiGetter.dialogReward.init();
	}
	public void setRewardHide(){
		uiGetter.dialogReward.hide();
		uiGetter.dialogReward.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Shows the platform feature view and fades the special container in, then has the special
	/// dialog reset its state.
	/// </summary>
	public void setSpeShow(){
		Platform.ShowFeatureView();
		StartCoroutine(speShow(uiGetter.ContainerSpe));
		uiGetter.dialogSpeGame.initSpe();
		uiGetter.dialogSpeGame.initReset();
	}
	public void setSpeHide(){
		Platform.HideFeatureView();
		StartCoroutine(speHide(uiGetter.ContainerSpe));
	}
	public void setComShow(){
		StartCoroutine(baseShow(uiGetter.ContainerCom));
	}
	public void setComHide(){
		StartCoroutine(baseHide(uiGetter.ContainerCom));
	}
	/// <summary>
	/// Hides the arrows and fire sprite at once. mainHide then shrinks the gun, destroys it and
	/// deactivates the main container.
	/// </summary>
	public void setMainHide(){
		uiGetter.mainGunLeft.active = false;
		uiGetter.mainGunRight.active = false;
		uiGetter.spriteFire.SetActiveRecursively(false);
		StartCoroutine(mainHide());
	}
	/// <summary>
	/// Rebuilds the task screen for GlobeMenu.chapterNum. It sets the arrows (left hidden on
	/// chapter 1, right hidden on chapter 6), unlocks task buttons by progress and positions the
	/// scroll view.
	/// </summary>
	private void initTask(){
		uiGetter.buttonTaskChapterLeft.active = true;
		uiGetter.buttonTaskChapterRight.active = true;
		if(MonoInstance<GlobeMenu>.instance.chapterNum == 1){
			uiGetter.buttonTaskChapterLeft.active = false;
		}
		for(int i  = 0; i < 10; i++){
			uiGetter.buttonTask[i].transform.FindChild("suo").gameObject.active = true;
		}
		// levelNum is the highest reachable level, 1 if unsaved. The chapter that holds it is (num
		// - 1) / 10 + 1.
		int num = GameData.GetGameData(DataName.levelNum, 1);
		uiGetter.chapLock.SetActiveRecursively(false);
		for(int i  = 0; i < uiGetter.chapArry.Length; i++){
			uiGetter.chapArry[i].SetActiveRecursively(true);
		}
		// In the progress chapter, tasks 1 to num % 10 unlock, with a remainder of 0 meaning all
		// ten. For example, num 23 is chapter 3 with tasks 1-3 open, and num 30 is chapter 3 with
		// all ten open.
		if(MonoInstance<GlobeMenu>.instance.chapterNum == (num - 1) / 10 + 1){
			int r = num % 10;
			if(r == 0){
				r = 10;
			}
			for(int i = 0; i < r; i++){
				uiGetter.buttonTask[i].transform.FindChild("suo").gameObject.active = false;
			}
		}else if(MonoInstance<GlobeMenu>.instance.chapterNum < ((num - 1) / 10 + 1)){
			for(int i  = 0; i < 10; i++){
				uiGetter.buttonTask[i].transform.FindChild("suo").gameObject.active = false;
			}
		}else{
			uiGetter.chapArry[0].SetActiveRecursively(false);
			uiGetter.chapArry[0].active = true;
			for(int i  = 1; i < uiGetter.chapArry.Length; i++){
				uiGetter.chapArry[i].SetActiveRecursively(false);
			}
			uiGetter.chapLock.SetActiveRecursively(true);
			uiGetter.chapLock.transform.FindChild("Label").GetComponent<UILabel>().text = "complete task " + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) + "-10 to unlock this chapter";
		}
		if(MonoInstance<GlobeMenu>.instance.chapterNum == 6){
			uiGetter.buttonTaskChapterRight.active = false;
		}
		UIGrid grid = uiGetter.Scroll_ViewTask.transform.FindChild("Grid").GetComponent<UIGrid>();
		float wid = grid.cellWidth;

		// The scroll offset stays within 0 to 5 cells. Tasks up to 3 sit at the start, tasks 8 and
		// up at -5 cells, and others at -(taskNum - 3) cells; for example, task 5 gives -2 cells.
		// clipOffset mirrors the position so the panel's clipping stays aligned.
		if(MonoInstance<GlobeMenu>.instance.taskNum <= 3){
			uiGetter.Scroll_ViewTask.transform.localPosition = new Vector3(0, uiGetter.Scroll_ViewTask.transform.localPosition.y, 0);
			uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().clipOffset = Vector3.zero;
		}else if(MonoInstance<GlobeMenu>.instance.taskNum >= 8){
			uiGetter.Scroll_ViewTask.transform.localPosition = new Vector3(-5f * wid, uiGetter.Scroll_ViewTask.transform.localPosition.y, 0);
			uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().clipOffset = new Vector2(5f * wid, 0);
		}else{
			uiGetter.Scroll_ViewTask.transform.localPosition = new Vector3(-(MonoInstance<GlobeMenu>.instance.taskNum - 3) * wid, uiGetter.Scroll_ViewTask.transform.localPosition.y, 0);
			uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().clipOffset = new Vector2((MonoInstance<GlobeMenu>.instance.taskNum - 3) * wid,0);
		}
		setTaskNum();
	}
	/// <summary>
	/// Shrinks the mode buttons and slides the task panel in. The first-task guide takes priority
	/// over the feature view.
	/// </summary>
	public void setTaskShow(){
		
		StartCoroutine(ButtonMainHide());
		StartCoroutine(baseShow(uiGetter.ContainerTask));
		uiGetter.buttonTaskPlay.transform.parent.gameObject.SetActiveRecursively(true);
		initTask();
		if(GameData.GetGameData(DataName.guide + 1.ToString(), 0) == 0){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType = GuideType.firstTask;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
		}else{
			Platform.ShowFeatureView();
		}
		// Leaving the shop's play flow swaps the bottom bars back, hides Play and clears both play
		// flags on the GlobeMenu UI instance.
		if(isPlaying || isSpePlay){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.bgBottom.active = true;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.bgBottom1.active = false;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay.SetActiveRecursively(false);
			MonoInstance<GlobeMenu>.instance.UI.isPlaying = false;
			MonoInstance<GlobeMenu>.instance.UI.isSpePlay = false;
		}
		
		
	}
	public void setTaskHide(){
		Platform.HideFeatureView();
		StartCoroutine(baseHide(uiGetter.ContainerTask));
		uiGetter.buttonTaskChapterLeft.active = false;
		uiGetter.buttonTaskChapterRight.active = false;
		uiGetter.buttonTaskPlay.transform.parent.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Picks the gun to equip for the selected task. The level index is taskNum + (chapterNum - 1)
	/// * 10; for example, chapter 2 task 3 gives 13. If the equipped gun's type is among
	/// recommend[num], it is kept. Otherwise the saved preferred gun of the first recommended type
	/// is used, or 0 if none is saved.
	/// </summary>
	private int getLimitNum(){
		int num = MonoInstance<GlobeMenu>.instance.taskNum + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) * 10;
		for(int i = 0; i < Globedata.recommend[num].Length; i++){
			if(Globedata.guntype[Globedata.gunNum] == Globedata.recommend[num][i]){
				return Globedata.gunNum;
			}
		}
		return GameData.GetGameData(DataName.gunPre + Globedata.recommend[num][0].ToString(), 0);
	}
	/// <summary>
	/// Refreshes the whole shop panel for the browsed gun GlobeMenu.gunNum: name, arrows, buy
	/// label, price, type tab, stat bars and upgrade buttons.
	/// </summary>
	public void initShopGunInfo(){
		uiGetter.labelGunName.GetComponent<UILabel>().text = Globedata.gunname[MonoInstance<GlobeMenu>.instance.gunNum];
		
		uiGetter.buttonGunLeft.active = true;
		uiGetter.buttonGunRight.active = true;
		// menuGunNum is the gun's position in its type's list. Position 0 hides the left arrow,
		// and the last index of the type's list hides the right arrow; types 1 to 4 use rightNum,
		// leftNum, midNum and awpNum respectively.
		if(Globedata.menuGunNum[MonoInstance<GlobeMenu>.instance.gunNum] == 0){
			uiGetter.buttonGunLeft.active = false;
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 1){
			if(Globedata.menuGunNum[MonoInstance<GlobeMenu>.instance.gunNum] == GlobeMenu.rightNum.Length - 1){
				uiGetter.buttonGunRight.active = false;
			}
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 2){
			if(Globedata.menuGunNum[MonoInstance<GlobeMenu>.instance.gunNum] == GlobeMenu.leftNum.Length - 1){
				uiGetter.buttonGunRight.active = false;
			}
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 3){
			if(Globedata.menuGunNum[MonoInstance<GlobeMenu>.instance.gunNum] == GlobeMenu.midNum.Length - 1){
				uiGetter.buttonGunRight.active = false;
			}
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 4){
			if(Globedata.menuGunNum[MonoInstance<GlobeMenu>.instance.gunNum] == GlobeMenu.awpNum.Length - 1){
				uiGetter.buttonGunRight.active = false;
			}
		}
		// An unowned gun reads "Buy" with its price shown, except gun 31, which reads "Only Spin"
		// with no price. An owned gun hides its price and reads "Selected" when equipped, "Select"
		// otherwise.
		if(GameData.GetGameData(DataName.gun + "" + (MonoInstance<GlobeMenu>.instance.gunNum), 0) == 0){
			uilab = uiGetter.buttonBuy.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			if(MonoInstance<GlobeMenu>.instance.gunNum == 31){
				uilab.text = "Only Spin";
				uiGetter.labelGunPrice.transform.parent.gameObject.SetActiveRecursively(false);
			}else{
				uilab.text = "Buy";
				uiGetter.labelGunPrice.transform.parent.gameObject.SetActiveRecursively(true);
			}
			uilab.color = Color.white;
		}else{
			uilab = uiGetter.buttonBuy.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			uiGetter.labelGunPrice.transform.parent.gameObject.SetActiveRecursively(false);
			if(Globedata.gunNum == MonoInstance<GlobeMenu>.instance.gunNum){
				uilab.text = "Selected";
				uilab.color = selectColor;
			}else{
				uilab.text = "Select";
				uilab.color = Color.white;
			}
		}
		
		// A gunprice of -1 switches the price label to the gem cost and swaps the icon sprite.
		if(Globedata.gunprice[MonoInstance<GlobeMenu>.instance.gunNum] == -1){
			uiGetter.labelGunPrice.GetComponent<UILabel>().text = Globedata.gungem[MonoInstance<GlobeMenu>.instance.gunNum].ToString();
			us = uiGetter.labelGunPrice.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			us.spriteName = "zuanshi";
		}else{
			uiGetter.labelGunPrice.GetComponent<UILabel>().text = Globedata.gunprice[MonoInstance<GlobeMenu>.instance.gunNum].ToString();
			us = uiGetter.labelGunPrice.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			us.spriteName = "shengli_0001_gold1";
		}
		// The tab for the gun's type gets a gray default color: type 1 marks Right, 2 marks Left,
		// 3 marks Mid, and any other type marks Awp.
		if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 1){
			uiGetter.buttonGunSwitchLeft.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchMid.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchRight.GetComponent<UIButton>().defaultColor = Color.gray;
			uiGetter.buttonGunSwitchAwp.GetComponent<UIButton>().defaultColor = Color.white;
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 2){
			uiGetter.buttonGunSwitchLeft.GetComponent<UIButton>().defaultColor = Color.gray;
			uiGetter.buttonGunSwitchMid.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchRight.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchAwp.GetComponent<UIButton>().defaultColor = Color.white;
		}else if(Globedata.guntype[MonoInstance<GlobeMenu>.instance.gunNum] == 3){
			uiGetter.buttonGunSwitchLeft.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchMid.GetComponent<UIButton>().defaultColor = Color.gray;
			uiGetter.buttonGunSwitchRight.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchAwp.GetComponent<UIButton>().defaultColor = Color.white;
		}else{
			uiGetter.buttonGunSwitchLeft.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchMid.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchRight.GetComponent<UIButton>().defaultColor = Color.white;
			uiGetter.buttonGunSwitchAwp.GetComponent<UIButton>().defaultColor = Color.gray;
		}
		setShopGunInfo(0, GameData.GetGunAtk(MonoInstance<GlobeMenu>.instance.gunNum), GameData.GetGunAtkNext(MonoInstance<GlobeMenu>.instance.gunNum));
		setShopGunInfo(1, GameData.GetGunReload(MonoInstance<GlobeMenu>.instance.gunNum), GameData.GetGunReloadNext(MonoInstance<GlobeMenu>.instance.gunNum));
		setShopGunInfo(2, GameData.GetGunStability(MonoInstance<GlobeMenu>.instance.gunNum), GameData.GetGunStabilityNext(MonoInstance<GlobeMenu>.instance.gunNum));
		setShopGunInfo(3, GameData.GetGunAccuracy(MonoInstance<GlobeMenu>.instance.gunNum), GameData.GetGunAccuracyNext(MonoInstance<GlobeMenu>.instance.gunNum));
		setShopGunInfo(4, GameData.GetGunBullet(MonoInstance<GlobeMenu>.instance.gunNum), GameData.GetGunBulletNext(MonoInstance<GlobeMenu>.instance.gunNum));
		
		
		// Saved upgrade levels default to -1, meaning no upgrade yet, so tnum is the next level
		// index from 0 to 9. A value of 10 means the stat is maxed, its add button hides and MAX
		// shows; otherwise the price comes from the stat's price array at [gun][tnum].
		int tnum = GameData.GetGameData(DataName.atk + "" + MonoInstance<GlobeMenu>.instance.gunNum, -1) + 1;
		// Unowned guns show no upgrade buttons and no MAX labels.
		if(GameData.GetGameData(DataName.gun + "" + (MonoInstance<GlobeMenu>.instance.gunNum), 0) == 0){
			uiGetter.buttonGunAdd1.SetActiveRecursively(false);
			uiGetter.buttonGunAdd2.SetActiveRecursively(false);
			uiGetter.buttonGunAdd3.SetActiveRecursively(false);
			uiGetter.buttonGunAdd4.SetActiveRecursively(false);
			uiGetter.buttonGunAdd5.SetActiveRecursively(false);
			for(int i = 0; i < 5; i++){
				uiGetter.labelMax[i].active = false;
			}
		}else{
			uiGetter.buttonGunAdd1.SetActiveRecursively(true);
			uiGetter.buttonGunAdd2.SetActiveRecursively(true);
			uiGetter.buttonGunAdd3.SetActiveRecursively(true);
			uiGetter.buttonGunAdd4.SetActiveRecursively(true);
			uiGetter.buttonGunAdd5.SetActiveRecursively(true);
			if(tnum == 10){
				uiGetter.buttonGunAdd1.SetActiveRecursively(false);
				uiGetter.labelMax[0].active = true;
			}else{
				uiGetter.labelMax[0].active = false;
				uiGetter.labelGunInfoPrice[0].GetComponent<UILabel>().text = Globedata.atk_priceArray[MonoInstance<GlobeMenu>.instance.gunNum][tnum].ToString();
			}
			// The same level check and price lookup repeat for reload, stability, accuracy and
			// bullet, each with its own price array.
			tnum = GameData.GetGameData(DataName.reload + "" + (MonoInstance<GlobeMenu>.instance.gunNum), -1) + 1;
			if(tnum == 10){
				uiGetter.buttonGunAdd2.SetActiveRecursively(false);
				uiGetter.labelMax[1].active = true;
			}else{
				uiGetter.labelGunInfoPrice[1].GetComponent<UILabel>().text = Globedata.ref_priceArray[MonoInstance<GlobeMenu>.instance.gunNum][tnum].ToString();
				uiGetter.labelMax[1].active = false;
			}
			tnum = GameData.GetGameData(DataName.stability + "" + (MonoInstance<GlobeMenu>.instance.gunNum), -1) + 1;
			if(tnum == 10){
				uiGetter.buttonGunAdd3.SetActiveRecursively(false);
				uiGetter.labelMax[2].active = true;
			}else{
				uiGetter.labelGunInfoPrice[2].GetComponent<UILabel>().text = Globedata.sta_priceArray[MonoInstance<GlobeMenu>.instance.gunNum][tnum].ToString();
				uiGetter.labelMax[2].active = false;
			}
			tnum = GameData.GetGameData(DataName.accuracy + "" + (MonoInstance<GlobeMenu>.instance.gunNum), -1) + 1;
			if(tnum == 10){
				uiGetter.buttonGunAdd4.SetActiveRecursively(false);
				uiGetter.labelMax[3].active = true;
			}else{
				uiGetter.labelGunInfoPrice[3].GetComponent<UILabel>().text = Globedata.acc_priceArray[MonoInstance<GlobeMenu>.instance.gunNum][tnum].ToString();
				uiGetter.labelMax[3].active = false;
			}
			tnum = GameData.GetGameData(DataName.bullet + "" + (MonoInstance<GlobeMenu>.instance.gunNum), -1) + 1;
			if(tnum == 10){
				uiGetter.buttonGunAdd5.SetActiveRecursively(false);
				uiGetter.labelMax[4].active = true;
			}else{
				uiGetter.labelGunInfoPrice[4].GetComponent<UILabel>().text = Globedata.bul_priceArray[MonoInstance<GlobeMenu>.instance.gunNum][tnum].ToString();
				uiGetter.labelMax[4].active = false;
			}
		}
	}
	/// <summary>
	/// Buys the next attack level for the browsed gun. For example, a stored level of 3 gives tnum
	/// 4: the cost is atk_priceArray[num][4], and 4 is saved. Buying tnum 9 reaches the cap, so the
	/// button hides at once.
	/// </summary>
	public void addGunAtk(){
		int num = MonoInstance<GlobeMenu>.instance.gunNum;
		int tnum = GameData.GetGameData(DataName.atk + "" + num, -1) + 1;
        print(tnum);
		if(tnum < 10){
			if(Globedata.moneyNum >= Globedata.atk_priceArray[num][tnum]){
				GameData.SetGameData(DataName.atk + "" + num, tnum);
				GameData.SetMoneyNum(Globedata.moneyNum - Globedata.atk_priceArray[num][tnum]);
				initMoneyLabel();
				Platform.FlurryLogEvent(12000 + num);
				initShopGunInfo();
				MonoInstance<AudioManager>.instance.play(Sounds.levelUp);
				if(tnum == 9){
					uiGetter.buttonGunAdd1.SetActiveRecursively(false);
					uiGetter.labelMax[0].active = true;
				}
			}else{
				uiGetter.dialogWindows.windowType = WindowType.money;
				uiGetter.dialogWindows.initDialog();
			}
		}else{
			uiGetter.buttonGunAdd1.SetActiveRecursively(false);
		}
		// The SecondPlay guide advances from step 0 on any press of this button, whether or not
		// the purchase went through.
		if(MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType == GuideType.SecondPlay && MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.step == 0){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.step++;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
		}
	}
	/// <summary>
	/// Same flow as addGunAtk for reload, using ref_priceArray and add button 2, without the guide
	/// step.
	/// </summary>
	public void addGunReload(){
		int num = MonoInstance<GlobeMenu>.instance.gunNum;
		int tnum = GameData.GetGameData(DataName.reload + "" + num, -1) + 1;
		if(tnum < 10){
			if(Globedata.moneyNum >= Globedata.ref_priceArray[num][tnum]){
				GameData.SetGameData(DataName.reload + "" + num, tnum);
				GameData.SetMoneyNum(Globedata.moneyNum - Globedata.ref_priceArray[num][tnum]);
				initMoneyLabel();
				Platform.FlurryLogEvent(12000 + num);
				initShopGunInfo();
				MonoInstance<AudioManager>.instance.play(Sounds.levelUp);
				if(tnum == 9){
					uiGetter.buttonGunAdd2.SetActiveRecursively(false);
					uiGetter.labelMax[1].active = true;
				}
			}else{
				uiGetter.dialogWindows.windowType = WindowType.money;
				uiGetter.dialogWindows.initDialog();
			}
		}else{
			uiGetter.buttonGunAdd2.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Same flow for stability, using sta_priceArray and add button 3.
	/// </summary>
	public void addGunStability(){
		int num = MonoInstance<GlobeMenu>.instance.gunNum;
		int tnum = GameData.GetGameData(DataName.stability + "" + num, -1) + 1;
		if(tnum < 10){
			if(Globedata.moneyNum >= Globedata.sta_priceArray[num][tnum]){
				GameData.SetGameData(DataName.stability + "" + num, tnum);
				GameData.SetMoneyNum(Globedata.moneyNum - Globedata.sta_priceArray[num][tnum]);
				initMoneyLabel();
				Platform.FlurryLogEvent(12000 + num);
				initShopGunInfo();
				MonoInstance<AudioManager>.instance.play(Sounds.levelUp);
				if(tnum == 9){
					uiGetter.buttonGunAdd3.SetActiveRecursively(false);
					uiGetter.labelMax[2].active = true;
				}
			}else{
				uiGetter.dialogWindows.windowType = WindowType.money;
				uiGetter.dialogWindows.initDialog();
			}
		}else{
			uiGetter.buttonGunAdd3.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Same flow for accuracy, using acc_priceArray and add button 4.
	/// </summary>
	public void addGunAccuracy(){
		int num = MonoInstance<GlobeMenu>.instance.gunNum;
		int tnum = GameData.GetGameData(DataName.accuracy + "" + num, -1) + 1;
		if(tnum < 10){
			if(Globedata.moneyNum >= Globedata.acc_priceArray[num][tnum]){
				GameData.SetGameData(DataName.accuracy + "" + num, tnum);
				GameData.SetMoneyNum(Globedata.moneyNum - Globedata.acc_priceArray[num][tnum]);
				initMoneyLabel();
				Platform.FlurryLogEvent(12000 + num);
				initShopGunInfo();MonoInstance<AudioManager>.instance.play(Sounds.levelUp);
				if(tnum == 9){
					uiGetter.buttonGunAdd4.SetActiveRecursively(false);
					uiGetter.labelMax[3].active = true;
				}
			}else{
				uiGetter.dialogWindows.windowType = WindowType.money;
				uiGetter.dialogWindows.initDialog();
			}
		}else{
			uiGetter.buttonGunAdd4.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Same flow for bullets, using bul_priceArray and add button 5.
	/// </summary>
	public void addGunBullet(){
		int num = MonoInstance<GlobeMenu>.instance.gunNum;
		int tnum = GameData.GetGameData(DataName.bullet + "" + num, -1) + 1;
		if(tnum < 10){
			if(Globedata.moneyNum >= Globedata.bul_priceArray[num][tnum]){
				GameData.SetGameData(DataName.bullet + "" + num, tnum);
				GameData.SetMoneyNum(Globedata.moneyNum - Globedata.bul_priceArray[num][tnum]);
				initMoneyLabel();
				Platform.FlurryLogEvent(12000 + num);
				initShopGunInfo();
				MonoInstance<AudioManager>.instance.play(Sounds.levelUp);
				if(tnum == 9){
					uiGetter.buttonGunAdd5.SetActiveRecursively(false);
					uiGetter.labelMax[4].active = true;
				}
			}else{
				uiGetter.dialogWindows.windowType = WindowType.money;
				uiGetter.dialogWindows.initDialog();
			}
		}else{
			uiGetter.buttonGunAdd5.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Opens the gun shop. When the main buttons are showing, it switches to the gun button set;
	/// otherwise it only re-activates mode button 4.
	/// </summary>
	public void setGunShow(){
		if(isMainFlag){
			StartCoroutine(changeButtonToGun());
			
		}else{
			uiGetter.ButtonMode[4].SetActiveRecursively(true);
		}
		if(isMoneyShop){
			isMoneyShop = false;
		}else{
			// In the play flow, a selected task beyond progress is pulled back to the highest
			// reachable level. For example, levelNum 17 gives chapter 2, task 7. A gun valid for
			// that task is then equipped.
			if(isPlaying){
				int num = MonoInstance<GlobeMenu>.instance.taskNum + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) * 10;
				int pNum = GameData.GetGameData(DataName.levelNum, 1);
				if(num > pNum){
					MonoInstance<GlobeMenu>.instance.chapterNum = (pNum - 1) / 10 + 1;
					MonoInstance<GlobeMenu>.instance.taskNum = pNum % 10;
					if(MonoInstance<GlobeMenu>.instance.taskNum == 0){
						MonoInstance<GlobeMenu>.instance.taskNum = 10;
					}
				}
				int gid = getLimitNum();
				MonoInstance<GlobeMenu>.instance.gunNum = gid;
				Globedata.gunNum = gid;
				GameData.SetGunNum(Globedata.gunNum);
			}else{
				// Outside the play flow and the money-shop return, browsing starts at the equipped
				// gun.
				MonoInstance<GlobeMenu>.instance.gunNum = Globedata.gunNum;
			}
		}
		changeGunShow();
		StartCoroutine(baseShow(uiGetter.ContainerGunShop));
		initShopGunInfo();
		if(isPlaying || isSpePlay){
			if(isPlaying){
				int num = MonoInstance<GlobeMenu>.instance.taskNum + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) * 10;
				// gunLock is indexed by gun type minus 1, so only the task's recommended types are
				// unlocked.
				for(int i = 0 ; i < Globedata.recommend[num].Length; i++){
					uiGetter.gunLock[Globedata.recommend[num][i] - 1].SetActiveRecursively(false);
				}
			}
			uiGetter.ButtonPlay.SetActiveRecursively(true);
			uiGetter.dialogReward.bgBottom.active = false;
			uiGetter.bgBottom1.active = true;
		}
		if(!isPlaying){
			// Outside the play flow, all four type locks are removed.
			for(int i = 0 ; i < 4; i++){
				uiGetter.gunLock[i].SetActiveRecursively(false);
			}
		}
		
		
		if(isPlaying){
			if(GameData.GetGameData(DataName.guide + 2.ToString(), 0) == 0){
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType = GuideType.firstPlay;
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
			}else{
				// Guide 2 runs first. After it, guide 3 runs on level 2 and guide 4 on level 4,
				// each only while its flag is unset.
				int chap = MonoInstance<GlobeMenu>.instance.taskNum + 10 * (MonoInstance<GlobeMenu>.instance.chapterNum - 1);
				if(chap == 2){
					if(GameData.GetGameData(DataName.guide + 3.ToString(), 0) == 0){
						MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType = GuideType.SecondPlay;
						MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
					}
				}
				if(chap == 4){
					if(GameData.GetGameData(DataName.guide + 4.ToString(), 0) == 0){
						MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.guideType = GuideType.FourPlay;
						MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.init();
					}
				}
			}
		}
		
		
		
		
	}
	/// <summary>
	/// Hides the download indicator, shrinks the displayed gun, slides the shop out and hides its
	/// arrows and mode button 4.
	/// </summary>
	public void setGunHide(){
		uiGetter.spriteDownload.SetActiveRecursively(false);
		StartCoroutine(gunHide(MonoInstance<GlobeMenu>.instance.gunNum));
		StartCoroutine(baseHide(uiGetter.ContainerGunShop));
		uiGetter.buttonGunLeft.active = false;
		uiGetter.buttonGunRight.active = false;
		MonoInstance<GlobeMenu>.instance.gunShopPos.active = false;
		uiGetter.ButtonMode[4].SetActiveRecursively(false);
	}
	/// <summary>
	/// Like setGunHide, but leaves the displayed gun and mode button 4 untouched.
	/// </summary>
	public void setGunHideNotGun(){
		StartCoroutine(baseHide(uiGetter.ContainerGunShop));
		uiGetter.buttonGunLeft.active = false;
		uiGetter.buttonGunRight.active = false;
		MonoInstance<GlobeMenu>.instance.gunShopPos.active = false;
	}
	public void setItemShow(){
		StartCoroutine(baseShow(uiGetter.dialogItem.gameObject));
		uiGetter.dialogItem.initDialog();
	}
	public void setItemHide(){
		StartCoroutine(baseHide(uiGetter.dialogItem.gameObject));
	}
	public void setCombineShow(){
		changeGunShow();
		StartCoroutine(baseShow(uiGetter.ContainerCombine));
		uiGetter.dialogCombine.initCombine();
	}
	public void setCombineHide(){
		StartCoroutine(baseHide(uiGetter.ContainerCombine));
	}
	public void setMoneyShow(){
		StartCoroutine(ButtonMainHide());
		StartCoroutine(baseShow(uiGetter.dialogMoney.gameObject));
		if(isPlaying || isSpePlay){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.bgBottom.active = true;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.bgBottom1.active = false;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay.SetActiveRecursively(false);
		}
		uiGetter.dialogMoney.initDialog();
	}
	public void setMoneyHide(){
		StartCoroutine(baseHide(uiGetter.dialogMoney.gameObject));
		uiGetter.dialogMoney.hide();
	}
	public void changeMoney(){
		StartCoroutine(changeMoneyGem());
	}
	public void setDoomShow(){
		StartCoroutine(baseShow(uiGetter.ContainerDoom));
	}
	public void setDoomHide(){
		StartCoroutine(baseHide(uiGetter.ContainerDoom));
	}
	/// <summary>
	/// Springs the task list one cell to the right, clamped at 0, with strength 6.
	/// </summary>
	public void setTaskLeft(){
		UIGrid grid = uiGetter.Scroll_ViewTask.transform.FindChild("Grid").GetComponent<UIGrid>();
		float wid = grid.cellWidth;
		Vector3 pos = uiGetter.Scroll_ViewTask.transform.localPosition + new Vector3(wid, 0, 0);
		if(pos.x > 0){
			pos.x = 0;
		}
		SpringPanel.Begin(uiGetter.Scroll_ViewTask, pos, 6f);
	}
	/// <summary>
	/// Springs the task list one cell to the left, clamped at -5 cells, the same range initTask
	/// uses.
	/// </summary>
	public void setTaskRight(){
		UIGrid grid = uiGetter.Scroll_ViewTask.transform.FindChild("Grid").GetComponent<UIGrid>();
		float wid = grid.cellWidth;
		Vector3 pos = uiGetter.Scroll_ViewTask.transform.localPosition - new Vector3(wid, 0, 0);
		
		if(pos.x < -5f * wid){
			pos.x = -5f * wid;
		}
		SpringPanel.Begin(uiGetter.Scroll_ViewTask, pos, 6f);
	}
	/// <summary>
	/// Shows the main screen at once, without animation. After a loss, the sale dialog opens once,
	/// and only when neither gun 32 nor 33 is owned and neither saleFlag nor saleLose is set.
	/// saleLose keeps it from opening again.
	/// </summary>
	public void setMainTrue(){
		if(Globedata.isLose && GameData.GetGameData(DataName.gun + "32", 0) == 0 && GameData.GetGameData(DataName.gun + "33", 0) == 0 && GameData.GetGameData(DataName.saleFlag, 0) == 0 && GameData.GetGameData(DataName.saleLose, 0) == 0){
			GameData.SetGameData(DataName.saleLose, 1);
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSale.SetActiveRecursively(true);
		}
		initMainGunData();
		uiGetter.labelName.GetComponent<UILabel>().text = Globedata.gunname[Globedata.gunNum];
		uiGetter.ContainerMain.SetActiveRecursively(true);
		MonoInstance<GlobeMenu>.instance.gunPos.active = true;
		initMainGunLeftAndRight();
		initFillTime();
		if(GameData.GetGameData(DataName.special, 0) == 0){
			uiGetter.speLock.active = true;
			uiGetter.speTime.active = false;
		}else{
			uiGetter.speLock.active = false;
			uiGetter.speTime.active = true;
		}
	}
	/// <summary>
	/// Turns on the scale tween of the sale button's parent and opens the first-run dialog.
	/// </summary>
	public void setFirstTrue(){
		uiGetter.buttonSale.transform.parent.GetComponent<TweenScale>().enabled = true;
		uiGetter.dialogFirst.initDialog();
	}
	/// <summary>
	/// Sets up the special mode at once: hides mode buttons 0-3, titles the screen for the current
	/// menuType and swaps the background.
	/// </summary>
	public void setSpeGameTrue(){
		for(int i = 0 ; i < 4; i ++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].SetActiveRecursively(false);
			}
		}
        uiGetter.labelName.GetComponent<UILabel>().text = getText();
        uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "img_ditu_diwen";
		uiGetter.ContainerSpe.SetActiveRecursively(true);
		uiGetter.dialogSpeGame.initSpe();
	}
	/// <summary>
	/// Opens the gun shop without the slide animation and removes all four type locks.
	/// </summary>
	public void setShopTrue(){
		if(isMainFlag){
			StartCoroutine(changeButtonToGun());
		}
		changeGunShow();
		uiGetter.ContainerGunShop.SetActiveRecursively(true);
		initShopGunInfo();
		for(int i = 0; i < 4; i++){
			uiGetter.gunLock[i].SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// initTask runs here and again inside setTaskShow.
	/// </summary>
	public void setTaskTrue(){
		initTask();
		setTaskShow();
	}
	public void changeGunHide(){
		StartCoroutine(gunHide(MonoInstance<GlobeMenu>.instance.gunNum));
	}
	public void startGunShow(GameObject obj){
		StartCoroutine(gunShow(obj.transform));
	}
	/// <summary>
	/// Shows the download indicator for a gun that is not cached. A bundled gun is instantiated and
	/// grown in through gunShow. Any other gun is only requested, and nothing is grown here.
	/// </summary>
	public void changeGunShow(){
		if(!DontDestroyObject<CachingLoadExample>.instance.isCached(MonoInstance<GlobeMenu>.instance.gunNum)){
			uiGetter.spriteDownload.SetActiveRecursively(true);
		}else{
			uiGetter.spriteDownload.SetActiveRecursively(false);
		}
		initShopGunInfo();
		for(int i = 0; i < Globedata.gunInNum.Length; i++){
			if(Globedata.gunInNum[i] == MonoInstance<GlobeMenu>.instance.gunNum){
				GameObject obj = Instantiate(Resources.Load("gun/gun" + MonoInstance<GlobeMenu>.instance.gunNum)) as GameObject;
				startGunShow(DontDestroyObject<CachingLoadExample>.instance.changeObjectShop(obj));
				return ;
			}
		}
		DontDestroyObject<CachingLoadExample>.instance.getDownload(MonoInstance<GlobeMenu>.instance.gunNum);
	}
	/// <summary>
	/// A flag of true moves to the previous chapter, false to the next, kept within 1 to 6. The
	/// selection resets to task 1 before the slide animation and the rebuild.
	/// </summary>
	public void setChapterNum(bool flag){
		if(uiGetter.buttonTaskChapterLeft.transform.parent == null){
			return ;
		}
		if(flag == true){
			if(MonoInstance<GlobeMenu>.instance.chapterNum == 1){
				return ;
			}
			MonoInstance<GlobeMenu>.instance.chapterNum--;
		}else{
			if(MonoInstance<GlobeMenu>.instance.chapterNum == 6){
				return ;
			}
			MonoInstance<GlobeMenu>.instance.chapterNum++;
		}
		
		MonoInstance<GlobeMenu>.instance.taskNum = 1;
		StartCoroutine(changeChapterNum(flag));
		initTask();
	}
	/// <summary>
	/// Selects GlobeMenu.taskNum within the current chapter and fills the task details. A task
	/// beyond levelNum is refused by restoring preTaskNum.
	/// </summary>
	public void setTaskNum(){
		int num = MonoInstance<GlobeMenu>.instance.taskNum + 10 * (MonoInstance<GlobeMenu>.instance.chapterNum - 1);
		
		if(num > GameData.GetGameData(DataName.levelNum, 1)){
			MonoInstance<GlobeMenu>.instance.taskNum = preTaskNum;
			return;
		}
		if(preTaskNum != 0){
			uiGetter.buttonTask[preTaskNum - 1].GetComponent<UISprite>().spriteName = "xuanguan-anniu-no";
			uiGetter.buttonTask[preTaskNum - 1].GetComponent<UIButton>().normalSprite = "xuanguan-anniu-no";
			uiGetter.buttonTask[preTaskNum - 1].GetComponent<UISprite>().MakePixelPerfect();
		}

		
		// Highlights the new button and remembers it so the next call can reset it.
		uiGetter.buttonTask[MonoInstance<GlobeMenu>.instance.taskNum - 1].GetComponent<UISprite>().spriteName = "auanguan-anniu-yes";
		uiGetter.buttonTask[MonoInstance<GlobeMenu>.instance.taskNum - 1].GetComponent<UIButton>().normalSprite = "auanguan-anniu-yes";
		uiGetter.buttonTask[MonoInstance<GlobeMenu>.instance.taskNum - 1].GetComponent<UISprite>().MakePixelPerfect();

		preTaskNum = MonoInstance<GlobeMenu>.instance.taskNum;
		
		
		// Level indexes outside levelType stop the method before any per-level array is read.
		if(num >= Globedata.levelType.Length){
			return ;
		}
		
		uiGetter.spriteTask.GetComponent<UISprite>().spriteName = "main" + (Globedata.levelSceneNum[num] + 1).ToString();
		uiGetter.labelTaskInfo.GetComponent<UILabel>().text = Globedata.info[num];	
		if(uiGetter.labelTaskAim[0].active){
			
		}
		// Objective text depends on level type. Type 1 is a score target, type 2 a hostage count
		// and type 5 a boss. Other types leave the previous text in place.
		if(Globedata.levelType[num] == 1){
			// Kill
			uiGetter.labelTaskAim[0].GetComponent<UILabel>().text = "Shoot down the target,\nAchieve " + Globedata.levelScore[num][2] + " score.";
			uiGetter.labelTaskAim[1].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission1[num] - 1] + Globedata.exmN1[num];
			uiGetter.labelTaskAim[2].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission2[num] - 1] + Globedata.exmN2[num];
		}else if(Globedata.levelType[num] == 2){
			//Escort
			uiGetter.labelTaskAim[0].GetComponent<UILabel>().text = "Rescue " + Globedata.levelScore[num][2] + " hostages.\n";
			uiGetter.labelTaskAim[1].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission1[num] - 1] + Globedata.exmN1[num];
			uiGetter.labelTaskAim[2].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission2[num] - 1] + Globedata.exmN2[num];
		}else if(Globedata.levelType[num] == 5){
			//Boss
			uiGetter.labelTaskAim[0].GetComponent<UILabel>().text = "Find out and defeat the\n Boss.";
			uiGetter.labelTaskAim[1].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission1[num] - 1] + Globedata.exmN1[num];
			uiGetter.labelTaskAim[2].GetComponent<UILabel>().text = Utils.AimName[Globedata.exmission2[num] - 1] + Globedata.exmN2[num];
		}
		// Lights the first sNum of the three star sprites; for example, 2 stars light stars 0 and
		// 1.
		int sNum = GameData.GetGameData(DataName.levelStar + "" + num, 0);
		for(int i = 0; i < 3; i++){
			if(i < sNum){
				uiGetter.spriteStar[i].transform.FindChild("Sprite").gameObject.SetActiveRecursively(true);
			}else{
				uiGetter.spriteStar[i].transform.FindChild("Sprite").gameObject.SetActiveRecursively(false);
			}
		}
		// Shows one or two recommended gun icons. Other lengths leave both icons as they were.
		if(Globedata.recommend[num].Length == 1){
			uiGetter.taskLimit[0].GetComponent<UISprite>().spriteName = Utils.getGunSpriteName(Globedata.recommend[num][0]);
			uiGetter.taskLimit[0].GetComponent<UISprite>().MakePixelPerfect();
			uiGetter.taskLimit[0].SetActiveRecursively(true);
			uiGetter.taskLimit[1].SetActiveRecursively(false);
		}else if(Globedata.recommend[num].Length == 2){
			uiGetter.taskLimit[0].GetComponent<UISprite>().spriteName = Utils.getGunSpriteName(Globedata.recommend[num][0]);
			uiGetter.taskLimit[0].GetComponent<UISprite>().MakePixelPerfect();
			uiGetter.taskLimit[1].GetComponent<UISprite>().spriteName = Utils.getGunSpriteName(Globedata.recommend[num][1]);
			uiGetter.taskLimit[1].GetComponent<UISprite>().MakePixelPerfect();
			uiGetter.taskLimit[0].SetActiveRecursively(true);
			uiGetter.taskLimit[1].SetActiveRecursively(true);
		}
	} 
	/// <summary>
	/// Returns the title for the current menuType. Types not listed, such as the first-run menu,
	/// return null.
	/// </summary>
	public string getText(){
		if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.main){
			return Globedata.gunname[Globedata.gunNum];
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.task){
			return "Chapter " + MonoInstance<GlobeMenu>.instance.chapterNum;
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop){
			return "Gun Shop";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.combine){
			return "Combine";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.doomMode){
			return "Doom Mode";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.comMode){
			return "Competitive Game";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.speMode){
			return "Special";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.moneyShop){
			return "Money Shop";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.itemShop){
			return "Item Shop";
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.reward){
			return "Spin";
		}
		return null;
	}
	/// <summary>
	/// Over 0.5 s, the title's parent rises at 500 units per second for the first 0.25 s. The text
	/// then switches once, and the parent falls back down. The saved position is restored at the
	/// end. An inactive label gets its new text immediately.
	/// </summary>
	private IEnumerator nameChange(){
		float time = 0.5f;
		bool flag = true;
		Vector3 pos = uiGetter.labelName.transform.parent.localPosition;
		Vector3 pre = uiGetter.labelName.transform.parent.localPosition;
		if(!uiGetter.labelName.active){
			uiGetter.labelName.GetComponent<UILabel>().text = getText();
		}
		while(time > 0){
			if(time > 0.25f){
				pos.y += 500f * Time.deltaTime;
			}else{
				if(flag){
					uiGetter.labelName.GetComponent<UILabel>().text = getText();
					flag = false;
				}
				pos.y -= 500f * Time.deltaTime;
			}
			uiGetter.labelName.transform.parent.localPosition = pos;
			time -= Time.deltaTime;
			yield return null;
		}
		uiGetter.labelName.transform.parent.localPosition = pre;
	}
	/// <summary>
	/// Each frame the gun scale moves 20% toward zero and the info bar drops 5 units, so the drop
	/// depends on frame rate. The scale is reset to one afterwards so the next show starts clean.
	/// </summary>
	private IEnumerator mainHide(){
		isHideFlag = true;
		Vector3 pos1 = uiGetter.ContainerGunInfo.transform.localPosition;
		float time = 0.5f;
		while(time > 0){
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = 
				Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.zero, 0.2f);
			pos1.y -= 5f;
			uiGetter.ContainerGunInfo.transform.localPosition = pos1;
			time -= Time.deltaTime;
			yield return null;
		}
		MonoInstance<GlobeMenu>.instance.gunPos.SetActiveRecursively(false);
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.one;
		isShow = false;
		Destroy(gunMainNow);
		gunMainNow = null;
		uiGetter.ContainerMain.SetActiveRecursively(false);
		isHideFlag = false;
	}
	/// <summary>
	/// Pops the gun in from zero scale and slides the info bar from y -188 to -108 over 0.5 s, then
	/// snaps both to their final values.
	/// </summary>
	private IEnumerator mainShow(){
		isShowFlag = true;
		StartCoroutine(nameChange());
		float speed = 0.2f;
		uiGetter.ContainerGunInfo.transform.localPosition = new Vector3(0, -188, 0);
		Vector3 pos = new Vector3(0, -108, 0);
		float time = 0.5f;
		MonoInstance<GlobeMenu>.instance.gunPos.active = true;
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.zero;
		uiGetter.ContainerMain.SetActiveRecursively(true);
		while(time > 0){
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = 
				Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.one, speed);
			uiGetter.ContainerGunInfo.transform.localPosition = 
				Vector3.Lerp(uiGetter.ContainerGunInfo.transform.localPosition, pos, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.one;
		uiGetter.ContainerGunInfo.transform.localPosition = pos;
		isShowFlag = false;
	}
	/// <summary>
	/// Turns on or off the divider line of the current menu type: task uses 3, gun shop 4, doom 2
	/// and item shop 5. Other types have no line.
	/// </summary>
	private void lineFun(bool flag){
		if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.task){
			uiGetter.spriteLine[3].SetActiveRecursively(flag);
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop){
			uiGetter.spriteLine[4].SetActiveRecursively(flag);
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.doomMode){
			uiGetter.spriteLine[2].SetActiveRecursively(flag);
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.itemShop){
			uiGetter.spriteLine[5].SetActiveRecursively(flag);
		}
	}
	/// <summary>
	/// Slides the panel's child named "pos" toward x -800 for 0.5 s, then deactivates the whole
	/// panel. The panel must have that child.
	/// </summary>
	private IEnumerator baseHide(GameObject obj){
		isHideFlag = true;
		float speed = 0.2f;
		float time = 0.5f;
		Transform ts = obj.transform.FindChild("pos");
		Vector3 pos = new Vector3(-800, 0, 0);
		lineFun(false);
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, pos, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		obj.SetActiveRecursively(false);
		isHideFlag = false;
	}
	/// <summary>
	/// Starts "pos" at x +800 and eases it to the origin over 0.7 s. While on the task menu, the
	/// panel and buttons are dirtied every frame so they redraw during the slide.
	/// </summary>
	private IEnumerator baseShow(GameObject obj){
		isShowFlag = true;
		StartCoroutine(nameChange());
		float speed = 0.2f;
		float time = 0.7f;
		Transform ts = obj.transform.FindChild("pos");
		ts.localPosition = new Vector3(800, 0, 0);
		obj.SetActiveRecursively(true);
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, Vector3.zero, speed);
			time -= Time.deltaTime;
			if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.task){
				uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().SetDirty();
				bugForLable();
			}
			yield return null;
		}
		ts.localPosition = Vector3.zero;
		isShowFlag = false;
		lineFun(true);
	}
	/// <summary>
	/// Grows mode buttons 0-3 from zero to full scale over 0.3 s, skipping null slots.
	/// </summary>
	private IEnumerator ButtonMainShow(){
		float speed = 0.4f;
		float time = 0.3f;
		for(int i = 0; i < 4; i++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].transform.localScale = Vector3.zero;
				uiGetter.ButtonMode[i].SetActiveRecursively(true);
			}
		}
		while(time > 0){
			for(int i = 0; i < 4; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.one, speed);
				}
			}
			time -= Time.deltaTime;
			yield return null;
		}
		for(int i = 0; i < 4; i++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].transform.localScale = Vector3.one;
			}
		}
	}
	/// <summary>
	/// Shrinks all nine mode button slots (0-8) and then deactivates them.
	/// </summary>
	private IEnumerator ButtonMainHide(){
		float speed = 0.2f;
		float time = 0.3f;
		
		while(time > 0){
			for(int i = 0; i < 9; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.zero, speed);
				}
			}
			time -= Time.deltaTime;
			yield return null;
		}
		for(int i = 0; i < 9; i++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].SetActiveRecursively(false);
			}
		}
	}
	/// <summary>
	/// Restores the default background, fades the container's alpha toward 0 and grows buttons 0-3
	/// back to full scale.
	/// </summary>
	private IEnumerator speHide(GameObject obj){
		isHideFlag = true;
		float speed = 0.2f;
		float time = 0.5f;
		UIWidget uiWidget = obj.GetComponent<UIWidget>();
		uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "zhuye_0030_beijing 1";
		while(time > 0){
			for(int i = 0; i < 4; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.one, 0.4f);
				}
			}
			uiWidget.alpha = Mathf.Lerp(uiWidget.alpha, 0, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		obj.SetActiveRecursively(false);
		isHideFlag = false;
	}
	/// <summary>
	/// Hides the mode buttons, swaps the background and fades the container in at 5% per frame for
	/// 0.8 s before forcing alpha to 1.
	/// </summary>
	private IEnumerator speShow(GameObject obj){
		StartCoroutine(ButtonMainHide());
		isShowFlag = true;
		StartCoroutine(nameChange());
		float speed = 0.05f;
		float time = 0.8f;
		uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "img_ditu_diwen";
		UIWidget uiWidget = obj.GetComponent<UIWidget>();
		uiWidget.alpha = 0f;
		obj.SetActiveRecursively(true);
		while(time > 0){
			uiWidget.alpha = Mathf.Lerp(uiWidget.alpha, 1, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		uiWidget.alpha = 1;
		isShowFlag = false;
	}
	/// <summary>
	/// A flag of false slides the task panel out to the left and back in from the right; true does
	/// the reverse. The exit takes 0.2 s and the entry 0.5 s, and the panel is dirtied each frame.
	/// </summary>
	private IEnumerator changeChapterNum(bool flag){
		isShowFlag = true;
		StartCoroutine(nameChange());
		float speed = 0.2f;
		float time = 0.2f;
		Transform ts = uiGetter.ContainerTask.transform.FindChild("pos");
		Vector3 pos;
		if(flag == false){
			pos = new Vector3(-800, 0, 0);
		}else{
			pos = new Vector3(800, 0, 0);
		}
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, pos, speed);
			uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().SetDirty();
			time -= Time.deltaTime;
			yield return null;
		}
		time = 0.5f;
		
		if(flag == false){
			ts.localPosition = new Vector3(800, 0, 0);
		}else{
			ts.localPosition = new Vector3(-800, 0, 0);
		}
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, Vector3.zero, speed);
			uiGetter.Scroll_ViewTask.GetComponent<UIPanel>().SetDirty();
			time -= Time.deltaTime;
			yield return null;
		}
		ts.localPosition = Vector3.zero;
		isShowFlag = false;
	}
	/// <summary>
	/// Shrinks and deactivates buttons 0-3, then grows buttons 4-8. Button 4 is skipped while
	/// isItem is set, and button 8 while in either play flow; skipped slots are not activated here.
	/// </summary>
	private IEnumerator changeButtonToGun(){
		isChangeFlag = true;
		float time = 0.3f;
		float speed = 0.4f;
		while(time > 0){
			time -= Time.deltaTime;
			for(int i = 0; i < 4; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = 
					Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.zero, speed);
				}
			}
			yield return null;
		}
		for(int i = 0; i < 4; i++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].SetActiveRecursively(false);
			}
		}
		for(int i = 4; i < 9; i++){
			if(uiGetter.ButtonMode[i] != null){
				if(isItem && i == 4){
					continue;
				}
				if(isPlaying && i == 8){
					continue;
				}
				if(isSpePlay && i == 8){
					continue;
				}
				uiGetter.ButtonMode[i].SetActiveRecursively(true);
				uiGetter.ButtonMode[i].transform.localScale = Vector3.zero;
			}
		}
		time = 0.3f;
		while(time > 0){
			time -= Time.deltaTime;
			for(int i = 4; i < 9; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = 
						Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.one, speed);
				}
			}
			yield return null;
		}
		for(int i = 0; i < 9; i++){
			{
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = Vector3.one;
				}
			}
		}
		isItem = false;
		isMainFlag = false;
		isChangeFlag = false;
	}
	/// <summary>
	/// Target scale is 1.1 for gun 28 and 1.5 for all others. The previous shop gun is destroyed
	/// only once the new one is fully grown.
	/// </summary>
	private IEnumerator gunShow(Transform ts){
		isGunShowFlag = true;
		float time = 0.3f;
		uiGetter.spriteDownload.SetActiveRecursively(false);
		MonoInstance<GlobeMenu>.instance.gunShopPos.active = true;
		ts.localScale = Vector3.zero;
		ts.gameObject.SetActiveRecursively(true);
		float scale ;
		if(MonoInstance<GlobeMenu>.instance.gunNum == 28){
			scale = 1.1f;
		}else{
			scale = 1.5f;
		}
		while(time > 0){
			time -= Time.deltaTime;
			ts.localScale = Vector3.Lerp(ts.localScale, Vector3.one * scale, 0.2f);
			yield return null;
		}
		ts.localScale = Vector3.one * scale;
		if(gunShowPre != null){
			Destroy(gunShowPre);
			gunShowPre = null;
		}
		gunShowNow = ts.gameObject;
		isGunShowFlag = false;
	}
	/// <summary>
	/// Keeps the current shop gun as gunShowPre and shrinks it for 0.3 s. The loop stops early if
	/// its transform is destroyed.
	/// </summary>
	private IEnumerator gunHide(int num){
		isGunHideFlag = true;
		float time = 0.3f;
		if(gunShowNow != null){
			gunShowPre = gunShowNow;
			Transform ts = gunShowNow.transform;
			while(time > 0 && ts != null){
				time -= Time.deltaTime;
				ts.localScale = Vector3.Lerp(ts.localScale, Vector3.zero, 0.2f);
				yield return null;
			}
			gunShowNow.SetActiveRecursively(false);
		}
		isGunHideFlag = false;
	}
	/// <summary>
	/// Shrinks and deactivates buttons 4-8 only. Buttons 0-3 are brought back separately by
	/// ButtonMainShow.
	/// </summary>
	private IEnumerator changeButtonToMain(){
		isChangeFlag = true;
		float time = 0.3f;
		float speed = 0.3f;
		while(time > 0){
			time -= Time.deltaTime;
			for(int i = 4; i < 9; i++){
				if(uiGetter.ButtonMode[i] != null){
					uiGetter.ButtonMode[i].transform.localScale = 
					Vector3.Lerp(uiGetter.ButtonMode[i].transform.localScale, Vector3.zero, speed);
				}
			}
			yield return null;
		}
		for(int i = 4; i < 9; i++){
			if(uiGetter.ButtonMode[i] != null){
				uiGetter.ButtonMode[i].SetActiveRecursively(false);
			}
		}
		isMainFlag = true;
		isChangeFlag = false;
	}
	/// <summary>
	/// Slides the money dialog out, flips it between gem and money views, rebuilds it and slides it
	/// back in from the right.
	/// </summary>
	private IEnumerator changeMoneyGem(){
		isShowFlag = true;
		float speed = 0.2f;
		float time = 0.2f;
		Transform ts = uiGetter.dialogMoney.gameObject.transform.FindChild("pos");
		Vector3 pos = new Vector3(-800, 0, 0);
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, pos, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		uiGetter.dialogMoney.isGem = !uiGetter.dialogMoney.isGem;
		uiGetter.dialogMoney.initDialog();
		time = 0.5f;
		ts.localPosition = new Vector3(800, 0, 0);
		while(time > 0){
			ts.localPosition = Vector3.Lerp(ts.localPosition, Vector3.zero, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		ts.localPosition = Vector3.zero;
		isShowFlag = false;
	}
	/// <summary>
	/// Slides the info bar away and enlarges the gun to 1.2 scale, then shows the fire sprite and
	/// hides the main container.
	/// </summary>
	private IEnumerator mainHideSp(){
		isHideFlag = true;
		Vector3 pos1 = uiGetter.ContainerGunInfo.transform.localPosition;
		float time = 0.5f;
		while(time > 0){
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.one * 1.2f, 0.1f);
			pos1.y -= 5f;
			uiGetter.ContainerGunInfo.transform.localPosition = pos1;
			time -= Time.deltaTime;
			yield return null;
		}
		uiGetter.spriteFire.SetActiveRecursively(true);
		uiGetter.ContainerMain.SetActiveRecursively(false);
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.one * 1.2f;
		isHideFlag = false;
	}
	/// <summary>
	/// Reverses mainHideSp: hides the fire sprite and returns the info bar and gun scale to normal.
	/// </summary>
	private IEnumerator mainShowSp(){
		isShowFlag = true;
		float speed = 0.2f;
		uiGetter.ContainerGunInfo.transform.localPosition = new Vector3(0, -188, 0);
		Vector3 pos = new Vector3(0, -108, 0);
		float time = 0.5f;
		uiGetter.spriteFire.SetActiveRecursively(false);
		uiGetter.ContainerMain.SetActiveRecursively(true);
		while(time > 0){
			uiGetter.ContainerGunInfo.transform.localPosition = 
				Vector3.Lerp(uiGetter.ContainerGunInfo.transform.localPosition, pos, speed);
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = 
				Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.one, speed);
			time -= Time.deltaTime;
			yield return null;
		}
		uiGetter.ContainerGunInfo.transform.localPosition = pos;
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.one;
		isShowFlag = false;
	}
	/// <summary>
	/// Alternates between the enlarged-gun view and the normal main view on each call.
	/// </summary>
	public void ShowGun(){
		if(isShow){
			StartCoroutine(mainShowSp());
			initMainGunLeftAndRight();
		}else{
			uiGetter.mainGunLeft.active = false;
			uiGetter.mainGunRight.active = false;
			StartCoroutine(mainHideSp());
		}
		isShow = !isShow;
	}
	/// <summary>
	/// Shows both arrows, then hides each at its end of gunQue and clamps gunQueNow into range. For
	/// example, with length 3 and index 2, the right arrow hides. With an empty queue, both arrows
	/// hide and gunQueNow ends at -1.
	/// </summary>
	private void initMainGunLeftAndRight(){
		uiGetter.mainGunLeft.active = true;
		uiGetter.mainGunRight.active = true;
		if(gunQueNow <= 0){
			uiGetter.mainGunLeft.active = false;
		}
		if(gunQueNow < 0){
			gunQueNow = 0;
		}
		if(gunQueNow >= gunQueLen - 1){
			uiGetter.mainGunRight.active = false;
		}
		if(gunQueNow > gunQueLen - 1){
			gunQueNow = gunQueLen - 1;
		}
	}
	/// <summary>
	/// While in the gun shop, shows download progress for the browsed gun. For example, progress
	/// 0.4 with gunMemory 2000 shows "800/2000KB". A gun still in the queue shows "Waiting". The
	/// timers refresh every frame in every menu.
	/// </summary>
	void Update(){
		if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop){
		if(DontDestroyObject<CachingLoadExample>.instance.wwwFlag[MonoInstance<GlobeMenu>.instance.gunNum]){
			progress = DontDestroyObject<CachingLoadExample>.instance.www[MonoInstance<GlobeMenu>.instance.gunNum].progress;
			if(progress < 1){
				uiGetter.spriteDownload.GetComponent<UISprite>().fillAmount = progress;
				progressNum = (int)(progress * Globedata.gunMemory[MonoInstance<GlobeMenu>.instance.gunNum]);
				uiGetter.spriteDownload.transform.FindChild("Label").GetComponent<UILabel>().text = progressNum + "/" + Globedata.gunMemory[MonoInstance<GlobeMenu>.instance.gunNum] + "KB";
			}	
		}else if(DontDestroyObject<CachingLoadExample>.instance.isInQueue(MonoInstance<GlobeMenu>.instance.gunNum)){
			progress = 0f;
			uiGetter.spriteDownload.GetComponent<UISprite>().fillAmount = progress;
			progressNum = (int)(progress * 100);
			uiGetter.spriteDownload.transform.FindChild("Label").GetComponent<UILabel>().text = "Waiting";
		}
		}
		initFillTime();
		initSpeGameTime();
	}
	/// <summary>
	/// Moves the index first and clamps it in initMainGunLeftAndRight, so mainGunChange reads a
	/// valid gunQue slot.
	/// </summary>
	public void mainChange(bool isLeft){
		if(isLeft){
			gunQueNow--;
		}else{
			gunQueNow++;
		}
		initMainGunLeftAndRight();
		StartCoroutine(mainGunChange());
	}
	/// <summary>
	/// Shrinks the gun for 0.3 s and destroys it. It then equips the gun at gunQue[gunQueNow],
	/// reloads it through initMainGunData, animates the title and grows the new gun.
	/// </summary>
	private IEnumerator mainGunChange(){
		isGunShowFlag = true;
		float time = 0.3f;
		while(time > 0){
			time -= Time.deltaTime;
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = 
				Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.zero, 0.2f);
			yield return null;
		}
		Destroy(gunMainNow);
		gunMainNow = null;
		GameData.SetGunNum(gunQue[gunQueNow]);
		MonoInstance<GlobeMenu>.instance.gunNum = Globedata.gunNum;
		initMainGunData();
		StartCoroutine(nameChange());
		time = 0.3f;
		while(time > 0){
			time -= Time.deltaTime;
			MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = 
				Vector3.Lerp(MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale, Vector3.one, 0.2f);
			yield return null;
		}
		MonoInstance<GlobeMenu>.instance.gunPos.transform.localScale = Vector3.one;
		isGunShowFlag = false;
	}
	/// <summary>
	/// Brings back the Play bar when in either play flow. It sets isItem so the following button
	/// switch leaves button 4 hidden.
	/// </summary>
	public void itemChange(){
		if(isPlaying || isSpePlay){
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.bgBottom.active = false;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.bgBottom1.active = true;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay.SetActiveRecursively(true);
		}
		isItem = true;
		StartCoroutine(changeButtonToGun());
	}
}
