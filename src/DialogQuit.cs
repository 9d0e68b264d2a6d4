/*
 * Shows a quit-confirmation dialog with three buttons that Awake registers under ids 0, 1 and 2,
 * and OnButtonClick branches on those ids. Confirming schedules the energy and daily-reward
 * notifications, logs an analytics event for early levels and then quits the application.
 * Declining hides the small full-screen ad and deactivates the dialog, and the third button opens
 * the more-games page. init and hide move the buttons and label between two vertical layouts, and
 * hide can also open the daily dialog.
 */
using UnityEngine;

public class DialogQuit : MonoBehaviour, OnButtonClickListener {

	public GameObject buttonYes;
	public GameObject buttonNo;
	public GameObject buttonMoreGames;
	public GameObject label;
	// Use this for initialization
	public  void Awake() 
    {
		// Each id given here is the value OnButtonClick compares against, so renumbering a button
		// means changing the matching branch too.
		GameHelper.InitButtonClickListener(buttonYes, 0, this);
		GameHelper.InitButtonClickListener(buttonNo, 1, this);
		GameHelper.InitButtonClickListener(buttonMoreGames, 2, this);
	}

    public void OnButtonClick(int buttonId)
    {
		if (buttonId == 0) //yes
        {
			// The energy reminder is scheduled only when notifications are on and life is not
			// full, so a player at lifeMax gets no energy reminder.
			if (Globedata.notification && GameData.GetLifeNum() != GameData.lifeMax)
            {
				Platform.setNotification(Notification.Energy, true, GameData.GetFillTime(),
				                         Notification.Energy + string.Empty, Platform.notification[0]);
			}
			// A bonus day count of -1 passes false to cancel the daily-reward notification; any
			// other value schedules it with a delay of 0.
			if (Platform.GetBonusDayCount() != -1)
            {
				Platform.setNotification(Notification.DailyReward, true, 0, 
				                         Notification.DailyReward + string.Empty, Platform.notification[1]);
			}
            else
            {
				Platform.setNotification(Notification.DailyReward, false, 0, 
				                         Notification.DailyReward + string.Empty, Platform.notification[1]);
			}
            // levelNum defaults to 1 when unset; levels 1 to 10 log events 17001 to 17010, so
            // level 4 logs 17004, and higher levels log nothing.
            if (GameData.GetGameData(DataName.levelNum, 1) <= 10)
            {
                Platform.FlurryLogEvent(17000 + GameData.GetGameData(DataName.levelNum, 1));
            }
            
			// Every notification and log call has to come before this line, because the
			// application exits here.
			Application.Quit();
		}
        else if (buttonId == 1) //no
        {
            Platform.HideFullScreenSmall();
            gameObject.SetActiveRecursively(false);
		}
        else if (buttonId == 2) //more
        {
            Platform.ShowMoreGames();
		}
	}

	/// <summary>
	/// Sets the layout before the dialog is shown. true puts the buttons at y -180 and the label at
	/// y 160; false uses y 0 and y 60, the same layout hide restores. Each x is kept and each z is
	/// forced to 0.
	/// </summary>
	public void init(bool flag)
    {
        if (flag)
        {
            buttonYes.transform.localPosition = new Vector3(buttonYes.transform.localPosition.x, -180, 0);
            buttonNo.transform.localPosition = new Vector3(buttonNo.transform.localPosition.x, -180, 0);
            buttonMoreGames.transform.localPosition = new Vector3(buttonMoreGames.transform.localPosition.x, -180, 0);
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, 160, 0);
        }
        else
        {
            buttonYes.transform.localPosition = new Vector3(buttonYes.transform.localPosition.x, 0, 0);
            buttonNo.transform.localPosition = new Vector3(buttonNo.transform.localPosition.x, 0, 0);
            buttonMoreGames.transform.localPosition = new Vector3(buttonMoreGames.transform.localPosition.x, 0, 0);
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, 60, 0);
        }
    }

	public void hide()
    {
        // The daily dialog is considered only while buttonYes is inactive. It opens when guide
        // step 0 is nonzero, isShowDaily is still false, and neither server time nor bonus day
        // count is -1. Setting isShowDaily first stops later hides from opening it again.
        if (!buttonYes.active)
        {
            if (GameData.GetGameData(DataName.guide + "" + 0, 0) != 0 && (!Globedata.isShowDaily) && Platform.GetServerTime() != -1 && Platform.GetBonusDayCount()!=-1) 
            {
                Globedata.isShowDaily = true;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogDaily.initDialog();

            }
        }

		buttonYes.transform.localPosition = new Vector3(buttonYes.transform.localPosition.x, 0, 0);
		buttonNo.transform.localPosition = new Vector3(buttonNo.transform.localPosition.x, 0, 0);
		buttonMoreGames.transform.localPosition = new Vector3(buttonMoreGames.transform.localPosition.x, 0, 0);
		label.transform.localPosition = new Vector3(label.transform.localPosition.x, 60, 0);
	}
}
