/*
 * Shows a sale offer. If the player has enough gems, the buy button spends SalePrice of them,
 * unlocks gun entries 32 and 33, sets saleFlag and shows dialogGet in sale mode. Otherwise it
 * closes and switches the menu to the gem shop. The close button only deactivates the dialog.
 */
using UnityEngine;

public class DialogSale : MonoBehaviour, OnButtonClickListener {
	
	public GameObject buttonBuy;
	public GameObject buttonClose;
	
	void Start () {
		GameHelper.InitButtonClickListener (buttonBuy, 1, this);
		GameHelper.InitButtonClickListener (buttonClose, 2, this);
	}
	public void OnButtonClick(int buttonId){
		if (buttonId == 1) {
            // The test uses >=, so holding exactly SalePrice gems is enough and leaves zero.
            if (Globedata.gemNum >= Globedata.SalePrice)
            {
                Platform.FlurryLogEvent(8000);
                GameData.SetGemNum(Globedata.gemNum-Globedata.SalePrice);
                GameData.SetGameData(DataName.gun + "" + 32, 1);
                GameData.SetGameData(DataName.gun + "" + 33, 1);
                GameData.SetGameData(DataName.saleFlag, 1);
                MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
                gameObject.SetActiveRecursively(false);
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.isSale = true;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.SetReward(0, 0);
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.gameObject.SetActiveRecursively(true);
            }
            else
            {
                gameObject.SetActiveRecursively(false);
                // setHide and dialogMoney both receive the current menu type before it is
                // overwritten with moneyShop. Reordering these lines would record moneyShop
                // instead of the menu to return to.
                MonoInstance<GlobeMenu>.instance.UI.setHide(MonoInstance<GlobeMenu>.instance.menuType);
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.menuType = MonoInstance<GlobeMenu>.instance.menuType;
                MonoInstance<GlobeMenu>.instance.menuType = MenuType.moneyShop;
                MonoInstance<GlobeMenu>.instance.UI.isMainFlag = true;
                MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogMoney.isGem = true;
                MonoInstance<GlobeMenu>.instance.UI.setMoneyShow();          
            }
		}
		else if (buttonId == 2) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
