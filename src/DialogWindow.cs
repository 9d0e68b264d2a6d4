/*
 * A single yes/no window reused for several prompts. Callers set windowType and then call
 * initDialog, which fills the title, body and button captions for that type. onClickYes and
 * onClickNo act on the same type and usually close the window. The reset and level types centre
 * the Yes button and hide No, saving the old Yes position in preYes. The reward type and a refused
 * reset put that saved position back. Handlers reach the menu scene through GlobeMenu and the play
 * scene through GlobeScript. The energy type checks which of the two exists.
 */
using UnityEngine;

public class DialogWindow : MonoBehaviour,DialogBase {

    public GameObject buttonYes;
    public GameObject buttonNo;
    public GameObject buttonOff;
    public WindowType windowType;
    public UILabel labelName;
    public UILabel labelText;
    public UILabel nameYes;
    public UILabel nameNo;
    /// <summary>
    /// Holds the Yes button's position from before it was centred, so a later prompt can restore
    /// the two-button layout.
    /// </summary>
    Vector3 preYes;
	// Use this for initialization
	void Start () {
	}

    public void initDialog()
    {
        // Captions are reset to Yes and No on each call, because the money and level types rename
        // them.
        gameObject.SetActiveRecursively(true);
        buttonOff.SetActiveRecursively(false);
        nameNo.text = "No";
        nameYes.text = "Yes";
        if (windowType == WindowType.energy)
        {
            labelName.text = "Lack of energy";
            labelText.text = "Cost " + GameData.GetPowerGem() + " Gems to recover energy?";
        }
        else if (windowType == WindowType.money)
        {
            labelName.text = "Lack of coins";
            labelText.text = "Lack of coins to buy/upgrade the itme,you can buy coins in the store.";
            nameNo.text = "Task";
            nameYes.text = "Shop";
            buttonOff.SetActiveRecursively(true);
        }
        else if (windowType == WindowType.reward)
        {
            // A centred Yes button (x of 0) is left over from an earlier reset or level prompt, so
            // it is moved back before this two-button prompt.
            if(nameYes.transform.parent.localPosition.x == 0)
            {
                nameYes.transform.parent.localPosition = preYes;
            }
            labelName.text = "double reward";
            labelText.text = "Only cost 100 gems to unlock the double rewards permanently.";
        }
        else if (windowType == WindowType.gem)
        {
            labelName.text = "Lack of gems";
            labelText.text = "Lack of gems to buy the item,go to store to get more gems?";
        }
        else if (windowType == WindowType.notification)
        {
            labelName.text = "Notification";
            labelText.text = "Would you like to receive notification?";
        }
        else if (windowType == WindowType.rate)
        {
            labelName.text = "Rate";
            labelText.text = "Would you like to rate us 5 stars on the Google Play?";
        }
        else if (windowType == WindowType.reset)
        {
            labelName.text = "Reset";
            // No stored reset points leaves only a centred Yes that just closes the window. See
            // the reset branch of onClickYes.
            if (GameData.GetGameData(DataName.speGameReset, 0) == 0)
            {
                preYes = nameYes.transform.parent.localPosition;
                nameYes.transform.parent.localPosition = new Vector3(0, nameYes.transform.parent.localPosition.y, 0);
                labelText.text = "Out of reset chance, recover reset points at 0:00 every day.";
                nameNo.parent.gameObject.SetActiveRecursively(false);
            }
            else
            {
                labelText.text = "Do you want to reset progress?";
            }
        }else if(windowType == WindowType.level)
        {
            labelName.text = "Congratulation";         
            // Centres the single OK button. The No button's parent is hidden, which is why
            // onClickNo has no level branch.
            preYes = nameYes.transform.parent.localPosition;
            nameYes.transform.parent.localPosition = new Vector3(0, nameYes.transform.parent.localPosition.y, 0);
            labelText.text = "Congratulations! Special mode has been unlocked.";
            nameYes.text = "OK";
            nameNo.parent.gameObject.SetActiveRecursively(false);
        }
    }

