/*
 * Shows tutorial hints. init picks text, hand icons, label position and a highlight rectangle from
 * guideType (and step for SecondPlay). It also saves that the guide was seen and logs an analytics
 * event. initRect sizes and anchors the four sprites around that rectangle, given in 800-wide
 * design units.
 */
using UnityEngine;

public class DialogGuide : MonoBehaviour {

	public UISprite spriteL;
	public UISprite spriteR;
	public UISprite spriteU;
	public UISprite spriteD;
	public GuideType guideType;
	public GameObject bg;
	public GameObject labelText;
	public GameObject hand1;
	public GameObject hand2;
	float sx;
	public int step=0;
	int x;
	int y;
	int z;
	int w;
	
	
	private void Start () {
	}

	/// <summary>
	/// x is the rectangle's left edge and z its width in design units, both scaled by sx. y sets
	/// the bottom sprite's height to y*2, and w is the top sprite's bottom anchor offset. For
	/// example, on 1280x720 sx is about 1.067, so x=650 and z=140 give a left anchor of 693 and a
	/// right anchor of -10.
	/// </summary>
	public void initRect(int x,int y,int z,int w){
		sx = (float) Screen.width * 480f / 800 / Screen.height;//sx 可能小于1 或者大于1
		spriteD.SetDimensions(
			(int)(800 * sx),
			y*2);
		spriteU.bottomAnchor.absolute = w;
		spriteL.rightAnchor.absolute = (int)(x * sx);
		spriteR.leftAnchor.absolute = -(int)((800 - x - z) * sx);
	}
	
	public void init(){
		gameObject.SetActiveRecursively(true);
		// The per-type seen flag is saved as soon as the guide shows, before the player acts on
		// it.
		GameData.SetGameData(DataName.guide+((int)guideType).ToString(),1);
		if(guideType==GuideType.firstMain){
			hand2.active=false;
			bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,60,bg.transform.localPosition.z);
			initRect(650,4,140,60);
			labelText.GetComponent<UILabel>().text = "Soldier, we will begin practice with live ammunition today, are you ready?";
			Platform.FlurryLogEvent(1);
		}else if(guideType==GuideType.firstTask){
			bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,60,bg.transform.localPosition.z);
			initRect(620,4,170,60);
			hand2.SetActiveRecursively(false);
			labelText.GetComponent<UILabel>().text = "Pistol only in this level.";
			Platform.FlurryLogEvent(2);
		}else if(guideType==GuideType.firstPlay){
			bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,60,bg.transform.localPosition.z);
			hand2.active=false;
			initRect(580,4,200,90);
			labelText.GetComponent<UILabel>().text = "You can buy or select guns here.";
			Platform.FlurryLogEvent(4);
		}else if(guideType==GuideType.SecondPlay){
			// SecondPlay is the only two-step guide, and the caller sets step before init. Any
			// other step value only shows the dialog and saves the flag.
			if(step==0){
				initRect(550,340,200,50);
				hand1.active=false;
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,-100,bg.transform.localPosition.z);
				labelText.GetComponent<UILabel>().text = "Let's upgrade the gun.";
				Platform.FlurryLogEvent(5);
			}else if(step==1){
				bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,60,bg.transform.localPosition.z);
				hand2.active=false;
				initRect(580,4,200,90);
				labelText.GetComponent<UILabel>().text = "Try the attack upgrade. ";
				Platform.FlurryLogEvent(6);
			}
		}else if(guideType==GuideType.FourPlay){
			bg.transform.localPosition = new Vector3(bg.transform.localPosition.x,60,bg.transform.localPosition.z);
			initRect(580,4,200,90);
			hand1.SetActiveRecursively(false);
			hand2.SetActiveRecursively(false);
			labelText.GetComponent<UILabel>().text = "Submachine gun only.Waiting for your performance.";
			Platform.FlurryLogEvent(7);
		}
		
	}
}
