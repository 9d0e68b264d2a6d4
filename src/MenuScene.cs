/*
 * Wires every menu button to a numeric id in init, then routes each click through OnButtonClick,
 * which checks id ranges and a switch and drives the shared GlobeMenu singleton. Screen changes
 * follow one pattern: UI.setHide on the current menuType, assign the new menuType, then call the
 * matching UI show method. The Escape key in Update and the Back button both end in backClick,
 * which closes the topmost open dialog or steps back one screen, using menuType and the UI play
 * flags. Clicks and Escape share a 0.55 second cooldown in tempTime, and both are ignored while a
 * UI transition or the reward roll is running. OnApplicationFocus schedules notifications when
 * focus is lost, and on return cancels them and recomputes a stored free-time counter from saved
 * ticks.
 */
using UnityEngine;
using System;

/// <summary>
/// Implements OnButtonClickListener; init passes this object as the listener for every button, so
/// every menu click arrives in OnButtonClick with one of the ids below.
/// </summary>
public class MenuScene : MonoBehaviour , OnButtonClickListener
{
	/// <summary>
	/// Button ids registered in init and matched in OnButtonClick. Each id must be unique. The gaps
	/// between constants are filled by loops in init: 43 to 56 for special stages, 69 to 74 for
	/// money packs and 76 to 78 for items. A new constant must not fall inside those ranges.
	/// </summary>
	private const int BUTTON_Reward = 1;
	private const int BUTTON_Sale = 2;
	private const int BUTTON_AddMoney = 3;
	private const int BUTTON_ComMode = 4;
	private const int BUTTON_SpeMode = 5;
	private const int BUTTON_DoomMode = 6;
	private const int BUTTON_TaskMode = 7;
	private const int BUTTON_MyProfile = 8;
	private const int BUTTON_Shop = 9;
	private const int BUTTON_Back = 10;
	private const int BUTTON_TaskLeft = 11;
	private const int BUTTON_TaskRight = 12;
	private const int BUTTON_TaskChapterLeft = 13;
	private const int BUTTON_TaskChapterRight = 14;
	private const int BUTTON_TaskPlay = 15;
	private const int BUTTON_Task1 = 16;
	private const int BUTTON_Task2 = 17;
	private const int BUTTON_Task3 = 18;
	private const int BUTTON_Task4 = 19;
	private const int BUTTON_Task5 = 20;
	private const int BUTTON_Task6 = 21; 
	private const int BUTTON_Task7 = 22;
	private const int BUTTON_Task8 = 23;
	private const int BUTTON_Task9 = 24;
	private const int BUTTON_Task10 = 25;
	private const int BUTTON_GunAdd1 = 26;
	private const int BUTTON_GunAdd2 = 27;
	private const int BUTTON_GunAdd3 = 28;
	private const int BUTTON_GunAdd4 = 29;
	private const int BUTTON_GunAdd5 = 30;
	private const int BUTTON_GunLeft = 31;
	private const int BUTTON_GunRight = 32;
	private const int BUTTON_GunSwitchLeft = 33;
	private const int BUTTON_GunSwitchMid = 34;
	private const int BUTTON_GunSwitchRight = 35;
	private const int BUTTON_Buy = 36;
	private const int BUTTON_Combine = 37;
	private const int BUTTON_Item = 38;
	private const int BUTTON_Money = 39;
	private const int BUTTON_Gun = 40;
	private const int BUTTON_InterCombine = 41;
	/// <summary>
	/// First of fifteen consecutive special-stage ids. buttonId minus this value gives the stage
	/// index 0 to 14.
	/// </summary>
	private const int BUTTON_SpeGame = 42;
	/// <summary>
	/// Placed at 57, so isSpeGame's upper bound ends right after the last stage id, 56.
	/// </summary>
	private const int BUTTON_SpeReset = 57;
	private const int BUTTON_Get = 58;
	private const int BUTTON_GunSwitchAwp = 59;
	private const int BUTTON_GetRoll = 60;
	private const int BUTTON_WindowYes = 61;
	private const int BUTTON_WindowNo = 62;
	private const int BUTTON_FirstPlay = 63;
	private const int BUTTON_FirstRate = 64;
	private const int BUTTON_FirstMore = 65;
	private const int BUTTON_FirstSetting = 66;
	private const int BUTTON_BuyMoney = 67;
	/// <summary>
	/// The six buy-pack ids follow this value, from 69 to 74. isBuyMoney and the dialogMoney.buy
	/// index are both computed from it.
	/// </summary>
	private const int BUTTON_BuyGem = 68;
	/// <summary>
	/// Base of the four item-purchase ids, 75 to 78.
	/// </summary>
	private const int BUTTON_BuyItem = 75;
	private const int BUTTON_Daily = 100;
	private const int Button_GetMoney = 200;
	private const int BUTTON_MainGunLeft = 300;
	private const int BUTTON_MainGunRight = 301;
	private const int BUTTON_Play = 302;
	/// <summary>
	/// Scratch holder for the gun index returned by judge, compared against the current gunNum.
	/// </summary>
	private int tempNum;
	/// <summary>
	/// Cooldown in seconds, counted down every frame. Both input paths set it to 0.55 and reject
	/// input while it is above zero. It starts at 0, so the first input is accepted.
	/// </summary>
	private float tempTime;

