/*
 * Runs the in-game HUD: score, timer, ammo, item buttons, extra-task counters, combo and headshot
 * pop-ups, and the victory and defeat dialogs. Start sets the countdown from levelTime and, on
 * levels 1 and 4, may show a guide while timeScale is near zero. Update then counts down each
 * frame and calls wave.gameover once the time goes below zero; it skips frames while paused and
 * stops after isOver is set. The score is kept only as the labelScore text, so addScore and
 * getScore parse it back. setScore also copies it into extra[5] for the task counters.
 */
using System; //m2522 dateband

using UnityEngine;



using LitJson;

public class UIPlaying : MonoBehaviour
{
public UIPlayingGetter uiGetter;

/// <summary>
/// countdown holds the seconds left in the level.
/// </summary>
private float countdown;

public bool isOver;

public Wave wave;

void Start()
{
countdown = GlobeScript.instance.levelTime;
if (GlobeScript.instance.guntype != 4)
{
uiGetter.buttonGlasses.SetActiveRecursively(false);//Lensボタンをスイッチ
}
setInfo();
if (Globedata.levelNum == 1)
{
// A timeScale of 0.00001 nearly stops the game while the guide is open. The level 4 guide appears
// only while its saved guide value is 0.
Time.timeScale = 0.00001f;
uiGetter.guideLevel1.SetActiveRecursively(true);
Platform.FlurryLogEvent(8);
}
if (Globedata.levelNum == 4 && GameData.GetGameData(DataName.guide + "level4", 0) == 0)
{
Time.timeScale = 0.00001f;
uiGetter.guideLevel4.SetActiveRecursively(true);
Platform.FlurryLogEvent(9);
}
if (Globedata.isSpeGame)
{
uiGetter.containerTask.SetActiveRecursively(false);
}
}
/// <summary>
/// Maps extra-task ids 1 to 5, which are also indices into extra, to sprite names; any other id
/// gives null.
/// </summary>
private string getExtraName(int x)
{
if (x == 1)
{
return "neiyemian_0007_headshot";
}
if (x == 2)
{
return "neiyemian_0008_comb";
}
if (x == 3)
{
return "neiyemian_0006_people";
}
if (x == 4)
{
return "neiyemian_0009_bazi";
}
if (x == 5)
{
return "neiyemian_0003_fenshu";
}
return null;
}
private void setInfo()
{
// The objective text depends on the level type; other types leave labelInfo unchanged.
if (Globedata.info != null)         //20215m2522 modified,目標値は6つのステージしかない。ほかのステージはnull;
{                                   
if (Globedata.levelType[Globedata.levelNum] == 1)
{
uiGetter.labelInfo.GetComponent<UILabel>().text = "Shoot down the target,Achieve " + Globedata.levelScore[Globedata.levelNum][2] + " score.";
}
else if (Globedata.levelType[Globedata.levelNum] == 2)
{
uiGetter.labelInfo.GetComponent<UILabel>().text = "Rescue " + Globedata.levelScore[Globedata.levelNum][2] + " hostages.";//助ける人数
}
else if (Globedata.levelType[Globedata.levelNum] == 5)
{
uiGetter.labelInfo.GetComponent<UILabel>().text = "Find out and defeat the Boss.";
}
uiGetter.labelDefeatInfo.GetComponent<UILabel>().text = Globedata.info[Globedata.levelNum];
}
// Both task labels start at "0/goal".
uiGetter.SpriteTask1.GetComponent<UISprite>().spriteName = getExtraName(GlobeScript.instance.exmission1);
((UILabel)uiGetter.SpriteTask1.transform.FindChild("Label").GetComponent("UILabel")).text = "0/" + GlobeScript.instance.exmN1;
uiGetter.SpriteTask2.GetComponent<UISprite>().spriteName = getExtraName(GlobeScript.instance.exmission2);
((UILabel)uiGetter.SpriteTask2.transform.FindChild("Label").GetComponent("UILabel")).text = "0/" + GlobeScript.instance.exmN2;

}
public void showHeadshot(int index)
{
if (GlobeScript.instance.isButime)
{
return;
}
// Half speed and the saved field of view go with the weapon's headshot effect.
Time.timeScale = 0.5f;
GlobeScript.instance.weapon.preFov = GlobeScript.instance.maincamera.GetComponent<Camera>().fieldOfView;
GlobeScript.instance.weapon.startHeadShot();
uiGetter.head.SetActiveRecursively(true);
// SetActiveRecursively turns on every icon, then icons from index up to 4 are hidden again. For
// example, index 2 leaves icons 0 and 1 visible, and index 5 or more leaves all of them visible.
if (index < 5)
{
for (int i = 4; i >= index; i--)
{
uiGetter.headshot[i].active = false;
}
}
TweenScale fade = uiGetter.head.GetComponent<TweenScale>();
fade.ResetToBeginning();
fade.PlayForward();
}
public void showCombNum(int index)      //comb
{
if (GlobeScript.instance.isButime)
{
return;
}
uiGetter.comb.SetActiveRecursively(true);
((UILabel)uiGetter.comb.transform.FindChild("Label").GetComponent("UILabel")).text = index.ToString();
TweenAlpha fade = uiGetter.comb.GetComponent<TweenAlpha>();
fade.ResetToBeginning();
fade.PlayForward();
}

/// <summary>
/// Hides the combo, headshot and crosshair and stops the shotRush sound.
/// </summary>
public void setFalseInButime()
{
uiGetter.comb.SetActiveRecursively(false);
uiGetter.head.SetActiveRecursively(false);
uiGetter.aim.SetActiveRecursively(false);
MonoInstance<AudioManager>.instance.stop(Sounds.shotRush);
}
/// <summary>
/// Negative amounts are added as they are. Positive amounts are multiplied by combScore[combNum]
/// and doubled under the double item: 25 with a factor of 1.2 gives 30, or 60 when doubled.
/// </summary>
public void addScore(int x)
{
int score = int.Parse(uiGetter.labelScore.GetComponent<UILabel>().text);
if (x < 0)
{
setScore(score + x);
return;
}
x = (int)(x * Globedata.combScore[GlobeScript.instance.combNum]);
if (GlobeScript.instance.payProps.isDouble)
{
x += x;
}
setScore(score + x);
}
/// <summary>
/// Pads the score to six digits, so 42 shows as "000042". A negative score shows as "000000", so
/// the next getScore reads 0, but extra[5] keeps the negative value.
/// </summary>
public void setScore(int score)
{
GlobeScript.instance.extra[5] = score;
initTaskExtra();
if (score >= 100000)
{
uiGetter.labelScore.GetComponent<UILabel>().text = score.ToString();
}
else if (score >= 10000)
{
uiGetter.labelScore.GetComponent<UILabel>().text = "0" + score.ToString();
}
else if (score >= 1000)
{
uiGetter.labelScore.GetComponent<UILabel>().text = "00" + score.ToString();
}
else if (score >= 100)
{
uiGetter.labelScore.GetComponent<UILabel>().text = "000" + score.ToString();
}
else if (score >= 10)
{
uiGetter.labelScore.GetComponent<UILabel>().text = "0000" + score.ToString();

}
else if(score >=0)
{
uiGetter.labelScore.GetComponent<UILabel>().text = "00000" + score.ToString();
}
else
{
uiGetter.labelScore.GetComponent<UILabel>().text = "000000";          //m2516
}
}
public int getScore()
{
return int.Parse(uiGetter.labelScore.GetComponent<UILabel>().text);
}

public void setBullet(int num)   //Bullet
{
// If Globedata.bullet_number is null, the total comes from the scene default; otherwise from the
// current gun's stored bullet count.
if (Globedata.bullet_number == null)
{
uiGetter.labelBullet.GetComponent<UILabel>().text = num.ToString() + "/" + GlobeScript.instance.bullet_number.ToString();
}
else
{
uiGetter.labelBullet.GetComponent<UILabel>().text = num.ToString() + "/" + GameData.GetGunBullet(GlobeScript.instance.gunnum);
}
}
public void setCountdown(float time) //Timer
{
uiGetter.labelTime.GetComponent<UILabel>().text = time.ToString("f2");
}
public void setPropsNum(int id, int num)  //アイテムInfo
{

// A count of 0 shows the price and hides the badge. Counts 1 to 9 use a square badge, and 10 or
// more use a wider one with the shown number capped at 99.
if (num == 0)
{
uiGetter.pricesPay[id].SetActiveRecursively(true);
uiGetter.buttonPay[id].labelNum.active = false;
uiGetter.buttonPay[id].bgNum.active = false;

}
else if (num < 10)
{
uiGetter.buttonPay[id].bgNum1.active = false;
uiGetter.buttonPay[id].bgNum.active = true;
uiGetter.buttonPay[id].bgNum.GetComponent<UISprite>().aspectRatio = 1;
uiGetter.buttonPay[id].labelNum.active = true;
uiGetter.pricesPay[id].SetActiveRecursively(false);
}
else
{
uiGetter.pricesPay[id].SetActiveRecursively(false);
if (num >= 100)
{
num = 99;
}
uiGetter.buttonPay[id].bgNum1.active = false;
uiGetter.buttonPay[id].bgNum.active = true;
uiGetter.buttonPay[id].bgNum.GetComponent<UISprite>().aspectRatio = 1.2f;
uiGetter.buttonPay[id].labelNum.active = true;
}
uiGetter.buttonPay[id].labelNum.GetComponent<UILabel>().text = num.ToString();
}
public void setPropsTime(int id, float num)      //Item時間
{
uiGetter.buttonPay[id].bgButton1.active = true;
uiGetter.buttonPay[id].labelTime.active = true;
// The fill is the time left divided by the item's full duration. The label shows the whole seconds
// plus one, so 2.3 shows "3" and 0.4 shows "1".
uiGetter.buttonPay[id].bgButton1.GetComponent<UISprite>().fillAmount = num / Globedata.propsTime[id];
uiGetter.buttonPay[id].labelTime.GetComponent<UILabel>().text = (((int)num) + 1).ToString();
}
public void setPropsBg(int id)
{
uiGetter.buttonPay[id].bgButton1.active = false;
uiGetter.buttonPay[id].labelTime.active = false;
}
public void showBg()
{
uiGetter.dialogPause.SetActiveRecursively(true);
uiGetter.backGround.SetActiveRecursively(true);
}
public void setReloadShade(float num)
{
uiGetter.reloadShade.active = true;
uiGetter.reloadShade.GetComponent<UISprite>().fillAmount = num / Globedata.reloadTime;
}
public void DeBug(string str)
{
uiGetter.labelScore.GetComponent<UILabel>().text = str;
}
public void hideBg()
{
uiGetter.dialogPause.SetActiveRecursively(false);
uiGetter.backGround.SetActiveRecursively(false);
}
public void changePauseDepth()//ポーズから使う
{
uiGetter.buttonPause.GetComponent<UISprite>().depth = 9;
}
/// <summary>
/// isOver makes the dialogs and Flurry events fire only once. Events are 2000 plus the level number
/// for a win and 3000 plus the level number for a loss, and neither is sent in a special game. On
/// an even gameNum, ShowFullScreenSmall is called after every loss, but after a win only when the
/// stored rate value is not 0.
/// </summary>
public void GameOver(bool isVictory)// m4385
{
if (isOver)
{
return;
}
isOver = true;
Platform.ShowFeatureView();
if (isVictory)       
{
if (!Globedata.isSpeGame)
{
Platform.FlurryLogEvent(2000 + Globedata.levelNum);
}
}
else
{
if (!Globedata.isSpeGame)
{
Platform.FlurryLogEvent(3000 + Globedata.levelNum);
}
}
if (isVictory)
{
if (GameData.GetGameData(DataName.rate, 0) != 0 && Globedata.gameNum % 2 == 0)
{
Platform.ShowFullScreenSmall();
}
uiGetter.dialogVictory.active = true;
}
else
{
uiGetter.dialogDefeat.active = true;
if (Globedata.gameNum % 2 == 0)
{
Platform.ShowFullScreenSmall();
}
}
}
public void initGet()       //ここまで通ったらsendGet()が呼べる
{
uiGetter.dialogVictory.GetComponent<DialogVictory>().initGet();
}
/// <summary>
/// Setting isButime also stops item timers, auto-aim, target movement and the headshot and combo
/// pop-ups. The HUD groups are then hidden.
/// </summary>
public void setGameuiFalse()
{
GlobeScript.instance.isButime = true;
uiGetter.labelTime.transform.parent.gameObject.SetActiveRecursively(false);
uiGetter.buttonReload.SetActiveRecursively(false);
uiGetter.labelScore.transform.parent.gameObject.SetActiveRecursively(false);
uiGetter.containerPay.SetActiveRecursively(false);
uiGetter.containerTask.SetActiveRecursively(false);
uiGetter.buttonGlasses.SetActiveRecursively(false);
uiGetter.hand.active = false;
uiGetter.spriteGlasses.SetActiveRecursively(false);
}
/// <summary>
/// Turning the lens on hides the gun and crosshair and sets the field of view to cameraView.
/// Turning it off restores 60 and sets preFov to 60 as well.
/// </summary>
public void setGlasses(bool isTurnOn)
{
if (isTurnOn)
{                        //20150m4250
MonoInstance<AudioManager>.instance.play(Sounds.turnOnAwp);
uiGetter.spriteGlasses.SetActiveRecursively(true);
GlobeScript.instance.gunnow.SetActiveRecursively(false);
uiGetter.aim.SetActiveRecursively(false);
GlobeScript.instance.isGlasses = true;
GlobeScript.instance.maincamera.GetComponent<Camera>().fieldOfView = Globedata.cameraView;
}
else
{
MonoInstance<AudioManager>.instance.play(Sounds.turnOnAwp);
GlobeScript.instance.weapon.preFov = 60;
uiGetter.spriteGlasses.SetActiveRecursively(false);
GlobeScript.instance.gunnow.SetActiveRecursively(true);
uiGetter.aim.SetActiveRecursively(true);
GlobeScript.instance.isGlasses = false;
GlobeScript.instance.maincamera.GetComponent<Camera>().fieldOfView = 60;
}
}
/// <summary>
/// exmission1 and exmission2 pick which extra counters the two task labels show.
/// </summary>
public void initTaskExtra()
{
((UILabel)uiGetter.SpriteTask1.transform.FindChild("Label").GetComponent("UILabel")).text = GlobeScript.instance.extra[GlobeScript.instance.exmission1] + "/" + GlobeScript.instance.exmN1;
((UILabel)uiGetter.SpriteTask2.transform.FindChild("Label").GetComponent("UILabel")).text = GlobeScript.instance.extra[GlobeScript.instance.exmission2] + "/" + GlobeScript.instance.exmN2;
}
void Update()
{
if (isOver)
{
return;
}
if (GlobeScript.instance.gameScene.isPause)
{
return;
}
// On every frame with a negative countdown, wave.gameover is called until isOver is set.
countdown -= Time.deltaTime;
if (countdown < 0)
{
wave.gameover();                     //Timer==0の場合、Failedのメニューを表示させる
}
setCountdown(countdown);

}
}
