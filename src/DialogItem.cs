/*
 * Item shop that shows owned counts of four items (keys propsNum4001 to 4004) and buys one for
 * gems, opening the gem window when gems fall short.
 */
using UnityEngine;

public class DialogItem : MonoBehaviour ,DialogBase{
	
	public GameObject[] ButtonItem;
	public GameObject[] itemNum;
	
	
	private void Start () {
		// Count tweens start disabled and are only replayed by buyItem on the item just bought.
		for(int i=0;i<4;i++){
			itemNum[i].GetComponent<TweenScale>().enabled=false;
		}
		
	}

	public void initDialog(){
		itemNum[0].GetComponent<UILabel>().text = "X"+GameData.GetGameData(DataName.propsNum+"4001",0);
		itemNum[1].GetComponent<UILabel>().text = "X"+GameData.GetGameData(DataName.propsNum+"4002",0);
		itemNum[2].GetComponent<UILabel>().text = "X"+GameData.GetGameData(DataName.propsNum+"4003",0);
		itemNum[3].GetComponent<UILabel>().text = "X"+GameData.GetGameData(DataName.propsNum+"4004",0);
	}

	/// <summary>
	/// x is 0..3. For example, x=2 spends itemPrice[2] gems, adds one to propsNum4003, logs event
	/// 6003, then bounces that count.
	/// </summary>
	public void buyItem(int x){
		if(Globedata.gemNum>=Globedata.itemPrice[x]){
			GameData.SetGemNum(Globedata.gemNum - Globedata.itemPrice[x]);
			int num = GameData.GetGameData(DataName.propsNum+"400"+(x+1),0);
			Platform.FlurryLogEvent(6000+x+1);
			GameData.SetGameData(DataName.propsNum+"400"+(x+1),num+1);
			initDialog();
			itemNum[x].GetComponent<TweenScale>().ResetToBeginning();
			itemNum[x].GetComponent<TweenScale>().PlayForward();
			MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		}else{
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.windowType = WindowType.gem;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.initDialog();
		}
	}
}