	/// <summary>
	/// Registers listeners in Awake, before Start or any Update runs. This needs GlobeMenu's UI and
	/// uiGetter references to be reachable already.
	/// </summary>
	void Awake ()
	{
		init ();
	}

	void Start ()
	{
		// Runs once per load of this scene. The block below is guarded by the static
		// Globedata.isFirstLog, so returning to the menu later in the session skips it.
		Platform.HideFakeLoading ();
		if (!Globedata.isFirstLog) {
			Globedata.isFirstLog = true;
			Platform.ShowFullScreenSmall ();
			// The daily dialog opens only when these all hold: guide step 0 is stored as nonzero,
			// it has not been shown yet, and neither server time nor bonus day count reports -1,
			// the unavailable value.
			if (GameData.GetGameData (DataName.guide + "" + 0, 0) != 0 && !Globedata.isShowDaily && Platform.GetServerTime () != -1 && Platform.GetBonusDayCount () != -1) {
				Globedata.isShowDaily = true;
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogDaily.initDialog ();
			}
		}
	}
	
	void Update ()
	{
		// Keeps counting below zero. Only the sign of tempTime is tested, so the size of the
		// negative value does not matter.
		tempTime -= Time.deltaTime;
		// GetKeyDown is true only on the frame the key goes down, so holding it steps back once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// These guards match the ones at the top of OnButtonClick. Keep both sets the same, or
			// Escape could act during a transition that clicks ignore.
			if (MonoInstance<GlobeMenu>.instance.UI.isShowFlag || MonoInstance<GlobeMenu>.instance.UI.isHideFlag || MonoInstance<GlobeMenu>.instance.UI.isChangeFlag) {
				return;
			}
			if (MonoInstance<GlobeMenu>.instance.UI.isGunHideFlag || MonoInstance<GlobeMenu>.instance.UI.isShowFlag) {
				return;
			}
			if (tempTime > 0) {
				return;
			}
			if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.isRoll) {
				return;
			}
			// The sound and the cooldown come before backClick, so even an Escape that backClick
			// ignores, such as one pressed while the guide is open, starts the 0.55 s lockout.
			MonoInstance<AudioManager>.instance.play (Sounds.button);
			tempTime = 0.55f;
			backClick ();
		}
	}

	/// <summary>
	/// True for ids 42 to 56. For example, 50 gives true and maps to stage index 8, while 57
	/// (SpeReset) gives false.
	/// </summary>
	private bool isSpeGame (int x)
	{
		if (x < BUTTON_SpeReset && x >= BUTTON_SpeGame) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for ids 69 to 74. OnButtonClick turns these into pack index x - 69, so 71 becomes pack
	/// 2.
	/// </summary>
	private bool isBuyMoney (int x)
	{
		if (x >= BUTTON_BuyGem + 1 && x <= BUTTON_BuyGem + 6) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for ids 75 to 78, which become item indexes 0 to 3 in OnButtonClick.
	/// </summary>
	private bool isBuyItem (int x)
	{
		if (x >= BUTTON_BuyItem && x <= BUTTON_BuyItem + 3) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Opens the reward dialog for a special stage. isSpe is set first, then the reward is filled
	/// in and the dialog is activated.
	/// </summary>
	private void getReward (int x)
	{
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.isSpe = true;
		// Overwrites the stage index with the index from Utils.getSpeReward, which selects the
		// entry from the parallel arrays speRewardType and speRewardNum.
		x = Utils.getSpeReward (x);
		print ("reward:" + x);
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.SetReward (Globedata.speRewardType [x], Globedata.speRewardNum [x]);
		MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.gameObject.SetActiveRecursively (true);
	}

	/// <summary>
	/// Order matters here. The guards reject input during transitions, the cooldown or the roll.
	/// Then the sound plays and the cooldown restarts, and only after that is the id dispatched.
	/// Because of this, ids that do nothing, such as MyProfile, still click and lock input for 0.55
	/// s.
	/// </summary>
	public void OnButtonClick (int buttonId)
	{
		if (MonoInstance<GlobeMenu>.instance.UI.isShowFlag || MonoInstance<GlobeMenu>.instance.UI.isHideFlag || MonoInstance<GlobeMenu>.instance.UI.isChangeFlag) {
			return;
		}
		if (MonoInstance<GlobeMenu>.instance.UI.isGunHideFlag || MonoInstance<GlobeMenu>.instance.UI.isShowFlag) {
			return;
		}
		if (tempTime > 0) {
			return;
		}
		if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.isRoll) {
			return;
		}
		MonoInstance<AudioManager>.instance.play (Sounds.button);
		tempTime = 0.55f;
		// 1000 is the id init gives to GlobeMenu.gunPos. It sits outside every range and named
		// constant.
		if (buttonId == 1000) {
			MonoInstance<GlobeMenu>.instance.UI.ShowGun ();
		} else if (isSpeGame (buttonId)) {
			Globedata.nextScene = 0;
			// levelNum is set for any stage button that is pressed, even when the check below does
			// nothing else.
			Globedata.levelNum = Globedata.speGameLevel [buttonId - BUTTON_SpeGame];
			// Only the button whose index equals the stored speGameLevel minus 1 goes further;
			// with the default 1 that is index 0, id 42. For example, a stored 3 lets only id 44
			// through.
			if (buttonId - BUTTON_SpeGame == GameData.GetGameData (DataName.speGameLevel, 1) - 1) {
				// Indexes 2, 5, 8, 11 and 14 give the reward dialog instead of the gun shop. With
				// a stored level of 3, index 2 takes this branch.
				if ((buttonId - BUTTON_SpeGame) % 3 == 2) {
					getReward (buttonId - BUTTON_SpeGame);
				} else {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					// isSpePlay must be set before setGunShow. The gun-switch cases read it to
					// pick the saved gun, and backClick reads it to return to speMode.
					MonoInstance<GlobeMenu>.instance.UI.isSpePlay = true;
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.gunShop;
					MonoInstance<GlobeMenu>.instance.UI.setGunShow ();
				}
			}

		} else if (isBuyMoney (buttonId)) {
			// Pack index 0 to 5, taken from ids 69 to 74.
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.buy (buttonId - BUTTON_BuyGem - 1);
		} else if (isBuyItem (buttonId)) {
			// Item index 0 to 3, taken from ids 75 to 78.
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogItem.buyItem (buttonId - BUTTON_BuyItem);
		} else {
			switch (buttonId) {
			case BUTTON_Reward:
				MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.reward;
				MonoInstance<GlobeMenu>.instance.UI.setRewardShow ();
				break;
			
			case BUTTON_Sale:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSale.SetActiveRecursively (true);
				break;

			case BUTTON_AddMoney:
			case BUTTON_Money:
				// The guard stops the money shop from being reopened on top of itself, which would
				// overwrite the return screen saved in dialogMoney.menuType.
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.moneyShop) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					// Saves the screen being left. backClick reads it later to choose where Back
					// from the money shop goes.
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType = MonoInstance<GlobeMenu>.instance.menuType;
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.moneyShop;
					MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
					MonoInstance<GlobeMenu>.instance.UI.setMoneyShow ();
				}
				break;

			case BUTTON_ComMode:
				MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.comMode;
				MonoInstance<GlobeMenu>.instance.UI.setComShow ();
				break;

			case BUTTON_SpeMode:
				// While the stored special flag is 0, Platform.showSpecial is called and the mode
				// screen stays closed.
				if (GameData.GetGameData (DataName.special, 0) == 0) {
					Platform.showSpecial ();
				} else {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.speMode;
					MonoInstance<GlobeMenu>.instance.UI.setSpeShow ();
				}
				break;

			case BUTTON_DoomMode:
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.doomMode) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.doomMode;
					MonoInstance<GlobeMenu>.instance.UI.setDoomShow ();
				}
				break;

			case BUTTON_TaskMode:
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.task) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.task;
					MonoInstance<GlobeMenu>.instance.UI.setTaskShow ();
				}
				break;

			case BUTTON_MyProfile:
				break;

			case BUTTON_Shop:
				MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.gunShop;
				MonoInstance<GlobeMenu>.instance.UI.setGunShow ();
				break;

			case BUTTON_Back:
				backClick ();
				break;

			case BUTTON_TaskLeft:
				MonoInstance<GlobeMenu>.instance.UI.setTaskLeft ();
				break;

			case BUTTON_TaskRight:
				MonoInstance<GlobeMenu>.instance.UI.setTaskRight ();
				break;

			case BUTTON_TaskChapterLeft:
				// true steps the chapter left and false steps it right. The chapter number feeds
				// the levelNum formula in the Play case and in isNotLimit.
				MonoInstance<GlobeMenu>.instance.UI.setChapterNum (true);
				break;

			case BUTTON_TaskChapterRight:
				MonoInstance<GlobeMenu>.instance.UI.setChapterNum (false);
				break;

			case BUTTON_TaskPlay:
				// With zero lives, the energy window opens and the screen stays as it is.
				// Otherwise isPlaying is set before the gun shop opens, which marks this as a task
				// run.
				if (GameData.GetLifeNum () == 0) {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.windowType = WindowType.energy;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.initDialog ();
				} else {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.UI.isPlaying = true;
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.gunShop;
					MonoInstance<GlobeMenu>.instance.UI.setGunShow ();
				}
				break;

			case BUTTON_Task1:
				// taskNum 1 to 10 is the level within the chapter. The Play case adds (chapterNum
				// - 1) * 10 to it.
				MonoInstance<GlobeMenu>.instance.taskNum = 1;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task2:
				MonoInstance<GlobeMenu>.instance.taskNum = 2;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task3:
				MonoInstance<GlobeMenu>.instance.taskNum = 3;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task4:
				MonoInstance<GlobeMenu>.instance.taskNum = 4;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task5:
				MonoInstance<GlobeMenu>.instance.taskNum = 5;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task6:
				MonoInstance<GlobeMenu>.instance.taskNum = 6;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task7:
				MonoInstance<GlobeMenu>.instance.taskNum = 7;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task8:
				MonoInstance<GlobeMenu>.instance.taskNum = 8;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task9:
				MonoInstance<GlobeMenu>.instance.taskNum = 9;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_Task10:
				MonoInstance<GlobeMenu>.instance.taskNum = 10;
				MonoInstance<GlobeMenu>.instance.UI.setTaskNum ();
				break;

			case BUTTON_GunAdd1:
				MonoInstance<GlobeMenu>.instance.UI.addGunAtk ();
				break;

			case BUTTON_GunAdd2:
				MonoInstance<GlobeMenu>.instance.UI.addGunReload ();
				break;

			case BUTTON_GunAdd3:
				MonoInstance<GlobeMenu>.instance.UI.addGunStability ();
				break;

			case BUTTON_GunAdd4:
				MonoInstance<GlobeMenu>.instance.UI.addGunAccuracy ();
				break;

			case BUTTON_GunAdd5:
				MonoInstance<GlobeMenu>.instance.UI.addGunBullet ();
				break;

			case BUTTON_GunLeft:
				// judge returns the neighbouring gun in the same type list. At either end it
				// returns the same number, so the hide and show animation is skipped.
				tempNum = judge (MonoInstance<GlobeMenu>.instance.gunNum, true);
				if (MonoInstance<GlobeMenu>.instance.gunNum != tempNum) {
					MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
					MonoInstance<GlobeMenu>.instance.gunNum = tempNum;
					MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
				}
				break;

			case BUTTON_GunRight:
				tempNum = judge (MonoInstance<GlobeMenu>.instance.gunNum, false);
				if (MonoInstance<GlobeMenu>.instance.gunNum != tempNum) {
					MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
					MonoInstance<GlobeMenu>.instance.gunNum = tempNum;
					MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
				}
				break;

			case BUTTON_GunSwitchLeft:
				// During a task run, a gun type missing from the task's recommend list is refused.
				// The check uses isPlaying only, so special-stage runs are not limited here.
				if ((MonoInstance<GlobeMenu>.instance.UI.isPlaying) && isNotLimit (2)) {
					Platform.showNotSupport ();
				} else {
					// Does nothing if the current gun is already type 2. Otherwise it hides the
					// current gun, picks a new one and shows it.
					if (Globedata.guntype [MonoInstance<GlobeMenu>.instance.gunNum] != 2) {
						MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
						// In a task or special run, the gun saved for this type under gunPre + "2"
						// is used, with 2 as the default. In the plain shop it jumps to gun 2.
						if (MonoInstance<GlobeMenu>.instance.UI.isPlaying || MonoInstance<GlobeMenu>.instance.UI.isSpePlay) {
							MonoInstance<GlobeMenu>.instance.gunNum = GameData.GetGameData (DataName.gunPre + "2", 2);
						} else {
							MonoInstance<GlobeMenu>.instance.gunNum = 2;
						}
						MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
					}
				}
				break;

			case BUTTON_GunSwitchMid:
				if ((MonoInstance<GlobeMenu>.instance.UI.isPlaying) && isNotLimit (3)) {
					Platform.showNotSupport ();
				} else {
					if (Globedata.guntype [MonoInstance<GlobeMenu>.instance.gunNum] != 3) {
						MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
						if (MonoInstance<GlobeMenu>.instance.UI.isPlaying || MonoInstance<GlobeMenu>.instance.UI.isSpePlay) {
							MonoInstance<GlobeMenu>.instance.gunNum = GameData.GetGameData (DataName.gunPre + "3", 3);
						} else {
							MonoInstance<GlobeMenu>.instance.gunNum = 3;
						}
						MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
					}
				}
				break;

			case BUTTON_GunSwitchRight:
				// The right switch selects type 1, with default gun 1.
				if ((MonoInstance<GlobeMenu>.instance.UI.isPlaying) && isNotLimit (1)) {
					Platform.showNotSupport ();
				} else {
					if (Globedata.guntype [MonoInstance<GlobeMenu>.instance.gunNum] != 1) {
						MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
						if (MonoInstance<GlobeMenu>.instance.UI.isPlaying || MonoInstance<GlobeMenu>.instance.UI.isSpePlay) {
							MonoInstance<GlobeMenu>.instance.gunNum = GameData.GetGameData (DataName.gunPre + "1", 1);
						} else {
							MonoInstance<GlobeMenu>.instance.gunNum = 1;
						}
						MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
					}
				}
				break;

			case BUTTON_GunSwitchAwp:
				// Type 4 defaults to gun 18, both as the fallback for the saved key gunPre + "4"
				// and in the plain shop.
				if ((MonoInstance<GlobeMenu>.instance.UI.isPlaying) && isNotLimit (4)) {
					Platform.showNotSupport ();
				} else {
					if (Globedata.guntype [MonoInstance<GlobeMenu>.instance.gunNum] != 4) {
						MonoInstance<GlobeMenu>.instance.UI.changeGunHide ();
						if (MonoInstance<GlobeMenu>.instance.UI.isPlaying || MonoInstance<GlobeMenu>.instance.UI.isSpePlay) {
							MonoInstance<GlobeMenu>.instance.gunNum = GameData.GetGameData (DataName.gunPre + "4", 18);	
						} else {
							MonoInstance<GlobeMenu>.instance.gunNum = 18;
						}
					
						MonoInstance<GlobeMenu>.instance.UI.changeGunShow ();
					}
				}
				break;

			case BUTTON_Buy:
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.gunShop) {
					// return leaves the method, not just the switch. The sound and the cooldown
					// have already run at this point.
					return;
				}
				// Gun 31 is won on the wheel: while its stored flag is still 0, the player is sent to
				// the reward screen instead of buying, with isMainFlag set.
				if ((MonoInstance<GlobeMenu>.instance.gunNum == 31) && (GameData.GetGameData (DataName.gun + "31", 0) == 0)) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.reward;
					MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
					MonoInstance<GlobeMenu>.instance.UI.setRewardShow ();
				} else {
					MonoInstance<GlobeMenu>.instance.UI.isBuyClick ();
				}
				break;

			case BUTTON_Combine:
				// Uses setGunHideNotGun in place of setHide when going to the combine screen.
				MonoInstance<GlobeMenu>.instance.UI.setGunHideNotGun ();							
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.combine;
				MonoInstance<GlobeMenu>.instance.UI.setCombineShow ();
				break;

			case BUTTON_Item:
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.itemShop) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.itemShop;
					MonoInstance<GlobeMenu>.instance.UI.setItemShow ();
				}
				break;

			case BUTTON_Gun:
				if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.gunShop) {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.gunShop;
					MonoInstance<GlobeMenu>.instance.UI.setGunShow ();
				}
				break;

			case BUTTON_InterCombine:
				MonoInstance<GlobeMenu>.instance.UI.isCombineClick ();
				break;

			case BUTTON_SpeReset:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.windowType = WindowType.reset;
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.initDialog ();
				break;

			case BUTTON_Get:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.getReward ();
				break;

			case BUTTON_GetRoll:
				// The roll starts only when none is in progress. While one runs, the guard at the
				// top already drops all clicks.
				if (!MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.isRoll) {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.getRoll ();
				}
				break;
			
			case BUTTON_WindowYes:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.onClickYes ();
				break;
			
			case BUTTON_WindowNo:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.onClickNo ();
				break;

			case BUTTON_FirstPlay:
				// Closes the settings dialog and the first dialog, then shows the main screen with
				// menuType set to main.
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSetting.gameObject.SetActiveRecursively (false);
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.hide ();
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.main;
				MonoInstance<GlobeMenu>.instance.UI.setMainShow ();
				break;

			case BUTTON_FirstRate:
				Platform.Rating ();
				break;

			case BUTTON_FirstSetting:
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSetting.initDialog ();
				break;

			case BUTTON_FirstMore:
				// Stores moreGames as 1 and hides the red point before opening the more-games
				// page.
				GameData.SetGameData (DataName.moreGames, 1);
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.redPoint.active = false;
				Platform.ShowMoreGames ();
				break;

			case BUTTON_BuyMoney:
				// changeMoney is called only when the pressed tab is not the one shown, judged by
				// isGem. Pressing the tab already shown does nothing.
				if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem) {
					MonoInstance<GlobeMenu>.instance.UI.changeMoney ();
				}
				break;

			case BUTTON_BuyGem:
				if (!MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem) {
					MonoInstance<GlobeMenu>.instance.UI.changeMoney ();
				}
				break;
			case BUTTON_Daily:
				// A server time of -1 means it is unavailable. In that case showNotDaily is called
				// and the daily dialog does not open.
				if (Platform.GetServerTime () != -1) {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogDaily.initDialog ();
				} else {
					Platform.showNotDaily ();
				}
				break;

			case BUTTON_MainGunLeft:
				MonoInstance<GlobeMenu>.instance.UI.mainChange (true);
				break;

			case BUTTON_MainGunRight:
				MonoInstance<GlobeMenu>.instance.UI.mainChange (false);
				break;

			case BUTTON_Play:
				// Task runs compute the level here. For example, chapter 3 and task 4 give 4 + 2 *
				// 10 = 24. Special runs keep the levelNum set when their stage button was pressed.
				if (MonoInstance<GlobeMenu>.instance.UI.isPlaying) {
					Globedata.levelNum = MonoInstance<GlobeMenu>.instance.taskNum + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) * 10;
				}
				// Every run that is not a task run is marked as a special game before the loading
				// scene is loaded with nextScene 0.
				Globedata.isSpeGame = !MonoInstance<GlobeMenu>.instance.UI.isPlaying;
				Globedata.nextScene = 0;
				Application.LoadLevel ("loading");
				break;

			}
		}
	}

	/// <summary>
	/// Returns true when gun type x is not in recommend[taskId]. taskId uses the same formula as
	/// Play. For example, with recommend {1, 3}, x = 2 gives true, so the switch is refused.
	/// </summary>
	private bool isNotLimit (int x)
	{
		int taskId = MonoInstance<GlobeMenu>.instance.taskNum + (MonoInstance<GlobeMenu>.instance.chapterNum - 1) * 10;
		for (int i = 0; i < Globedata.recommend[taskId].Length; i++) {
			if (x == Globedata.recommend [taskId] [i]) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Picks the list for the gun's type: 1 uses rightNum, 2 leftNum, 3 midNum and 4 awpNum.
	/// menuGunNum[num] is the gun's position in that list. Left returns the entry before it and
	/// right the entry after it. At either end, or for any other type, num itself is returned.
	/// </summary>
	private int judge (int num, bool isLeft)
	{
		if (isLeft) {
			if (Globedata.guntype [num] == 1) {
				if (Globedata.menuGunNum [num] != 0) {
					// Position 0 is the first entry, so there is no earlier gun. For example,
					// position 2 returns rightNum[1].
					return GlobeMenu.rightNum [Globedata.menuGunNum [num] - 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 2) {
				if (Globedata.menuGunNum [num] != 0) {
					return GlobeMenu.leftNum [Globedata.menuGunNum [num] - 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 3) {
				if (Globedata.menuGunNum [num] != 0) {
					return GlobeMenu.midNum [Globedata.menuGunNum [num] - 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 4) {
				if (Globedata.menuGunNum [num] != 0) {
					return GlobeMenu.awpNum [Globedata.menuGunNum [num] - 1];
				} else {
					return num;
				}
			}
		} else {
			if (Globedata.guntype [num] == 1) {
				// The last position is Length - 1. For a list of 5, position 4 stays where it is
				// and position 3 returns entry 4.
				if (Globedata.menuGunNum [num] != GlobeMenu.rightNum.Length - 1) {
					return GlobeMenu.rightNum [Globedata.menuGunNum [num] + 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 2) {
				if (Globedata.menuGunNum [num] != GlobeMenu.leftNum.Length - 1) {
					return GlobeMenu.leftNum [Globedata.menuGunNum [num] + 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 3) {
				if (Globedata.menuGunNum [num] != GlobeMenu.midNum.Length - 1) {
					return GlobeMenu.midNum [Globedata.menuGunNum [num] + 1];
				} else {
					return num;
				}
			} else if (Globedata.guntype [num] == 4) {
				if (Globedata.menuGunNum [num] != GlobeMenu.awpNum.Length - 1) {
					return GlobeMenu.awpNum [Globedata.menuGunNum [num] + 1];
				} else {
					return num;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Each call binds one UI object to an id from the constants above. The loops hand out the
	/// consecutive ranges that isSpeGame, isBuyMoney and isBuyItem test.
	/// </summary>
	private void init ()
	{
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonReward, BUTTON_Reward, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSale, BUTTON_Sale, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonAddMoney, BUTTON_AddMoney, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonComMode, BUTTON_ComMode, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeMode, BUTTON_SpeMode, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonDoomMode, BUTTON_DoomMode, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskMode, BUTTON_TaskMode, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonMyProfile, BUTTON_MyProfile, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonShop, BUTTON_Shop, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonBack, BUTTON_Back, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskLeft, BUTTON_TaskLeft, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskRight, BUTTON_TaskRight, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskChapterLeft, BUTTON_TaskChapterLeft, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskChapterRight, BUTTON_TaskChapterRight, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTaskPlay, BUTTON_TaskPlay, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask1, BUTTON_Task1, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask2, BUTTON_Task2, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask3, BUTTON_Task3, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask4, BUTTON_Task4, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask5, BUTTON_Task5, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask6, BUTTON_Task6, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask7, BUTTON_Task7, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask8, BUTTON_Task8, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask9, BUTTON_Task9, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonTask10, BUTTON_Task10, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunAdd1, BUTTON_GunAdd1, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunAdd2, BUTTON_GunAdd2, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunAdd3, BUTTON_GunAdd3, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunAdd4, BUTTON_GunAdd4, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunAdd5, BUTTON_GunAdd5, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunLeft, BUTTON_GunLeft, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunRight, BUTTON_GunRight, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunSwitchLeft, BUTTON_GunSwitchLeft, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunSwitchMid, BUTTON_GunSwitchMid, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunSwitchRight, BUTTON_GunSwitchRight, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonBuy, BUTTON_Buy, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonCombine, BUTTON_Combine, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonItem, BUTTON_Item, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonMoney, BUTTON_Money, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGun, BUTTON_Gun, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonInterCombine, BUTTON_InterCombine, this);
		// Fifteen special-game buttons get ids 42 to 56, the range isSpeGame checks.
		for (int i = 0; i < 15; i++) {
			GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeGame [i], BUTTON_SpeGame + i, this);
		}
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonSpeReset, BUTTON_SpeReset, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.ButtonGet, BUTTON_Get, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGunSwitchAwp, BUTTON_GunSwitchAwp, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonGetRoll, BUTTON_GetRoll, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.buttonNo, BUTTON_WindowNo, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.buttonYes, BUTTON_WindowYes, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.ButtonPlay, BUTTON_FirstPlay, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.ButtonMoreGames, BUTTON_FirstMore, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.ButtonRate, BUTTON_FirstRate, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.ButtonSetting, BUTTON_FirstSetting, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.ButtonMoney, BUTTON_BuyMoney, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.ButtonGem, BUTTON_BuyGem, this);
		// The six pack buttons get ids 69 to 74, so buy receives index id - 69.
		for (int i = 0; i < 6; i++) {
			GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.ButtonBuyMoney [i], BUTTON_BuyGem + i + 1, this);
		}
		// The four item buttons get ids 75 to 78.
		for (int i = 0; i < 4; i++) {
			GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogItem.ButtonItem [i], BUTTON_BuyItem + i, this);
		}


		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.buttonDate, BUTTON_Daily, this);

		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.mainGunLeft, BUTTON_MainGunLeft, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.mainGunRight, BUTTON_MainGunRight, this);
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay, BUTTON_Play, this);
		// Clicking the gun display gives id 1000, which OnButtonClick sends to UI.ShowGun before
		// any range test.
		GameHelper.InitButtonClickListener (MonoInstance<GlobeMenu>.instance.gunPos, 1000, this);
	}

	/// <summary>
	/// Checks run in priority order and the first match wins. An open guide blocks Back entirely.
	/// Next come the small full-screen view, dialogs from top to bottom, and finally screen
	/// navigation by menuType.
	/// </summary>
	private void backClick ()
	{
		if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGuide.gameObject.active) {
			return;
		} else if (Platform.IsFullScreenSmallShowing ()) {
			// Hiding the full-screen view also closes the quit dialog if it is open, and ends this
			// Back press.
			Platform.HideFullScreenSmall ();
			if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.active) {
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.SetActiveRecursively (false);
			}
			return;
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.gameObject.active) {
			// Back on the reward dialog collects the reward through getReward rather than just
			// hiding it.
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.getReward ();
			return;
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogDaily.gameObject.active) {
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogDaily.gameObject.SetActiveRecursively (false);
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSale.active) {
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSale.SetActiveRecursively (false);
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.active) {
			// The quit dialog can be up together with the full-screen view, so both are hidden.
			Platform.HideFullScreenSmall ();
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.SetActiveRecursively (false);
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.gameObject.active) {
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.gameObject.SetActiveRecursively (false);
		} else if (MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSetting.gameObject.active) {
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSetting.gameObject.SetActiveRecursively (false);
		} else {
			// Back from the money shop returns to the screen saved in dialogMoney.menuType when
			// the shop was opened. Any saved value not listed below goes to main.
			if (MonoInstance<GlobeMenu>.instance.menuType == MenuType.moneyShop) {
				MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
				MenuType temp = MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType;
				if (temp == MenuType.gunShop) {
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.gunShop;
					// isMoneyShop is set before setGunShow when returning to the gun shop from the
					// money shop.
					MonoInstance<GlobeMenu>.instance.UI.isMoneyShop = true;
					MonoInstance<GlobeMenu>.instance.UI.setGunShow ();
				} else if (temp == MenuType.itemShop) {
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.itemShop;
					MonoInstance<GlobeMenu>.instance.UI.itemChange ();
					MonoInstance<GlobeMenu>.instance.UI.setItemShow ();
				} else if (temp == MenuType.first) {
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.first;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.initDialog ();
				} else if (temp == MenuType.reward) {
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.reward;
					MonoInstance<GlobeMenu>.instance.UI.setRewardShow ();
				} else {
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.main;
					MonoInstance<GlobeMenu>.instance.UI.changeButton ();
					MonoInstance<GlobeMenu>.instance.UI.setMainShow ();
				}
			} else if (MonoInstance<GlobeMenu>.instance.menuType == MenuType.first) {
				if (Platform.IsFullScreenSmallReady ()) {
					Platform.ShowFullScreenExitSmall ();
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.GetComponent<DialogQuit> ().init (true);
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.SetActiveRecursively (true);
				} else {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.GetComponent<DialogQuit> ().init (false);
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogQuit.SetActiveRecursively (true);
				}
			} else if (MonoInstance<GlobeMenu>.instance.menuType != MenuType.main) {
				if (MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop || MonoInstance<GlobeMenu>.instance.menuType == MenuType.combine) {
					MonoInstance<GlobeMenu>.instance.UI.changeButton ();
				} else if (MonoInstance<GlobeMenu>.instance.menuType == MenuType.moneyShop) {
					MonoInstance<GlobeMenu>.instance.UI.changeButton ();
				} else if (MonoInstance<GlobeMenu>.instance.menuType == MenuType.itemShop) {
					MonoInstance<GlobeMenu>.instance.UI.changeButton ();
				}
				// Leaving a task run resets the bottom bars, hides Play and clears isPlaying
				// before returning to the task list.
				if (MonoInstance<GlobeMenu>.instance.UI.isPlaying) {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.bgBottom.active = true;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.bgBottom1.active = false;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay.SetActiveRecursively (false);
					MonoInstance<GlobeMenu>.instance.UI.isPlaying = false;
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.task;
					MonoInstance<GlobeMenu>.instance.UI.setTaskShow ();
				} else if (MonoInstance<GlobeMenu>.instance.UI.isSpePlay) {
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogReward.bgBottom.active = true;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.bgBottom1.active = false;
					MonoInstance<GlobeMenu>.instance.UI.uiGetter.ButtonPlay.SetActiveRecursively (false);
					MonoInstance<GlobeMenu>.instance.UI.isSpePlay = false;
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.speMode;
					MonoInstance<GlobeMenu>.instance.UI.setSpeShow ();
				} else {
					MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
					MonoInstance<GlobeMenu>.instance.menuType = MenuType.main;
					MonoInstance<GlobeMenu>.instance.UI.setMainShow ();
				}
			} else {
				// Back on the main screen goes to the first screen.
				MonoInstance<GlobeMenu>.instance.UI.setHide (MonoInstance<GlobeMenu>.instance.menuType);
				MonoInstance<GlobeMenu>.instance.menuType = MenuType.first;
				MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogFirst.initDialog ();
			}
		}
	}

	/// <summary>
	/// Losing focus schedules the energy and daily notifications. Regaining focus cancels
	/// notifications 0 and 1 and recalculates the free time.
	/// </summary>
	void OnApplicationFocus (bool isFocus)
	{
		if (!isFocus) {
			// The energy reminder is only set when the life count is below lifeMax, using the fill time
			// that is left as its delay.
			if (Globedata.notification && (GameData.GetLifeNum () != GameData.lifeMax)) {
				Platform.setNotification (Notification.Energy, true, GameData.GetFillTime (), Notification.Energy + "", Platform.notification [0]);
			}
			// The daily notification is turned on when the bonus day count is available and turned
			// off when it reports -1.
			if (Platform.GetBonusDayCount () != -1) {
				Platform.setNotification (Notification.DailyReward, true, 0, Notification.DailyReward + "", Platform.notification [1]);
			} else {
				Platform.setNotification (Notification.DailyReward, false, 0, Notification.DailyReward + "", Platform.notification [1]);
			}
		} else {
			Platform.cancleNotification (0);
			Platform.cancleNotification (1);
			// The free time is stored in seconds, defaulting to 20 * 60 = 1200. A stored value of
			// 0 or less skips the recalculation.
			float timeFree = GameData.GetGameData (DataName.freeTime, 20 * 60.0f);
			if (timeFree > 0) {
				// The ticks are read from the stored string. When nothing is stored, the default
				// is the current time, which gives a span of 0.
				long firstDate = long.Parse (GameData.GetGameData (DataName.firstDate, DateTime.Now.Ticks.ToString ()));
				long secondDate = DateTime.Now.Ticks;
				// If the current ticks are earlier than the stored ones, nothing is changed.
				if (secondDate >= firstDate) {
					// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
					int spanTime = (int)((secondDate - firstDate) / 10000000);
					// More than 30 minutes, 1800 s, since the stored date sets the value to -1,
					// which the check above then skips from now on.
					if (spanTime > 30 * 60) {
						GameData.SetGameData (DataName.freeTime, -1f);
					} else {
						// Caps the remaining time at 1800 minus the elapsed seconds. For example,
						// a span of 900 with timeFree 1200 stores min(900, 1200) = 900, and a span
						// of 300 stores 1200.
						float resultTime = Mathf.Min (30 * 60 - spanTime, timeFree);
						GameData.SetGameData (DataName.freeTime, resultTime);
					}

				}
			}
		}
	}
}
