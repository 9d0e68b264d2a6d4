/*
 * Runs the victory dialog: Start settles the result once and Update then reveals the dialog's
 * parts on timers. Start stops the pause and hides every animated part. It calls judgeStar to
 * count stars, save the best count and build the mission rows. It then grants rewards or advances
 * the special mode counter, and saves level progress. Update counts each stage timer down and
 * shows its part once, in this order of parts: guns, big star, banner, wings, small stars with the
 * buttons, and the bottom panel. It also animates the coin label up to the reward. initGet shows
 * queued rewards one at a time.
 */
using UnityEngine;

public class DialogVictory : MonoBehaviour
{

    /// <summary>
    /// Stage delays in seconds. Update subtracts Time.deltaTime from each one until its stage
    /// fires, so the values are used up and never restored.
    /// </summary>
    public float gunStartTime;
    public float gunDurationTime;
    public float starTime;
    public float victoryTime;
    public float wingTime;
    public float smallTime;
    public float bottomTime;

    /// <summary>
    /// Popup used by initGet to show each queued reward as a sprite and a label.
    /// </summary>
    public GameObject dialogGet;
    public GameObject spriteGet;
    public GameObject labelGet;

    /// <summary>
    /// Four entries each, matched by index to num. The right side uses the negated angle so the two
    /// sides mirror each other.
    /// </summary>
    public GameObject[] gunL;
    public GameObject[] gunR;
    public GameObject star;
    public GameObject bg;
    public GameObject victory;
    public GameObject wingL;
    public GameObject wingR;
    public GameObject[] starSmall;
    public GameObject[] starSmallBg;
    public GameObject bottom;
    public GameObject bgGame;
    public GameObject task;
    /// <summary>
    /// Three copies of task, built only for level types 1, 2 and 5. Slot 0 holds the level goal,
    /// and slots 1 and 2 hold the two extra missions.
    /// </summary>
    private GameObject[] taskArry;
    /// <summary>
    /// Start angles in degrees for the gun tweens. Each absolute value also scales that tween's
    /// duration.
    /// </summary>
    float[] num = { -10f, 15f, 25f, 35f };
    public GameObject buttonRoot;
    public GameObject labelMoney;
    public GameObject buttonDouble;
    /// <summary>
    /// Coin multiplier: 1 normally, 2 once the double reward is bought. getReward sets it.
    /// </summary>
    private int isDouble = 1;
    /// <summary>
    /// Gap between small star reveals. The thresholds are 0, -0.1 and -0.2 seconds past smallTime.
    /// </summary>
    float dis = -0.1f;

    /// <summary>
    /// Each flag makes its Update stage fire a single time.
    /// </summary>
    bool gunFlag = false;
    bool starFlag = false;
    bool victoryFlag = false;
    bool wingFlag = false;
    bool smallFlag = false;
    bool bottomFlag = false;
    /// <summary>
    /// Public so that DialogWindow can read it when it recomputes the doubled coin reward.
    /// </summary>
    public int starNum = 0;
    bool isFistFiveStar = false;

