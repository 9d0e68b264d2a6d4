/*
 * Drives the in-game screen. init registers this object as the click and press listener for every
 * play-screen button, and OnButtonClick sends each button id to firing, reloading, pausing, prop
 * use, dialog answers, purchases or a scene change through the loading scene. Update fires the
 * weapon every frame while the fire button is held. It also handles Escape, which closes the
 * top-most overlay first and otherwise toggles pause. A shared debounce timer, tempTime, blocks
 * clicks and Escape for half a second after either one, and pause and the out-of-gems path of
 * funProps save the time scale that recover and resume later restore.
 */
using System;
using UnityEngine;


public class GameScene : MonoBehaviour, OnButtonClickListener, OnButtonPressListener
{
	/// <summary>
	/// Button ids given to the listeners and switched on in OnButtonClick; purchase buttons use
	/// BUTTON_Buy to BUTTON_Buy + 5 (100 to 105), so the other ids must stay outside that range.
	/// </summary>
	private const int BUTTON_Fire = 0;
	private const int BUTTON_Reload = 1;
	private const int BUTTON_Pause = 2;
	private const int BUTTON_Energy = 3;
	private const int BUTTON_Double = 4;
	private const int BUTTON_Aim = 5;
	private const int BUTTON_Infinte = 6;
	private const int BUTTON_VictoryRetry = 7;
	private const int BUTTON_VictoryMenu = 8;
	private const int BUTTON_VictoryPlay = 9;
	private const int BUTTON_VictoryDouble = 10;
	private const int BUTTON_DefeatMenu = 11;
	private const int BUTTON_DefeatUpdate = 12;
	private const int BUTTON_DefeatRetry = 13;
	private const int BUTTON_PauseRestart = 14;
	private const int BUTTON_PauseResume = 15;
	private const int BUTTON_PauseExit = 16;
	private const int BUTTON_Get = 17;
	private const int BUTTON_Glasses = 18;
	private const int BUTTON_Yes = 19;
	private const int BUTTON_No = 20;
	private const int BUTTON_SpeVictoryMenu = 21;
	private const int BUTTON_SpeVictoryPlay = 22;
	private const int BUTTON_Buy = 100;
	private const int BUTTON_Else = -1;

	/// <summary>
	/// Set by pause and by the out-of-gems path of funProps, and cleared by recover and resume;
	/// Escape reads it to choose between pausing and recovering.
	/// </summary>
	public bool isPause = false;
	/// <summary>
	/// Set by OnButtonPressDown and cleared by OnButtonPressUp; while it holds, Update acts on
	/// onPressNum every frame.
	/// </summary>
	public bool onPress = false;
	public int onPressNum = 0;
	
	/// <summary>
	/// Time scale saved before pausing so that recover or resume can restore it; it stays 0 until
	/// pause or funProps first stores a value.
	/// </summary>
	private float preTimeScale;
	private float reloadTime;
	/// <summary>
	/// Shared debounce timer, counted down in Update and set to 0.5 seconds by each accepted click
	/// or Escape press, so input inside that window is ignored; starting at -1 lets the first input
	/// through.
	/// </summary>
	private float tempTime = -1f;
	
	void Awake() 
	{
	}
	
	void Start()
	{
		init();

		if (GlobeScript.instance.levelType == 3)
		{
		}
		// Shows the current gem balance; funProps refreshes the same label after each gem
		// purchase.
		GlobeScript.instance.UIplay.uiGetter.labelMoney.GetComponent<UILabel>().text = Globedata.gemNum.ToString();
		
	}
	
