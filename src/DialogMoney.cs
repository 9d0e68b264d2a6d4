/*
 * Shop for buying money or gems. initDialog shows six buttons and fills each sprite and amount
 * from the money or gem table according to isGem, and buy forwards the chosen index to
 * Platform.Billing.
 */
using UnityEngine;

public class DialogMoney : MonoBehaviour ,DialogBase{

	public GameObject ButtonMoney;
	public GameObject ButtonGem;
	public GameObject[] ButtonBuyMoney;
	public bool isGem;
	public GameObject line1;
	public GameObject line2;
	public GameObject ad;
	public MenuType menuType;

	public void initDialog(){
		ad.SetActiveRecursively(false);
		ButtonMoney.SetActiveRecursively(true);
		ButtonGem.SetActiveRecursively(true);
		if(isGem){
			line1.SetActiveRecursively(false);
			line2.SetActiveRecursively(true);
			for(int i=0;i<6;i++){
				// Gem buttons use sprites qt12 to qt17 and money buttons qt06 to qt11, with a zero
				// prefix below 10; for example, money i=3 gives "ui_shop_qt09".
				int num = 6 + i + 6;
				if(num<10){
					ButtonBuyMoney[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName= "ui_shop_qt0"+num;
				}else{
					ButtonBuyMoney[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName= "ui_shop_qt"+num;
				}
				ButtonBuyMoney[i].transform.Find("number").GetComponent<UILabel>().text= Globedata.gemPriceNum[i].ToString();
			}
		}else{
			for(int i=0;i<6;i++){
				int num = 6 + i;
				if(num<10){
					ButtonBuyMoney[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName= "ui_shop_qt0"+num;
				}else{
					ButtonBuyMoney[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName= "ui_shop_qt"+num;
				}
				ButtonBuyMoney[i].transform.Find("number").GetComponent<UILabel>().text= Globedata.moneyPriceNum[i].ToString();
			}
			line2.SetActiveRecursively(false);
			line1.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Only the tab buttons and lines are deactivated; ButtonBuyMoney and ad keep their state.
	/// </summary>
	public void hide(){
		ButtonMoney.SetActiveRecursively(false);
		ButtonGem.SetActiveRecursively(false);
		line1.SetActiveRecursively(false);
		line2.SetActiveRecursively(false);
	}

	/// <summary>
	/// Billing ids are 0..5 for money and 6..11 for gems, as the gem index is offset by 6.
	/// </summary>
	public void buy(int x){

		if(isGem){
			Platform.Billing(x+6);
		}else{
			Platform.Billing(x);
		}
	}
}
