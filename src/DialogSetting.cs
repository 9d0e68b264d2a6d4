/*
 * Shows the settings dialog, whose seven buttons are registered as ids 1 to 7. Each button that
 * acts updates a Globedata flag and its saved GameData value, then calls initDialog. initDialog
 * activates the dialog and redraws the toggle indicators and the control-scheme sprites from those
 * flags, so it also serves as the open call.
 */
using UnityEngine;

public class DialogSetting : MonoBehaviour ,OnButtonClickListener , DialogBase{
	
	public GameObject left;
	public GameObject right;
	public GameObject sfx;
	public GameObject music;
	public GameObject about;
	public GameObject close;
    public GameObject notification;

	void Start () {
		GameHelper.InitButtonClickListener (left, 1, this);
		GameHelper.InitButtonClickListener (right, 2, this);
		GameHelper.InitButtonClickListener (sfx, 3, this);
		GameHelper.InitButtonClickListener (music, 4, this);
		GameHelper.InitButtonClickListener (about,5,this);
		GameHelper.InitButtonClickListener (close,6,this);
		GameHelper.InitButtonClickListener (notification,7,this);
	}
	public void OnButtonClick(int buttonId){
		// Choosing left sets opflag to true and saves operation as 1.
		if (buttonId == 1) {
			Globedata.opflag = true;
			GameData.SetGameData(DataName.operation, 1);
			initDialog();
		} else if (buttonId == 2) {
            // The gyroscope is switched on and read back. If it still reads false, a not-supported
            // message is shown and nothing is changed or saved.
            Input.gyro.enabled = true;
            if (!Input.gyro.enabled)
            {
                Platform.showNotSupport();
                return;
            }
			Globedata.opflag = false;
			GameData.SetGameData(DataName.operation, 0);
			initDialog();
		} else if (buttonId == 3) {
			// Each toggle flips its flag and saves 1 for on or 0 for off. Music also starts or
			// stops playing straight away.
			Globedata.sfxFlag = !Globedata.sfxFlag;
			if(Globedata.sfxFlag){
				GameData.SetGameData(DataName.sfx, 1);
			}else {
				GameData.SetGameData(DataName.sfx, 0);
			}
			initDialog();
		} else if (buttonId == 4) {
			Globedata.musicFlag = !Globedata.musicFlag;
			if(Globedata.musicFlag){
				MonoInstance<GlobeMenu>.instance.music.Play();
				GameData.SetGameData(DataName.music, 1);
			}else {
                MonoInstance<GlobeMenu>.instance.music.Stop();
				GameData.SetGameData(DataName.music, 0);
			}
			initDialog();
		}
        else if (buttonId == 5) {
				}
		else if (buttonId==6) {
			gameObject.SetActiveRecursively(false);
		}
        else if (buttonId == 7)
        {
            // Turning notifications on saves 1 and cancels the login-hint notification. The
            // daily-reward notification is cancelled when the bonus day count is not -1 and
            // scheduled when it is -1.
            Globedata.notification = !Globedata.notification;
            if (Globedata.notification)
            {
                GameData.SetGameData(DataName.notification, 1);
                Platform.setNotification(Notification.HintLogin, false, 0, 
			                         Notification.HintLogin + string.Empty, Platform.notification[2]);
                if (Platform.GetBonusDayCount() != -1){
				Platform.setNotification(Notification.DailyReward, false, 0, 
				                         Notification.DailyReward + string.Empty, Platform.notification[1]);
			}else{
				Platform.setNotification(Notification.DailyReward, true, 0, 
				                         Notification.DailyReward + string.Empty, Platform.notification[1]);
			}
            }
            else
            {
                // Turning notifications off cancels every scheduled notification before saving 0.
                Platform.cancleAllNotification();
                GameData.SetGameData(DataName.notification, 0);
            }
            initDialog();
        }
	}
	public void initDialog(){
		gameObject.SetActiveRecursively(true);
		// Each toggle shows its state through a child object named "Sprite", which is active while
		// the flag is on.
		music.transform.Find ("Sprite").gameObject.SetActiveRecursively (Globedata.musicFlag);
		sfx.transform.Find ("Sprite").gameObject.SetActiveRecursively (Globedata.sfxFlag);
        notification.transform.Find("Sprite").gameObject.SetActiveRecursively(Globedata.notification);
		Input.gyro.enabled=true;
		if (Input.gyro.enabled) {
			// With opflag true, left gets sprite qt01 and right gets qt02; otherwise the two are
			// swapped. MakePixelPerfect then resizes both to their new sprite.
			if (Globedata.opflag) {
				left.GetComponent<UISprite>().spriteName="ui_setting_qt01";
				right.GetComponent<UISprite>().spriteName="ui_setting_qt02";
			}else{
                left.GetComponent<UISprite>().spriteName = "ui_setting_qt02";
				right.GetComponent<UISprite>().spriteName="ui_setting_qt01";
			}
            left.GetComponent<UISprite>().MakePixelPerfect();
            right.GetComponent<UISprite>().MakePixelPerfect();           
		}
        else
        {
			// When the gyroscope stays off, only right's child sprite is greyed.
			right.transform.Find("Sprite").GetComponent<UISprite>().color=Color.gray;
		}

	}
}