	void Update()
	{
		// Held-fire handling runs before the debounce check below, so shooting goes on every frame
		// even while tempTime blocks Escape; no shot is made while the level-4 guide is showing.
		if (onPress)
		{
			switch (onPressNum)
			{
				case BUTTON_Fire:
					if(!GlobeScript.instance.UIplay.uiGetter.guideLevel4.active) GlobeScript.instance.weapon.shot();
					break;
				default:
					break;
			}
		}
		
		// Count the debounce timer down; while it is still positive, Escape handling is skipped
		// for this frame.
		tempTime -= RealTime.deltaTime;
		if(tempTime > 0f)
		{
			return;
		}

		// Escape closes one thing per press, in this order: the small full-screen view, the money
		// container, the dialog window, then guides 1, 4 and 6; only when none is open, isButime
		// is off and UIplay.isOver is false does it toggle pause.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			tempTime = 0.5f;
			if(Platform.IsFullScreenSmallShowing())
			{
				Platform.HideFullScreenSmall();
				return;
			}

			if(GlobeScript.instance.UIplay.uiGetter.containerMoney.active)
			{
				// Closing the money container also calls recover to restore the saved time scale,
				// except while isButime is set.
				GlobeScript.instance.UIplay.uiGetter.containerMoney.SetActiveRecursively(false);
                if (!GlobeScript.instance.isButime)
				    recover();
				return;
			}
			
			if(GlobeScript.instance.UIplay.uiGetter.containerWindow.gameObject.active)
			{
				GlobeScript.instance.UIplay.uiGetter.containerWindow.gameObject.SetActiveRecursively(false);
				return;
			}
			
			if (GlobeScript.instance.UIplay.uiGetter.guideLevel1.active)
			{
				GlobeScript.instance.UIplay.uiGetter.guideLevel1.SetActiveRecursively(false);
				// Closing a guide sets the time scale to 1 directly, not to preTimeScale.
				Time.timeScale = 1f;
				return;
			}
			
			if (GlobeScript.instance.UIplay.uiGetter.guideLevel4.active)
			{
				GlobeScript.instance.UIplay.uiGetter.guideLevel4.SetActiveRecursively(false);
				Time.timeScale = 1f;
				return;
			}
			
			if (GlobeScript.instance.UIplay.uiGetter.guideLevel6.active)
			{
				GlobeScript.instance.UIplay.uiGetter.guideLevel6.SetActiveRecursively(false);
				Time.timeScale = 1f;
				return;
			}
			
			if(GlobeScript.instance.isButime)
			{
					return;
			}
			
			if(GlobeScript.instance.UIplay.isOver == false)
			{
				if(GlobeScript.instance.gameScene.isPause == true)
				{
					recover();
				}
				else
				{
					pause();
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the current time scale for recover, then scales game time almost to a stop, marks the
	/// game paused, shows the pause background and pauses audio; a second call before recover
	/// overwrites preTimeScale with the already reduced value.
	/// </summary>
	void pause()
	{
		Platform.ShowFeatureView();
		preTimeScale = Time.timeScale;
		Time.timeScale = 0.00001f;
		GlobeScript.instance.gameScene.isPause = true;
		GlobeScript.instance.UIplay.showBg();
		AudioManager.instance.pause();
	}
	
	/// <summary>
	/// Reverses pause step for step, restoring the time scale that pause saved in preTimeScale.
	/// </summary>
	void recover()
	{
		Platform.HideFeatureView();
		Time.timeScale = preTimeScale;
		GlobeScript.instance.gameScene.isPause = false;
		GlobeScript.instance.UIplay.hideBg();
		AudioManager.instance.recover();
	}
	
	/// <summary>
	/// Buys prop x (0 energy, 1 double, 2 aim, 3 infinite, matching the button handlers) with gems
	/// when Globedata.gemNum covers Globedata.itemPrice[x], starting its timer from
	/// Globedata.propsTime[x]; for example 50 gems and a price of 30 leave a balance of 20.
	/// </summary>
	void funProps(int x)
	{
		if(Globedata.gemNum >= Globedata.itemPrice[x])
		{
			GameData.SetGemNum(Globedata.gemNum - Globedata.itemPrice[x]);
			if( x == 0)
			{
				GlobeScript.instance.payProps.energyTime = Globedata.propsTime[0];
				GlobeScript.instance.payProps.isEnergy = true;
			}
			else if(x == 1)
			{
				GlobeScript.instance.payProps.isDouble = true;
				GlobeScript.instance.payProps.doubleTime = Globedata.propsTime[1];
			}
			else if(x == 2)
			{
				GlobeScript.instance.payProps.autoAim = true;
				GlobeScript.instance.payProps.aimTime = Globedata.propsTime[2];
			}
			else if(x == 3)
			{
				GlobeScript.instance.payProps.infiniteTime = Globedata.propsTime[3];
				GlobeScript.instance.payProps.isInfinite = true;
			}
			// Event id is 6001 + x, so the aim prop gives 6003.
			Platform.FlurryLogEvent(6001 + x);
			GlobeScript.instance.UIplay.uiGetter.labelMoney.GetComponent<UILabel>().text = Globedata.gemNum.ToString();
		}
		else
		{
			// Too few gems: pause as pause does, but without the feature view or showBg, then open
			// the money container; Escape closing that container calls recover to undo this.
			preTimeScale = Time.timeScale;
			Time.timeScale =0.00001f;
			GlobeScript.instance.gameScene.isPause = true;
			AudioManager.instance.pause();
			GlobeScript.instance.UIplay.uiGetter.backGround.active = true;
			GlobeScript.instance.UIplay.uiGetter.containerMoney.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Undoes the out-of-gems pause by restoring preTimeScale and hiding the background, but does
	/// nothing while the dialog window is in reward mode.
	/// </summary>
	public void resume()
	{
		if(GlobeScript.instance.UIplay.uiGetter.containerWindow.windowType == WindowType.reward)
		{
			return;
		}
		Time.timeScale = preTimeScale;
		GlobeScript.instance.gameScene.isPause = false;
		GlobeScript.instance.UIplay.uiGetter.backGround.active = false;
		AudioManager.instance.recover();
	}
	
	/// <summary>
	/// Switches the shared dialog window to reward mode and rebuilds it; while it is in that mode,
	/// resume leaves the game paused.
	/// </summary>
	void buyRewardDouble()
	{
		GlobeScript.instance.UIplay.uiGetter.containerWindow.GetComponent<DialogWindow>().windowType = WindowType.reward;
		GlobeScript.instance.UIplay.uiGetter.containerWindow.GetComponent<DialogWindow>().initDialog();
	}
	
	public void OnButtonClick(int buttonId)
	{
		// A click within 0.5 seconds of an accepted click or Escape press is dropped; Update
		// counts tempTime down.
		if(tempTime > 0f)
		{
			return;
		}
				
		tempTime = 0.5f;
		// Purchase buttons 100 to 105 map to billing ids 6 to 11; for example, button 102 gives
		// 102 - 100 + 6 = 8.
		if(buttonId >= BUTTON_Buy && buttonId <= BUTTON_Buy+5)
		{
			Platform.Billing(buttonId - BUTTON_Buy + 6);
			return;
		}
		switch (buttonId)
		{
		// Firing comes from the press listener and Update, so a click on the fire button does
		// nothing here, though it still starts the debounce window.
		case BUTTON_Fire:
			break;
		case BUTTON_Reload:
			GlobeScript.instance.weapon.reloadbullet();
			break;
		case BUTTON_Pause:
			pause();
			break;
		case BUTTON_Energy:
			// Each prop button acts only if the prop is not already active. A stored count under
			// DataName.propsNum plus the item code is spent first, and only when that count is 0
			// is the prop bought with gems through funProps; for example, a count of 2 becomes 1
			// and UI slot 0 shows 1.
			if(!GlobeScript.instance.payProps.isEnergy)
			{
				int x = GameData.GetGameData(DataName.propsNum + "4001",0);
				if(x == 0)
				{
					funProps(0);
				}
				else
				{
					GameData.SetGameData(DataName.propsNum + "4001",x-1);
					GlobeScript.instance.UIplay.setPropsNum(0,x-1);
					GlobeScript.instance.payProps.energyTime = Globedata.propsTime[0];
					GlobeScript.instance.payProps.isEnergy = true;
				}
			}
			break;
		case BUTTON_Double:
			if(!GlobeScript.instance.payProps.isDouble)
			{
				int x = GameData.GetGameData(DataName.propsNum + "4002",0);
				if(x == 0)
				{
					funProps(1);
				}
				else
				{
					GameData.SetGameData(DataName.propsNum + "4002",x-1);
					GlobeScript.instance.UIplay.setPropsNum(1,x-1);
					GlobeScript.instance.payProps.isDouble = true;
					GlobeScript.instance.payProps.doubleTime = Globedata.propsTime[1];
				}
			}
			break;
		case BUTTON_Aim:
			if(!GlobeScript.instance.payProps.autoAim)
			{
				int x = GameData.GetGameData(DataName.propsNum + "4003",0);
				if(x == 0)
				{
					funProps(2);
				}
				else
				{
					GameData.SetGameData(DataName.propsNum + "4003",x-1);
					GlobeScript.instance.UIplay.setPropsNum(2,x-1);
					GlobeScript.instance.payProps.autoAim = true;
					GlobeScript.instance.payProps.aimTime = Globedata.propsTime[2];
				}
			}
			break;
		case BUTTON_Infinte:
			// Pressing infinite also closes the level-4 guide and sets the time scale back to 1.
			if (GlobeScript.instance.UIplay.uiGetter.guideLevel4.active)
			{
				GlobeScript.instance.UIplay.uiGetter.guideLevel4.SetActiveRecursively(false);
				Time.timeScale = 1f;
			}
			
			if(!GlobeScript.instance.payProps.isInfinite)
			{
				int x = GameData.GetGameData(DataName.propsNum + "4004",0);
				if(x == 0)
				{
					funProps(3);
				}
				else
				{
					GameData.SetGameData(DataName.propsNum + "4004",x-1);
					GlobeScript.instance.UIplay.setPropsNum(3,x-1);
					GlobeScript.instance.payProps.infiniteTime = Globedata.propsTime[3];
					GlobeScript.instance.payProps.isInfinite = true;
				}
			}
			break;
		case BUTTON_VictoryRetry:
                // Retry needs a life unless this is a special game; with 0 lives the dialog
                // switches to the energy window. Otherwise it logs 16000 + levelNum (16005 for
                // level 5) and enters the loading scene with Globedata.nextScene unchanged, so the
                // current value picks the target.
                if ((GameData.GetLifeNum() == 0) && !Globedata.isSpeGame)
			{
				GlobeScript.instance.UIplay.uiGetter.containerWindow.windowType = WindowType.energy;
				GlobeScript.instance.UIplay.uiGetter.containerWindow.initDialog();
			}
			else
			{
				Platform.FlurryLogEvent(16000 + Globedata.levelNum);
				Application.LoadLevel("loading");
			}
			break;
		case BUTTON_VictoryMenu:
			// Every scene change goes through the loading scene, which reads Globedata.nextScene
			// to pick the scene to load.
			Globedata.nextScene = 1;
			Application.LoadLevel("loading");
			break;
		case BUTTON_VictoryPlay:
                // Special games set nextScene to 3, other games to 2.
                if (Globedata.isSpeGame)
                {
                    Globedata.nextScene = 3;
                }
			else
			{
				Globedata.nextScene = 2;
			}
			Application.LoadLevel("loading");
			break;
		case BUTTON_VictoryDouble:
			buyRewardDouble();
			break;
		case BUTTON_DefeatRetry:
                // Same life check as victory retry, logging 15000 + levelNum instead.
                if ((GameData.GetLifeNum() == 0) && !Globedata.isSpeGame)
			{
				GlobeScript.instance.UIplay.uiGetter.containerWindow.windowType = WindowType.energy;
				GlobeScript.instance.UIplay.uiGetter.containerWindow.initDialog();
			}
			else
			{
				Platform.FlurryLogEvent(15000 + Globedata.levelNum);
				Application.LoadLevel("loading");
			}
			break;
		case BUTTON_DefeatMenu:
			Globedata.nextScene = 1;
			Application.LoadLevel("loading");
			break;
		case BUTTON_DefeatUpdate:
			Globedata.nextScene = 4;
			Application.LoadLevel("loading");
			break;
		case BUTTON_PauseRestart:
                // Same life check; a restart logs two events, 4000 and 15000 plus levelNum.
                if ((GameData.GetLifeNum() == 0) && !Globedata.isSpeGame)
			{
				GlobeScript.instance.UIplay.uiGetter.containerWindow.windowType = WindowType.energy;
				GlobeScript.instance.UIplay.uiGetter.containerWindow.initDialog();
			}
			else
			{
				Platform.FlurryLogEvent(4000 + Globedata.levelNum);
				Platform.FlurryLogEvent(15000 + Globedata.levelNum);
				Application.LoadLevel("loading");
			}
			break;
		case BUTTON_PauseResume:
			recover();
			break;
		case BUTTON_PauseExit:
                if (Globedata.isSpeGame)
                {
                    Globedata.nextScene = 3;
                }
			else
			{
				Globedata.nextScene = 2;
			}
			Platform.FlurryLogEvent(5000 + Globedata.levelNum);
			Application.LoadLevel("loading");
			break;
		case BUTTON_Get:
			GlobeScript.instance.UIplay.initGet();
			break;
		case BUTTON_Glasses:
			// Toggles glasses by passing the inverse of the current
			// GlobeScript.instance.isGlasses.
			GlobeScript.instance.UIplay.setGlasses(!GlobeScript.instance.isGlasses);
			break;
		case BUTTON_Yes:
			// Yes and No are passed on to the DialogWindow on the shared dialog container.
			GlobeScript.instance.UIplay.uiGetter.containerWindow.GetComponent<DialogWindow>().onClickYes();
			break;
		case BUTTON_No:
			GlobeScript.instance.UIplay.uiGetter.containerWindow.GetComponent<DialogWindow>().onClickNo();
			break;
		case BUTTON_SpeVictoryMenu:
			Globedata.nextScene = 1;
			Application.LoadLevel("loading");
			break;
		case BUTTON_SpeVictoryPlay:
			Globedata.nextScene = 3;
			Application.LoadLevel("loading");
			break;
		default:
			break;
		}
	}
	
	public void OnButtonPressDown(int buttonId)
	{
		
		// Only the latest press is tracked; onPressNum is not reset on release, but Update ignores
		// it once onPress is false.
		onPress = true;
		onPressNum = buttonId;
	}
	
	public void OnButtonPressUp(int buttonId)
	{
		// Any release stops the shotRush sound and ends the held-fire loop in Update, whichever
		// button was released.
		AudioManager.instance.stop(Sounds.shotRush);
		onPress = false;
	}
	
	/// <summary>
	/// Must run before any input arrives: it binds every play-screen button to its id with this
	/// object as the listener, and the fire button gets both a press and a click listener.
	/// </summary>
	public void init()
	{
		// fire button
		GameHelper.InitButtonPressListener(GlobeScript.instance.UIplay.uiGetter.buttonFire, BUTTON_Fire, this);
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonFire, BUTTON_Fire, this);
		
		//reload button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonReload, BUTTON_Reload, this);	
		
		// pause button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPause, BUTTON_Pause, this);	
		
		// pay buttons
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPay[0].gameObject, BUTTON_Energy, this);
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPay[1].gameObject, BUTTON_Double, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPay[2].gameObject, BUTTON_Aim, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPay[3].gameObject, BUTTON_Infinte, this);		
		
		//victory button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonVictoryDouble, BUTTON_VictoryDouble, this);
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonVictoryRetry, BUTTON_VictoryRetry, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonVictoryMenu, BUTTON_VictoryMenu, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonVictoryPlay, BUTTON_VictoryPlay, this);	
		
		//defeat button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonDefeatMenu, BUTTON_DefeatMenu, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonDefeatUpdate, BUTTON_DefeatUpdate, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonDefeatRetry, BUTTON_DefeatRetry, this);	
		
		//pause button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPauseRestart, BUTTON_PauseRestart, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPauseResume, BUTTON_PauseResume, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonPauseExit, BUTTON_PauseExit, this);

		//help&get button
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonGet, BUTTON_Get, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonGlasses, BUTTON_Glasses, this);	
		
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.containerWindow.buttonYes, BUTTON_Yes, this);	
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.containerWindow.buttonNo, BUTTON_No, this);	
		
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonSpeVictoryMenu, BUTTON_SpeVictoryMenu, this);
		GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonSpeVictoryPlay, BUTTON_SpeVictoryPlay, this);
	
		// buy button
		for(int i=0; i<6; i++)
		{
			GameHelper.InitButtonClickListener(GlobeScript.instance.UIplay.uiGetter.buttonBuyGame[i], BUTTON_Buy + i, this);	
		}
	}
	
	/// <summary>
	/// Losing focus schedules reminders; regaining focus cancels them and updates the stored free
	/// time.
	/// </summary>
	void OnApplicationFocus(bool isFocus)
	{
		if(isFocus == false)
		{
			// The energy reminder is scheduled only when lives are not at lifeMax, and it fires after
			// GetFillTime.
			if(Globedata.notification && GameData.GetLifeNum() != GameData.lifeMax)
			{
				Platform.setNotification(Notification.Energy, true, GameData.GetFillTime(), Notification.Energy + string.Empty, Platform.notification[0]);
			}
			// The daily reward reminder is switched on when GetBonusDayCount returns anything
			// other than -1 and switched off otherwise.
			if(Platform.GetBonusDayCount() != -1)
			{
				Platform.setNotification(Notification.DailyReward, true, 0, Notification.DailyReward + string.Empty, Platform.notification[1]);
			}
			else
			{
				Platform.setNotification(Notification.DailyReward, false, 0, Notification.DailyReward + string.Empty, Platform.notification[1]);
			}
		}
		else
		{
			
			Platform.cancleNotification(0);
			Platform.cancleNotification(1);

			// freeTime defaults to 20 * 60 = 1200 seconds when nothing is stored; a value of 0 or
			// less, such as the -1 written below, skips this update.
			float freeTime = GameData.GetGameData(DataName.freeTime, 20 * 60f);
			if (freeTime > 0)
			{
				// firstDate holds DateTime ticks as text; when it is absent the current ticks are
				// used, which gives an elapsed time of about 0.
				long lFirstTime = long.Parse(GameData.GetGameData(DataName.firstDate, DateTime.Now.Ticks.ToString()));
			
				long lCurtTime = DateTime.Now.Ticks;
				if (lCurtTime < lFirstTime)
				{
	
				}
				else if (lCurtTime >= lFirstTime)
				{
					// Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole
					// seconds since firstDate.
					int diff = (int)((lCurtTime - lFirstTime)/10000000);
					// Past 30 * 60 = 1800 seconds the free time is marked used up with -1;
					// otherwise it is capped at the seconds left in that window, so 1000 seconds
					// elapsed with 1200 stored gives min(800, 1200) = 800.
					if (diff > 30 * 60)
					{
						GameData.SetGameData(DataName.freeTime, -1f);
					}
					else
					{
						float fCurtFreeTime = Mathf.Min(30 * 60 - diff, freeTime);
						GameData.SetGameData(DataName.freeTime, fCurtFreeTime);
					}
				}		
			}
			

		}
	}
}
