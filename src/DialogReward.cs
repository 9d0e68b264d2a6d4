/*
 * Runs a reward wheel. Start turns the per-slot weights into a cumulative table, and init hides
 * parts of the main menu and shows the luck bar and the spin cost. getRoll charges gems and picks
 * a slot by weighted random; slot 7 is forced instead once the luck counter reaches luckAll. It
 * then updates the luck counter and spin count and starts Roate, which turns the wheel and shows
 * dialogGet with the result. hide gives back the menu elements that initReward hid.
 */
using UnityEngine;
using System.Collections;

public class DialogReward : MonoBehaviour {

	public GameObject bgBottom;
	public GameObject roll;
	public bool isRoll;
	public AnimationCurve rollSpeed;
	public GameObject ButtonGetRoll;
	public UISprite luckNum;
	public UILabel labelGem;
	public UISprite spriteGem;
	public UISprite spriteBig;
	public UILabel labelBig;

	private int[] proAim;
	private int ansNum;
	/// <summary>
	/// These are weights for slot indexes 0 to 7. Start sums them into 38, 68, 90, 110, 148, 186,
	/// 198, 199.
	/// </summary>
	private int[] probability = { 38, 30, 22, 20, 38, 38, 12, 1 };
	private int[] angleNum = {0,1,2,3,4,5,6,7 };
	/// <summary>
	/// When the luck counter equals this value, the next spin is forced to slot 7. initData also
	/// uses it as the full value of the luck bar.
	/// </summary>
	private int luckAll=65;

    private void Awake()
    {
        
    }
	private void Start () {
		// proAim must be filled before getRoll runs, because the draw reads proAim[6] and
		// proAim[7].
		proAim = new int[probability.Length];
		proAim[0] = probability[0];
		for (int i = 1; i < probability.Length; i++)
			proAim[i] = proAim[i - 1] + probability[i];
	}

    public void init()
    {
		GameData.UpdateReward();
		initReward ();
		initData ();
	}

	private void initData()
    {
		luckNum.fillAmount = GameData.GetGameData (DataName.rewardLuck, 0) * 1f / luckAll;
		int costTimes = GameData.GetGameData (DataName.rewardNum, 0);
		if (costTimes == 0) {
			labelGem.text = "Free";
			spriteGem.gameObject.SetActiveRecursively(false);
		}else{
			// The first spin is free, then the cost rises 3, 5, 7 and so on with a cap of 15. For
			// example, costTimes 4 gives 3+2*3 = 9, and costTimes 7 or more gives 15.
			int costNum = Mathf.Min(3+2*(costTimes-1),15);
			labelGem.text = costNum.ToString();
			spriteGem.gameObject.SetActiveRecursively(true);
		}
		if (GameData.GetGameData (DataName.gun + "" + 31, 0) == 1) {
			labelBig.text="X100";
			spriteBig.spriteName = "ui_shop_qt14";
		}
	}

	public void initReward()
    {
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "img_choujiang_di";
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.ContainerButton1.SetActiveRecursively(false);
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.ContainerButton2.SetActive(false);
        bgBottom.SetActiveRecursively(false);
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.ContainerGunInfo.SetActiveRecursively(false);
	}

	public void hide()
    {
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.spriteBg.GetComponent<UISprite>().spriteName = "zhuye_0030_beijing 1";
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.ContainerButton1.SetActiveRecursively(true);
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.ContainerButton2.SetActive(true);
        bgBottom.SetActiveRecursively(true);
        MonoInstance<AudioManager>.instance.stop(Sounds.roll);
        isRoll = false;
	}

