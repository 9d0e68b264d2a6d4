/*
 * Holds references to the play-screen UI objects: the fire, reload and pause controls, the
 * victory, defeat and pause dialogs with their buttons, the score, bullet, time and info labels,
 * the task and payment containers, and the guide objects. The class has no methods and nothing
 * here assigns these fields, so they are filled in through the Unity inspector, which serializes
 * public fields.
 */
using UnityEngine;

public class UIPlayingGetter : MonoBehaviour {

    public GameObject buttonFire;
    public GameObject buttonReload;
    public GameObject reloadShade;
    public GameObject buttonPause;

    public GameObject dialogVictory;
    public GameObject dialogDefeat;
    public GameObject dialogPause;

    /// <summary>
    /// Typed as ButtonPay components rather than GameObjects, so their component members can be
    /// reached without a lookup.
    /// </summary>
    public ButtonPay[] buttonPay;
    public GameObject buttonVictoryDouble;
    public GameObject buttonVictoryMenu;
    public GameObject buttonVictoryPlay;
    public GameObject buttonVictoryRetry;

    public GameObject buttonDefeatMenu;
    public GameObject buttonDefeatUpdate;
    public GameObject buttonDefeatRetry;

    public GameObject buttonPauseExit;
    public GameObject buttonPauseRestart;
    public GameObject buttonPauseResume;

    public GameObject buttonGet;
    public GameObject buttonGlasses;

    public GameObject comb;
    public GameObject head;
    
    public GameObject labelScore;
    public GameObject labelBullet;
    public GameObject labelTime;
    public GameObject labelInfo;
    public GameObject labelDefeatInfo;

    public GameObject backGround;

    public GameObject aim;

    public GameObject containerPay;

    public GameObject containerTask;
    public GameObject SpriteTask1;
    public GameObject SpriteTask2;

    public GameObject containerMoney;

    /// <summary>
    /// Stores the DialogWindow component itself rather than its GameObject.
    /// </summary>
    public DialogWindow containerWindow;

    //info
    public GameObject spriteGlasses;
    public GameObject labelAtk; 
    /// <summary>
    /// Array of headshot objects; its length is whatever the inspector assigns.
    /// </summary>
    public GameObject[] headshot;
    public GameObject[] pricesPay;

    //special victory
    public GameObject buttonSpeVictoryMenu;
    public GameObject buttonSpeVictoryPlay;

    //guide
    public GameObject hand;
    public GameObject guideLevel1;
    public GameObject guideLevel4;
    public GameObject guideLevel6;

    public GameObject[] buttonBuyGame;
    public GameObject labelMoney;
}