    /// <summary>
    /// rewardNum is the queue length filled by getReward, and nowRewardNum is the next entry
    /// initGet shows. The queue arrays run in parallel and hold 4 entries: two reward items plus up
    /// to two drops.
    /// </summary>
    int rewardNum = 0;
    int nowRewardNum = 0;
    int[] queReward;
    int[] queRewardNum;
    // Use this for initialization
    void Start()
    {
        MonoInstance<GlobeScript>.instance.UIplay.changePauseDepth();
        Globedata.isLose = false;
        // Update's countdowns use Time.deltaTime, which stays zero while timeScale is 0, so time
        // must run again for any stage to appear.
        Time.timeScale = 1;
        bgGame.SetActiveRecursively(true);
        for (int i = 0; i < 4; i++)
        {
            gunL[i].GetComponent<TweenRotation>().from = new Vector3(0, 0, num[i]);
            // The duration grows with the angle. For example, with gunDurationTime 0.01, the -10
            // degree gun takes 0.1 s and the 35 degree gun takes 0.35 s.
            gunL[i].GetComponent<TweenRotation>().duration = gunDurationTime * Mathf.Abs(num[i]);
            gunL[i].SetActiveRecursively(false);
        }
        for (int i = 0; i < 4; i++)
        {
            gunR[i].GetComponent<TweenRotation>().from = new Vector3(0, 0, -num[i]);
            gunR[i].GetComponent<TweenRotation>().duration = gunDurationTime * Mathf.Abs(num[i]);
            gunR[i].SetActiveRecursively(false);
        }
        // The parents are switched on while their children stay hidden, so activating a child
        // later in Update makes it visible.
        star.transform.parent.active = true;
        starSmall[0].transform.parent.active = true;
        bg.SetActiveRecursively(true);
        star.SetActiveRecursively(false);
        victory.SetActiveRecursively(false);
        wingL.SetActiveRecursively(false);
        wingR.SetActiveRecursively(false);
        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.buttonSpeVictoryMenu.SetActiveRecursively(false);
        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.buttonSpeVictoryPlay.SetActiveRecursively(false);
        // Runs before getReward because the coin reward is indexed by starNum. It also runs before
        // task is detached below, because it clones task at its current position.
        judgeStar();
        for (int i = 0; i < 3; i++)
        {
            starSmall[i].SetActiveRecursively(false);
            starSmallBg[i].SetActiveRecursively(false);
        }
        bottom.SetActiveRecursively(false);
        buttonRoot.SetActiveRecursively(false);

        // Slot 5 of extra is filled with the final score. getReward credits this as coins on level
        // type 4.
        MonoInstance<GlobeScript>.instance.extra[5] = MonoInstance<GlobeScript>.instance.UIplay.getScore();
        // The template is detached and hidden. Its clones are already parented to bottom.
        task.transform.parent = null;
        task.SetActiveRecursively(false);
        // A special game grants no rewards. It only logs an event with an id of 10000 plus the
        // stored special level, then raises that level by one.
        if (Globedata.isSpeGame)
        {
            int num = GameData.GetGameData(DataName.speGameLevel, 1);
            Platform.FlurryLogEvent(10000 + num);
            GameData.SetGameData(DataName.speGameLevel, num + 1);
        }
        else
        {
            getReward();
        }
        isInit = false;
        MonoInstance<AudioManager>.instance.play(Sounds.victory);
        if (!Globedata.isSpeGame)
        {
            // Unlocks the next level only when that is higher than the stored value, capped at 60.
            // For example, winning level 5 with 5 stored saves 6.
            if (Globedata.levelNum + 1 > GameData.GetGameData(DataName.levelNum, 0))
            {
                GameData.SetGameData(DataName.levelNum, Mathf.Min(60,Globedata.levelNum + 1));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once gunStartTime drops below zero and activates all eight guns, which starts
        // their rotation tweens.
        if (!gunFlag)
        {
            gunStartTime -= Time.deltaTime;
            if (gunStartTime < 0)
            {
                gunFlag = true;
                for (int i = 0; i < 4; i++)
                {
                    gunL[i].SetActiveRecursively(true);
                    gunR[i].SetActiveRecursively(true);
                }

            }
        }
        if (!starFlag)
        {
            starTime -= Time.deltaTime;
            if (starTime < 0)
            {
                starFlag = true;
                star.SetActiveRecursively(true);
            }
        }
        if (!victoryFlag)
        {
            victoryTime -= Time.deltaTime;
            if (victoryTime < 0)
            {
                victoryFlag = true;
                victory.SetActiveRecursively(true);
            }
        }
        if (!wingFlag)
        {
            wingTime -= Time.deltaTime;
            if (wingTime < 0)
            {
                wingFlag = true;
                wingL.SetActiveRecursively(true);
                wingR.SetActiveRecursively(true);
            }
        }
        if (!smallFlag)
        {
            smallTime -= Time.deltaTime;
            // The else-if chain checks the lowest threshold first. Past 0, Init shows the first
            // star. Past -0.1, the second star appears if starNum is above 1. Past -0.2, the third
            // appears if starNum is above 2, and the stage ends. With starNum 2, this last step
            // shows only stars 0 and 1.
            if (smallTime < 2 * dis)
            {
                // Init also runs here in case a long frame skips past the 0 and -0.1 thresholds at
                // once.
                if (!isInit)
                {
                    Init();
                }
                smallFlag = true;
                if (starNum > 2)
                {
                    setTrue(2);
                }
                else if (starNum > 1)
                {
                    setTrue(1);
                }
            }
            else if (smallTime < dis)
            {
                if (!isInit)
                {
                    Init();
                }
                if (starNum > 1)
                {
                    setTrue(1);
                }
            }
            else if (smallTime < 0)
            {
                if (!isInit)
                {
                    Init();
                }
            }
        }
        // The bottom panel and the coin counter exist only outside special games.
        if (!Globedata.isSpeGame)
        {
            if (!bottomFlag)
            {
                bottomTime -= Time.deltaTime;
                if (bottomTime < 0)
                {
                    bottom.SetActiveRecursively(true);
                    bottomFlag = true;
                    MonoInstance<AudioManager>.instance.play(Sounds.endCheck);
                    // One-time prompts. A stored flag is set before the shared window opens, so
                    // each prompt appears only once. Level 1 gets the rate prompt and level 10
                    // gets the unlock notice.
                    if (Globedata.levelNum == 1 && GameData.GetGameData(DataName.rate, 0) == 0)
                    {
                        GameData.SetGameData(DataName.rate, 1);
                        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerWindow.windowType = WindowType.rate;
                        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerWindow.initDialog();
                    }
                    if (Globedata.levelNum == 10 && GameData.GetGameData(DataName.special, 0) == 0)
                    {
                        GameData.SetGameData(DataName.special, 1);
                        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerWindow.windowType = WindowType.level;
                        MonoInstance<GlobeScript>.instance.UIplay.uiGetter.containerWindow.initDialog();
                    }
                }
            }


            // Counts the label up only after it is active and fully faded in (alpha 1), reading
            // its current text back each frame.
            if (labelMoney.active && labelMoney.GetComponent<UILabel>().alpha == 1)
            {
                numTemp = int.Parse(labelMoney.GetComponent<UILabel>().text);
                int nowNum;
                if (MonoInstance<GlobeScript>.instance.levelType != 4)
                {
                    // A star count of 3 reads rewardGold[2], multiplied by isDouble. Level type 4
                    // counts toward the displayed score instead.
                    nowNum = MonoInstance<GlobeScript>.instance.rewardGold[starNum-1] * isDouble;
                }
                else
                {
                    nowNum = int.Parse(MonoInstance<GlobeScript>.instance.UIplay.uiGetter.labelScore.GetComponent<UILabel>().text);
                }
                if (numTemp < nowNum)
                {
                    // Steps by about 200 per second. At 60 fps, 0.0167 × 200 truncates to 3 per
                    // frame, and the value is clamped so it never passes the target.
                    numTemp += (int)(Time.deltaTime * 200);
                    if (numTemp > nowNum)
                    {
                        numTemp = nowNum;
                    }
                    labelMoney.GetComponent<UILabel>().text = numTemp.ToString();
                }
            }
        }
        else
        {
            // In special mode, only level type 4 shows a counter. It climbs by 2 per frame up to
            // the displayed score.
            if (MonoInstance<GlobeScript>.instance.levelType == 4)
            {
                numTemp = int.Parse(labelMoney.GetComponent<UILabel>().text);
                int nowNum = int.Parse(MonoInstance<GlobeScript>.instance.UIplay.uiGetter.labelScore.GetComponent<UILabel>().text);
                if (numTemp < nowNum)
                {
                    labelMoney.GetComponent<UILabel>().text = Mathf.Min(numTemp + 2, nowNum).ToString();
                }
            }
        }
    }
    /// <summary>
    /// Guards Init so the buttons and first star are set up once, whichever small star threshold is
    /// crossed first.
    /// </summary>
    bool isInit = false;
    void Init()
    {
        isInit = true;
        if (Globedata.isSpeGame)
        {
            MonoInstance<GlobeScript>.instance.UIplay.uiGetter.buttonSpeVictoryMenu.SetActiveRecursively(true);
            MonoInstance<GlobeScript>.instance.UIplay.uiGetter.buttonSpeVictoryPlay.SetActiveRecursively(true);
        }
        else
        {
            // A special game uses the play scene's own menu and replay buttons, while a regular
            // game uses buttonRoot.
            buttonRoot.SetActiveRecursively(true);
        }
        setTrue(0);
        for (int i = 0; i < 3; i++)
        {
            starSmallBg[i].SetActiveRecursively(true);
        }
        if (Globedata.isSpeGame)
        {
            if (MonoInstance<GlobeScript>.instance.levelType == 4)
            {
                // For special level type 4, the coin label sits 30 units below where the task
                // template was, since no mission rows are built.
                labelMoney.transform.position = task.transform.position;
                labelMoney.transform.localPosition -= 30 * Vector3.up;
                labelMoney.SetActiveRecursively(true);
            }
        }
        else
        {
            // The double button appears only if double rewards have not been bought.
            if(GameData.GetGameData(DataName.buyDouble,0) == 0)
            {
                buttonDouble.SetActiveRecursively(true);
            }
            labelMoney.SetActiveRecursively(true);
        }

    }

    /// <summary>
    /// Shows small stars 0 through num inclusive, so setTrue(2) shows all three.
    /// </summary>
    void setTrue(int num)
    {
        for (int i = 0; i <= num; i++)
        {
            starSmall[i].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Each call shows the next queued reward and advances the index. Once the queue is exhausted,
    /// the call hides the popup and restores this dialog's alpha to 1.
    /// </summary>
    public void initGet()
    {
        if (nowRewardNum == rewardNum)
        {
            dialogGet.SetActiveRecursively(false);
            GetComponent<UIWidget>().alpha = 1;
            return;
        }
        UISprite sprite = spriteGet.GetComponent<UISprite>();
        UILabel label = labelGet.GetComponent<UILabel>();

        int num = queReward[nowRewardNum];
        // The item id picks the label prefix and the icon. Any other id leaves the previous text
        // and sprite in place.
        if (num == 4001)
        {
            label.text = "energy : " + queRewardNum[nowRewardNum];
            sprite.spriteName = "neiyemian_0011_energy";
        }
        else if (num == 4002)
        {
            label.text = "double : " + queRewardNum[nowRewardNum];
            sprite.spriteName = "neiyemian_0009_double";
        }
        else if (num == 4003)
        {
            label.text = "aim : " + queRewardNum[nowRewardNum];
            sprite.spriteName = "neiyemian_0012_aim";
        }
        else if (num == 4004)
        {
            label.text = "bullet : " + queRewardNum[nowRewardNum];
            sprite.spriteName = "neiyemian_0014_bullet";
        }
        sprite.MakePixelPerfect();
        nowRewardNum++;
    }

    /// <summary>
    /// Adds one star for each of the two extra missions met. Types 3 and 4 pass when the tracked
    /// value is at or below the level's target, and the others pass when it is at or above it. For
    /// example, a type 4 target of 2 is met by 1 or 2.
    /// </summary>
    void extraStar()
    {
        int type1 = MonoInstance<GlobeScript>.instance.exmission1;
        int type2 = MonoInstance<GlobeScript>.instance.exmission2; ;
        if (isSmallNum(type1))
        {
            if (MonoInstance<GlobeScript>.instance.extra[type1] <= Globedata.exmN1[Globedata.levelNum])
            {
                starNum++;
            }
        }
        else
        {
            if (MonoInstance<GlobeScript>.instance.extra[type1] >= Globedata.exmN1[Globedata.levelNum])
            {
                starNum++;
            }
        }
        if (isSmallNum(type2))
        {
            if (MonoInstance<GlobeScript>.instance.extra[type2] <= Globedata.exmN2[Globedata.levelNum])
            {
                starNum++;
            }
        }
        else
        {
            if (MonoInstance<GlobeScript>.instance.extra[type2] >= Globedata.exmN2[Globedata.levelNum])
            {
                starNum++;
            }
        }
    }
    /// <summary>
    /// Base stars come from GlobeScript and extra stars from extraStar. The best count per level is
    /// saved only if it improves. Special games always show 3 stars.
    /// </summary>
    void judgeStar()
    {
        starNum = MonoInstance<GlobeScript>.instance.starNum;

        extraStar();

        // The key is DataName.levelStar followed by the level number, so each level keeps its own
        // best count.
        int oldNum = GameData.GetGameData(DataName.levelStar + "" + Globedata.levelNum, 0);
        if (!Globedata.isSpeGame)
        {


            if (starNum > oldNum)
            {
                GameData.SetGameData(DataName.levelStar + "" + Globedata.levelNum, starNum);
            }
            // Clones task three times, shifting slot 0 by -0.5 and slot 2 by +0.5 on x, so the
            // rows sit left, centre and right under bottom.
            if (MonoInstance<GlobeScript>.instance.levelType == 5 || MonoInstance<GlobeScript>.instance.levelType == 2 || MonoInstance<GlobeScript>.instance.levelType == 1)
            {
                taskArry = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    Vector3 posDis = Vector3.zero;
                    if (i == 0)
                    {
                        posDis = new Vector3(-0.5f, 0, 0);
                    }
                    else if (i == 2)
                    {
                        posDis = new Vector3(0.5f, 0, 0);
                    }
                    taskArry[i] = Instantiate(task, task.transform.position + posDis, task.transform.rotation) as GameObject;
                    taskArry[i].transform.parent = bottom.transform;
                    taskArry[i].transform.localScale = Vector3.one;
                }
            }
            if (MonoInstance<GlobeScript>.instance.levelType == 1)
            {
                // Every call passes 1, so slot 0 gets the level goal and slots 1 and 2 get the
                // extra missions.
                initStar("shengli_0003_fenshu", "Score", 1);
            }
            else if (MonoInstance<GlobeScript>.instance.levelType == 5)
            {
                initStar("shengli_0007_renzhi", "Boss", 1);
            }
            else if (MonoInstance<GlobeScript>.instance.levelType == 2)
            {
                initStar("shengli_0007_renzhi", "People", 1);
            }
        }
        else
        {
            starNum = 3;
        }
    }

    /// <summary>
    /// Fills the first startNum rows with the level goal, then writes mission 1 into row startNum
    /// and mission 2 into the next row. It repeats extraStar's pass test so each row shows met or
    /// missed.
    /// </summary>
    void initStar(string spriteName, string labelName, int startNum)
    {
        for (int i = 0; i < startNum; i++)
        {
            taskArry[i].GetComponent<UISprite>().spriteName = spriteName;
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = labelName;
            if (startNum == 1 && MonoInstance<GlobeScript>.instance.levelType == 5 )
            {
                taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = "X 1";
            }
            else if (startNum == 1 && MonoInstance<GlobeScript>.instance.levelType == 2)
            {
                taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = MonoInstance<GlobeScript>.instance.levelScore[2].ToString();
            }
            else
            {
                taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = MonoInstance<GlobeScript>.instance.levelScore[2].ToString();
            }

            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }


        int type1 = MonoInstance<GlobeScript>.instance.exmission1;
        int type2 = MonoInstance<GlobeScript>.instance.exmission2; ;
        if (isSmallNum(type1))
        {
            if (MonoInstance<GlobeScript>.instance.extra[type1] <= Globedata.exmN1[Globedata.levelNum])
            {
                changeAnswerSprite(startNum, type1, Globedata.exmN1[Globedata.levelNum], true);
            }
            else
            {
                changeAnswerSprite(startNum, type1, Globedata.exmN1[Globedata.levelNum], false);
            }
        }
        else
        {
            if (MonoInstance<GlobeScript>.instance.extra[type1] >= Globedata.exmN1[Globedata.levelNum])
            {
                changeAnswerSprite(startNum, type1, Globedata.exmN1[Globedata.levelNum], true);
            }
            else
            {
                changeAnswerSprite(startNum, type1, Globedata.exmN1[Globedata.levelNum], false);
            }
        }
        // Moves to the row after mission 1's, which is row 2 when startNum is 1.
        startNum++;
        if (isSmallNum(type2))
        {
            if (MonoInstance<GlobeScript>.instance.extra[type2] <= Globedata.exmN2[Globedata.levelNum])
            {
                changeAnswerSprite(startNum, type2, Globedata.exmN2[Globedata.levelNum], true);
            }
            else
            {
                changeAnswerSprite(startNum, type2, Globedata.exmN2[Globedata.levelNum], false);
            }
        }
        else
        {
            if (MonoInstance<GlobeScript>.instance.extra[type2] >= Globedata.exmN2[Globedata.levelNum])
            {
                changeAnswerSprite(startNum, type2, Globedata.exmN2[Globedata.levelNum], true);
            }
            else
            {
                changeAnswerSprite(startNum, type2, Globedata.exmN2[Globedata.levelNum], false);
            }
        }
    }

    /// <summary>
    /// Type picks the row's caption and icon, and isCheck chooses the met icon or the missed one.
    /// Types outside 1 to 5 change only the colour.
    /// </summary>
    void changeAnswerSprite(int i, int type, int score, bool isCheck)
    {
        if (type == 1)
        {
            if (isCheck)
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "shengli_0009_baotou";
            }
            else
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "ui_shenglihuise_05";
            }
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = "Headshot";
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = score + "";
            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (type == 2)
        {
            if (isCheck)
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "shengli_0008_lianji";
            }
            else
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "ui_shenglihuise_03";
            }
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = "Save hostages";
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = score + "";
            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (type == 3)
        {
            if (isCheck)
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "shengli_0007_renzhi";
            }
            else
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "ui_shenglihuise_04";
            }
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = "Hostage death";
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = score + "";
            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (type == 4)
        {
            if (isCheck)
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "shengli_0009_bazi";
            }
            else
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "ui_shenglihuise_01";
            }
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = "Miss Target";
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = score + "";
            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (type == 5)
        {
            if (isCheck)
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "shengli_0003_fenshu";
            }
            else
            {
                taskArry[i].GetComponent<UISprite>().spriteName = "ui_shenglihuise_02";
            }
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().text = "Score";
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().text = score + "";
            taskArry[i].GetComponent<UISprite>().MakePixelPerfect();
        }
        // Missed missions also get grey text. Met rows keep the label's existing colour.
        if (!isCheck)
        {
            taskArry[i].transform.FindChild("LabelName").GetComponent<UILabel>().color = Color.gray;
            taskArry[i].transform.FindChild("LabelNum").GetComponent<UILabel>().color = Color.gray;
        }
    }

    /// <summary>
    /// Types 3 and 4 count things to keep low, so their targets are upper limits.
    /// </summary>
    bool isSmallNum(int index)
    {
        if (index == 3 || index == 4)
        {
            return true;
        }
        return false;
    }

    int numTemp = 0;

    /// <summary>
    /// Builds the reward queue and credits the stored item counts and coins.
    /// </summary>
    void getReward()
    {
        queReward = new int[4];
        queRewardNum = new int[4];
        // Adds every rewardItem's itemNum to its stored count, but queues only the first two for
        // display.
        if (isFistFiveStar || Random.Range(1, 101) <= 100)
        {
            for (int i = 0; i < MonoInstance<GlobeScript>.instance.rewardItem.Length; i++)
            {
                int num = GameData.GetGameData(DataName.propsNum + "" + MonoInstance<GlobeScript>.instance.rewardItem[i], 0);
                GameData.SetGameData(DataName.propsNum + "" + MonoInstance<GlobeScript>.instance.rewardItem[i], num + MonoInstance<GlobeScript>.instance.itemNum[i]);
            }
            queReward[rewardNum] = MonoInstance<GlobeScript>.instance.rewardItem[0];
            queRewardNum[rewardNum++] = MonoInstance<GlobeScript>.instance.itemNum[0];
            queReward[rewardNum] = MonoInstance<GlobeScript>.instance.rewardItem[1];
            queRewardNum[rewardNum++] = MonoInstance<GlobeScript>.instance.itemNum[1];

        }
        // Each of the two drop slots is queued only if something dropped, which keeps the queue
        // within its 4 entries.
        if (MonoInstance<GlobeScript>.instance.getDropNum[0] != 0)
        {
            queReward[rewardNum] = MonoInstance<GlobeScript>.instance.drop[0];
            queRewardNum[rewardNum++] = MonoInstance<GlobeScript>.instance.getDropNum[0];
        }
        if (MonoInstance<GlobeScript>.instance.getDropNum[1] != 0)
        {
            queReward[rewardNum] = MonoInstance<GlobeScript>.instance.drop[1];
            queRewardNum[rewardNum++] = MonoInstance<GlobeScript>.instance.getDropNum[1];
        }
        // If double was already bought, the offer button is hidden and coins are doubled.
        if (GameData.GetGameData(DataName.buyDouble, 0) == 0)
        {
            isDouble = 1;
        }
        else
        {
            isDouble = 2;
            buttonDouble.SetActiveRecursively(false);
        }
        if (MonoInstance<GlobeScript>.instance.levelType != 4)
        {
            // For example, 3 stars with rewardGold[2] of 100 and double bought adds 200 coins. The
            // counter in Update animates to the same value.
            GameData.SetMoneyNum(Globedata.moneyNum + MonoInstance<GlobeScript>.instance.rewardGold[starNum-1] * isDouble);
        }
        else
        {
            GameData.SetMoneyNum(Globedata.moneyNum + MonoInstance<GlobeScript>.instance.extra[5]);
        }
    }
}