	public void getRoll()
    {
		int costTimes = GameData.GetGameData(DataName.rewardNum, 0);
		int luckNumber = GameData.GetGameData (DataName.rewardLuck, 0);
		int costNum;
        if (costTimes == 0)
            costNum = 0;
        else
			costNum = Mathf.Min(3+2*(costTimes-1),15);

        if (Globedata.gemNum < costNum)
        {
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.windowType=WindowType.gem;
			MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogWindows.initDialog();
            return;
        }

        // Spin counts 0 to 65 log events 13000 to 13065.
        if (costTimes <= 65)
        {
            Platform.FlurryLogEvent(13000 + costTimes);
        }

		// The spin count rises and the gems are deducted before the result is drawn, so the price
		// of this spin is already paid.
		GameData.SetGameData (DataName.rewardNum, costTimes + 1);	
		GameData.SetGemNum(Globedata.gemNum - costNum);
		MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();

		int randomNum;
        // Random.Range with ints excludes its maximum, which is why 1 is added. Spins with
        // costTimes 0 to 10 draw from 1 to 198, so slot 7 (weight 1) cannot come up. Later spins
        // draw from 1 to 199, giving slot 7 a 1 in 199 chance.
        if (costTimes <= 10) {
			randomNum = Random.Range (1, proAim [6] + 1);
		} else {
			randomNum = Random.Range (1, proAim [7] + 1);
		}
		ansNum = 0;
		if (luckNumber == luckAll)
        {
            Platform.FlurryLogEvent(13067);
			ansNum = 7;
		}else{
			// The first cumulative bound that is at least randomNum wins. For example, 70 skips
			// proAim[1] = 68 and stops at proAim[2] = 90, giving slot 2.
			for (int i = 0; i < probability.Length; i++) {
				if (proAim [i] >= randomNum) {
					ansNum = i;
					break;
				}
			}
		}
		// Slot 7, forced or drawn, resets the luck counter to 0; any other slot adds 1. The
		// counter therefore reaches 65 after 65 spins without slot 7, and the spin after that is
		// forced.
		if (ansNum == 7) {
            Platform.FlurryLogEvent(13066);
			GameData.SetGameData (DataName.rewardLuck, 0);	
		} else {
			GameData.SetGameData (DataName.rewardLuck, luckNumber + 1);	
		}

		// Each slot spans 45 degrees. judge maps the result to its place on the wheel. Then 10 to
		// 34 degrees are added to land inside the slot, plus 3600 for ten extra turns and the
		// current z rotation minus 360. For example, ansNum 3 maps to 6, giving (7-6)*45 = 45 plus
		// the offset.
		float angle = ((7 - judge (ansNum)) * 45 + Random.Range (10, 35))+3600+(roll.transform.eulerAngles.z-360);
		StartCoroutine (Roate (angle));
		MonoInstance<AudioManager>.instance.play(Sounds.roll);
	}

	/// <summary>
	/// Swaps indexes 1 with 4 and 3 with 6; the other indexes map to themselves.
	/// </summary>
	private int judge(int ansNum)
    {
		if (ansNum == 3)
			return 6;
		if (ansNum == 6)
			return 3;
		if (ansNum == 1)
			return 4;
		if (ansNum == 4)
			return 1;
		return ansNum;
	}

	private IEnumerator Roate(float angle)
    {
		isRoll = true;
		float tempAngle = 0;
		while (tempAngle <angle ) {
			// The speed is 1000 degrees per second scaled by the curve at the progress fraction 0
			// to 1. The loop stops once the summed rotation reaches angle, so the last frame can
			// overshoot a little.
			float temp = 1000*rollSpeed.Evaluate(tempAngle/angle) * Time.deltaTime;
			roll.transform.Rotate(new Vector3(0,0,-temp));
			tempAngle+=temp;
			// The roll sound is stopped on every frame within the last 300 degrees.
			if(angle-tempAngle<300)
				MonoInstance<AudioManager>.instance.stop(Sounds.roll);
			yield return null;		
		}
		isRoll = false;
		luckNum.fillAmount = GameData.GetGameData (DataName.rewardLuck, 0) * 1f / 30;
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.SetReward(ansNum, 1);
		initData ();
        MonoInstance<GlobeMenu>.instance.UI.uiGetter.dialogGet.gameObject.SetActiveRecursively(true);
	}
}
