/*
 * Shows the recipe for the gun selected in GlobeMenu (each required part's owned and needed
 * counts, plus the price against the player's money) and performs the combine. initCombine resets
 * enoughNum, calls judge once per part, then checks money; each condition that is met adds one to
 * enoughNum. isEnough compares that count with the part count plus one, so it only reflects the
 * current gunNum after initCombine has run for it. combineGun spends the parts and money, then
 * calls initCombine again to refresh the counts.
 */
using UnityEngine;

public class DialogCombine : MonoBehaviour {
	
	public GameObject[] line;
	public GameObject[] labelNumInfo;
	public GameObject labelGunName;
	public GameObject[] spritePayprops;
	private int tempNum;
	private int aimNum;
	private int enoughNum=0;//材料是否充足

	/// <summary>
	/// Reads the saved owned count of the recipe part at arrayId and its needed count, and writes
	/// "owned/needed" into label slot spriteId. For example, 3 owned of 5 needed shows "3/5" in
	/// white; 5 or more turns the label blue and adds one to enoughNum.
	/// </summary>
	private void judge(int spriteId,int arrayId){
		tempNum = GameData.GetGameData(DataName.propsNum+""+Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum][arrayId],0);
		aimNum = Globedata.gunItemNumber[MonoInstance<GlobeMenu>.instance.gunNum][arrayId];
		labelNumInfo[spriteId].GetComponent<UILabel>().text = tempNum+"/"+aimNum;
		if(tempNum>=aimNum){
			enoughNum++;
			line[spriteId].active=true;
			line[spriteId].transform.FindChild("line").gameObject.active = false;
			labelNumInfo[spriteId].GetComponent<UILabel>().color = Color.blue;
		}else{
			line[spriteId].active=false;
			line[spriteId].transform.FindChild("line").gameObject.active = true;
			labelNumInfo[spriteId].GetComponent<UILabel>().color = Color.white;
		}
	}
	
	public void initCombine(){
		labelGunName.GetComponent<UILabel>().text = Globedata.gunname[MonoInstance<GlobeMenu>.instance.gunNum];
		enoughNum = 0;
		// A three-part recipe uses slots 0, 2 and 3 and hides slots 1 and 4. A four-part recipe
		// uses slots 0, 2, 3 and 4 and hides slot 1.
		if(Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum].Length==3){
			judge(0,0);
			judge(2,1);
			judge(3,2);
			labelNumInfo[1].transform.parent.gameObject.SetActiveRecursively(false);
			line[1].SetActiveRecursively(false);
			labelNumInfo[4].transform.parent.gameObject.SetActiveRecursively(false);
			line[4].SetActiveRecursively(false);
		}else if(Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum].Length==4){
			judge(0,0);
			judge(2,1);
			judge(3,2);
			judge(4,3);
			labelNumInfo[1].transform.parent.gameObject.SetActiveRecursively(false);
			line[1].SetActiveRecursively(false);
		}else{
			// Any other length is handled as five parts, one per slot.
			for(int i=0;i<5;i++){
				judge(i,i);
			}
		}
		// Slot 5 always shows the gun's price; money at least equal to it counts as one more met
		// condition.
		int spendNum = Globedata.gunItemPrice[MonoInstance<GlobeMenu>.instance.gunNum];
		if(Globedata.moneyNum>=spendNum){
			enoughNum++;
			line[5].active=true;
			line[5].transform.FindChild("line").gameObject.active = false;
		}else{
			line[5].active=false;
			line[5].transform.FindChild("line").gameObject.active = true;
		}
		labelNumInfo[5].GetComponent<UILabel>().text = spendNum.ToString();
	}

	public bool isEnough(){//判断材料是否充足
		// True only when every part and the money check passed; for example, a three-part recipe
		// needs enoughNum to be 4.
		return Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum].Length+1==enoughNum;
	}

	/// <summary>
	/// Subtracts every recipe quantity from the owned parts and the recipe's price from the money,
	/// marks the gun as owned if it was not already, then refreshes the counts.
	/// </summary>
	public void combineGun(){
		if(!isEnough()){
			return;
		}
		//扣费
		int length = Globedata.gunItemNumber[MonoInstance<GlobeMenu>.instance.gunNum].Length;
		for(int i=0;i<length;i++){
			tempNum = GameData.GetGameData(DataName.propsNum+""+Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum][i],0);
			aimNum = Globedata.gunItemNumber[MonoInstance<GlobeMenu>.instance.gunNum][i];
			// Each part's saved count drops by its needed amount, using the counts re-read here
			// rather than those shown at the last initCombine.
			GameData.SetGameData(DataName.propsNum+""+Globedata.gunItemID[MonoInstance<GlobeMenu>.instance.gunNum][i],tempNum-aimNum);
		}
		GameData.SetMoneyNum(Globedata.moneyNum-Globedata.gunItemPrice[MonoInstance<GlobeMenu>.instance.gunNum]);
		MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
		// The ownership flag is set to 1 only if it is 0; an already owned gun keeps its value,
		// and the materials and money are still spent.
		if(GameData.GetGameData(DataName.gun+""+MonoInstance<GlobeMenu>.instance.gunNum,0)==0){
			GameData.SetGameData(DataName.gun+""+MonoInstance<GlobeMenu>.instance.gunNum,1);
		}
		// The refresh recomputes enoughNum from the reduced counts, so isEnough turns false unless
		// enough remains for another combine.
		initCombine();
	}
}
