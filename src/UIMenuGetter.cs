/*
 * Holds references to the menu's labels, buttons, containers, sprites and dialog components in
 * public fields. Unity serializes these, so they are wired in the Inspector instead of being
 * looked up at runtime. The class has no behaviour of its own. A field left unassigned only fails
 * when some script reads it, which Unity reports as an unassigned reference.
 */
using UnityEngine;

public class UIMenuGetter : MonoBehaviour
{
    public GameObject labelName;
    public GameObject labelMoney;
    public GameObject labelGem;
    
    public GameObject labelPowerTime;
    public GameObject labelComTime;
    public GameObject labelSpeTime;
    public GameObject labelSaleTime;
    public GameObject labelSpeReset;
    
  	/// <summary>
  	/// Array fields keep the order and length set in the Inspector, so any code that indexes them
  	/// by position depends on that setup.
  	/// </summary>
  	public GameObject[] labelGunInfo;
  	public GameObject[] spriteGunInfo;
    public GameObject   buttonReward;
    public GameObject   buttonSale;
    public GameObject   buttonAddMoney;
    public GameObject   buttonComMode;
    public GameObject   buttonSpeMode;
    public GameObject   buttonDoomMode;
    public GameObject   buttonTaskMode;
    
    public GameObject buttonMyProfile;
    public GameObject buttonShop;
    public GameObject buttonBack;
    
    public GameObject buttonTaskLeft;
    public GameObject buttonTaskRight;
    public GameObject buttonTaskChapterLeft;
    public GameObject buttonTaskChapterRight;
    public GameObject buttonTaskPlay;
    /// <summary>
    /// These ten task buttons are separate fields in addition to the buttonTask array, and each one
    /// has to be wired on its own.
    /// </summary>
    public GameObject buttonTask1;
    public GameObject buttonTask2;
    public GameObject buttonTask3;
    public GameObject buttonTask4;
    public GameObject buttonTask5;
    public GameObject buttonTask6;
    public GameObject buttonTask7;
    public GameObject buttonTask8;
    public GameObject buttonTask9;
    public GameObject buttonTask10;
    
    public GameObject buttonGunAdd1;
    public GameObject buttonGunAdd2;
    public GameObject buttonGunAdd3;
    public GameObject buttonGunAdd4;
    public GameObject buttonGunAdd5;
    
    public GameObject buttonGunLeft;
    public GameObject buttonGunRight;
    
    public GameObject buttonGunSwitchLeft;
    public GameObject buttonGunSwitchMid;
    public GameObject buttonGunSwitchRight;
    public GameObject buttonGunSwitchAwp;
    
    
    public GameObject buttonBuy;
    public GameObject buttonCombine;
    public GameObject buttonItem;
    public GameObject buttonMoney;
    
    public GameObject buttonGun;
    public GameObject buttonInterCombine;
    
    /// <summary>
    /// Reordering elements of this or the other button arrays in the Inspector changes which object
    /// an index refers to.
    /// </summary>
    public GameObject[] buttonSpeGame;
    public GameObject buttonSpeReset;
    
    public GameObject buttonGetRoll;
    public GameObject buttonDate;
    
    public GameObject[] buttonTask;
    public GameObject[] spritePower;
    
    public GameObject Scroll_ViewTask;
    
    public GameObject labelTaskInfo;
    public GameObject[] labelTaskAim;
    public GameObject[] spriteStar;
  	public GameObject[] taskLimit;
  	public GameObject spriteTask;
  	
	public GameObject[] labelShopGunInfo;
	public GameObject[] spriteShopGunInfo;
	public GameObject[] labelGunInfoPrice;
	
	public GameObject labelGunPrice;
	public GameObject labelGunName;
    
    public GameObject[] labelMax;
    public GameObject[] spriteLine;
    
    public GameObject[] ButtonMode;
    
    public GameObject ContainerGunInfo;
    public GameObject ContainerMain;
    public GameObject ContainerTask;
    public GameObject ContainerButton1;
    public GameObject ContainerButton2;
    public GameObject ContainerGunShop;
    public GameObject ContainerCombine;
    public GameObject ContainerDoom;
    public GameObject ContainerCom;
    public GameObject ContainerSpe;
    
    public GameObject Scroll_ViewSpe;
    
    public GameObject spriteBg;
    public GameObject bgBottom1;
    
    public GameObject ButtonPlay;
    public GameObject spriteDownload;
    
    /// <summary>
    /// The dialogs are typed as their component classes, so a caller reaches the dialog script
    /// directly without a GetComponent lookup.
    /// </summary>
    public DialogCombine dialogCombine;
    public DialogDoom dialogDoom;
    public DialogSpeGame dialogSpeGame;
    public DialogGet dialogGet;
    public DialogReward dialogReward;
    public DialogWindow dialogWindows;
    public DialogFirst dialogFirst;
    public DialogMoney dialogMoney;
    public DialogItem dialogItem;
    public DialogSetting dialogSetting;
    public DialogDaily dialogDaily;
    public DialogGuide dialogGuide;
    
    /// <summary>
    /// These two are plain GameObjects, so callers can only toggle them or fetch their components
    /// themselves.
    /// </summary>
    public GameObject   dialogQuit;
    public GameObject   dialogSale;
    
    public GameObject mainGunLeft;
    public GameObject mainGunRight;
    /// <summary>
    /// gunLock has one entry per lockable gun slot in Inspector order; chapArry likewise depends on
    /// how it was filled in the Inspector.
    /// </summary>
    public GameObject[] gunLock;
    public GameObject chapLock;
    public GameObject[] chapArry;
    
    public GameObject speLock;
    public GameObject speTime;
    
    public GameObject spriteFire;
}
