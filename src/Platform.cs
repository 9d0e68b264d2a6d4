/*
 * Bridges the game to the Android host activity through Unity's AndroidJavaClass and
 * AndroidJavaObject. Each static method calls one named Java method on the current activity. When
 * no activity was obtained, it does nothing or returns a fixed default: false, an empty string, -1
 * or 0. A single Platform object survives scene loads and runs init, and duplicates destroy
 * themselves. OnPurchaseSuccess turns a purchased product id into a coin or gem credit, logs an
 * analytics event and refreshes the money label of whichever screen is open.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	/// <summary>
	/// Holds the one surviving instance. It is cleared on quit so a later Awake can take over.
	/// </summary>
	private static Platform _instance;
    public static AndroidJavaClass jc;
    public static AndroidJavaObject currentActivity;
	
    /// <summary>
    /// Besides the message texts, its length sets which notification ids cancleAllNotification
    /// cancels.
    /// </summary>
    public static string[] notification = {"Your energy is full,don't waste it!", "Soldier!Daily reward is here!", "Soldier!Don't be lazy."};
    
    /// <summary>
    /// coinargs and coinnum are parallel arrays: index i pairs a product id with the amount it
    /// grants. Indices 0 to 5 add money and 6 to 11 add gems.
    /// </summary>
    private static string[] coinargs = {"money_0", "money_1", "money_2", "money_3", "money_4", "money_5", "gem_0", "gem_1", "gem_2", "gem_3", "gem_4", "gem_5"};
    private static int[] coinnum = {5000,13000,30000,65000,170000,350000, 40, 104, 240, 520, 1360, 2800};
	void Awake() {
        // The first instance keeps itself across scenes. Any later copy is destroyed and returns
        // before init, so init runs once per surviving instance.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
			Destroy(gameObject);
            return ;
        }
		init();
    }
	
	public void OnApplicationQuit() 
	{ 
		Destroy(gameObject);
		_instance = null;
	}

    public static void init(){
        Debug.Log("init>>><><>  " + Debug.isDebugBuild);
        // The activity is looked up once and reused by every later call.
        if (currentActivity == null)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        Debug.Log("0000000000" + currentActivity);
    }

    public void OnPurchaseSuccess(string skuId)
    {
        Debug.Log("on purchase success: " + skuId);
        if (skuId == null) return;
        // The loop checks every entry, so a product id matching none of them grants nothing.
        for (int i = 0; i < coinargs.Length; i++)
        {
            if (skuId.Equals(coinargs[i]))
            {
                // The event id is 9000 plus the product's index. For example, gem_2 is index 8, so
                // it logs 9008 and adds 240 gems.
                FlurryLogEvent(9000 + i);
                if (i < 6)
                {
                    GameData.SetMoneyNum(GameData.GetGameData(DataName.money, 0) + coinnum[i]);
                }
                else
                {
                 
                    GameData.SetGemNum(GameData.GetGameData(DataName.gem, 0) + coinnum[i]);
                }
				// The label is refreshed on the menu if that screen exists, otherwise on the play
				// screen; with neither present, only the stored amount changes.
				if(MonoInstance<GlobeMenu>.instance != null){
                    MonoInstance<GlobeMenu>.instance.UI.initMoneyLabel();
                }else if(MonoInstance<GlobeScript>.instance != null){
                    MonoInstance<GlobeScript>.instance.UIplay.uiGetter.labelMoney.GetComponent<UILabel>().text = Globedata.gemNum.ToString();
                }
            }
        }
    }

    public static void ShowInterstitialAd()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("showAdInterstitial");
        }
    }

    public static void Billing(int id)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalBuy", id);
        }
    }

    public static void FlurryLogEvent(int type)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("flurryLogEvent", type);
        }
    }

    public static void ShowFeatureView()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowFeatureView");
        }
    }

    public static void HideFeatureView()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFeatureView");
        }
    }

    public static void ShowMoreGames()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalMoreGames");
        }
    }

    public static void Rating()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalRating");
        }
    }

    public static bool IsFullScreenSmallReady()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
        }
        return false;
    }

    public static string GetPhoneModel()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<string>("getModel");
        }
        return string.Empty;
    }

    /// <summary>
    /// Always returns true without asking the activity.
    /// </summary>
    public static bool IsAdsFree()
    {
        return true;
    }

    public static long GetTimeLeft()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("internalGetTimeLeft");
        }
        // The -1 and 0 defaults in these getters are what callers receive when the activity is
        // null.
        return -1;
    }

    public static long GetServerTime()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("internalGetServerTime");
        }
        return -1;
    }

    public static void HideFakeLoading()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFakeLoading");
        }
    }

    public static bool IsFullScreenSmallShowing()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
        }
        return false;
    }

    public static void ShowFullScreenExitSmall()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowFullScreenExitSmall");
        }
    }

    public static void ShowFullScreenSmall()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowFullScreenSmall");
        }
    }

    public static void HideFullScreenSmall()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFullScreenSmall");
        }
    }

    public static int GetBonusDayCount()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("internalGetBonusDayCount");
        }
        return -1;
    }

    public static void SetBonusDay()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalSetBonusDay");
        }
    }

    public static int GetBonusAlreadyGet()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("internalGetBonusAlreadyGet");
        }
        return 0;
    }

    public static void setNotification(Notification nt, bool hasGetReward, long delay, string title, string message)
    {
        // Returns without scheduling anything when GameData's notification value is 0. Otherwise
        // the enum goes to Java as an int, the reward flag as 1 or 0, then the delay, a fixed
        // title and the message.
        if (GameData.GetGameData(DataName.notification, 0) == 0) return;
        if (currentActivity != null)
        {
            currentActivity.Call("internalSetNotification", (int)nt, (hasGetReward ? 1 : 0), delay, "Gun Simulator", message);
        }
    }

    public static void cancleNotification(int id)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalCancelNotification", id);
        }
    }
    /// <summary>
    /// With the three notification texts, this cancels ids 0, 1 and 2, and nothing when the
    /// activity is null.
    /// </summary>
    public static void cancleAllNotification()
    {
        if (currentActivity != null)
        {
            for (int i = 0; i < notification.Length; i++)
            {
                Platform.cancleNotification(i);
            }
        }
    }

    public static void showNotSupport()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowNotSupport");
        }
    }

    public static void showNotDaily()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowNotDaily");
        }
    }

    public static void showNotNetwork()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowNotNetwork");
        }
    }

    public static void showReload()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowReload");
        }
    }

    public static void showSpecial()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalShowSpecial");
        }
    }
    
}