    public void onClickYes()
    {
        if (windowType == WindowType.money)
        {
            // Opens the coin shop from the menu scene and records the current menu on the shop, so
            // that the shop knows which screen it replaces.
            MonoInstance<GlobeMenu>.instance.UI.setHide(MonoInstance<GlobeMenu>.instance.menuType);
            MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType = MonoInstance<GlobeMenu>.instance.menuType;
            MonoInstance<GlobeMenu>.instance.menuType = MenuType.moneyShop;
            MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
            MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem = false;
            MonoInstance<GlobeMenu>.instance.UI.setMoneyShow();
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.reward)
        {
            if (Globedata.gemNum >= Globedata.rewardDoublePrice)
            {
                Platform.FlurryLogEvent(6005);
                GameData.SetGemNum(Globedata.gemNum - Globedata.rewardDoublePrice);
                GameData.SetGameData(DataName.buyDouble, 1);
                // getReward already credited one share of coins, so buying adds one more share,
                // and the label shows double. For example, 3 stars with rewardGold[2] of 100 gives
                // a label of 200 and 100 extra coins.
                DialogVictory victoryWindow = MonoInstance<GlobeScript>.instance.UIplay.uiGetter.dialogVictory.GetComponent<DialogVictory>();
                int num = MonoInstance<GlobeScript>.instance.UIplay.uiGetter.dialogVictory.GetComponent<DialogVictory>().starNum;
                victoryWindow.labelMoney.GetComponent<UILabel>().text = (2 * MonoInstance<GlobeScript>.instance.rewardGold[num-1]).ToString();
                victoryWindow.buttonDouble.SetActiveRecursively(false);
                GameData.SetMoneyNum(Globedata.moneyNum + MonoInstance<GlobeScript>.instance.rewardGold[num-1]);
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                // Without enough gems, the play scene's shop opens and this window stays open.
                MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerMoney.SetActiveRecursively(true);
            }
        }
        else if (windowType == WindowType.gem)
        {
            MonoInstance<GlobeMenu>.instance.UI.setHide(MonoInstance<GlobeMenu>.instance.menuType);
            MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType = MonoInstance<GlobeMenu>.instance.menuType;
            MonoInstance<GlobeMenu>.instance.menuType = MenuType.moneyShop;
            MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
            MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem = true;
            MonoInstance<GlobeMenu>.instance.UI.setMoneyShow();
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.energy)
        {
            // Pays the energy cost in gems. The menu's coin label is refreshed only when the menu
            // scene exists.
            int gem = GameData.GetPowerGem();
            if (Globedata.gemNum >= gem)
            {
                Platform.FlurryLogEvent(6000);
                GameData.SetGemNum(Globedata.gemNum - gem);
                if (MonoInstance<GlobeMenu>.instance != null)
                {
                    MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
                }
                GameData.RecoverFillTime();
            }
            else
            {
                // Without enough gems, the shop opens in whichever scene is loaded. The window
                // closes in both cases.
                if (MonoInstance<GlobeScript>.instance != null)
                {
                    MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerMoney.SetActiveRecursively(true);
                }
                else if (MonoInstance<GlobeMenu>.instance != null)
                {
                    MonoInstance<GlobeMenu>.instance.UI.setHide(MonoInstance<GlobeMenu>.instance.menuType);
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType = MonoInstance<GlobeMenu>.instance.menuType;
                    MonoInstance<GlobeMenu>.instance.menuType = MenuType.moneyShop;
                    MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
                    MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem = true;
                    MonoInstance<GlobeMenu>.instance.UI.setMoneyShow();
                }
            }
            gameObject.SetActiveRecursively(false);
        }
        else if(windowType == WindowType.rate)
        {
            gameObject.SetActiveRecursively(false);
            Platform.Rating();
        }
        else if (windowType == WindowType.notification)
        {
            GameData.SetGameData(DataName.notification, 1);
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.reset)
        {
            // With no reset points, Yes only restores the Yes button's saved position and closes
            // the window.
            if(GameData.GetGameData(DataName.speGameReset,0) == 0)
            {
                nameYes.transform.parent.localPosition = preYes;
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogSpeGame.Reset();
                gameObject.SetActiveRecursively(false);
            }
        }else if(windowType == WindowType.level)
        {
            // Switches scenes through the loading scene, with nextScene set for it.
            Globedata.nextScene = 1;
            Application.LoadLevel("loading");
        }
    }

    public void onClickNo()
    {
        if (windowType == WindowType.money)
        {
            // The money prompt's No button reads "Task" and opens the task screen. The other types
            // just close.
            MonoInstance<GlobeMenu>.instance.UI.setHide(MonoInstance<GlobeMenu>.instance.menuType);
            MonoInstance<GlobeMenu>.instance.menuType = MenuType.task;
            MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
            MonoInstance<GlobeMenu>.instance.UI.setTaskShow();
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.reward)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.gem)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.energy)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.rate)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.notification)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (windowType == WindowType.reset)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
