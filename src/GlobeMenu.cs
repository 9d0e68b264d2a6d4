/*
 * Loads the menu scene's setup. Awake reads the saved money, gem and gun choice, parses the
 * tab-separated gun, reward, prop and combine tables into static Globedata arrays, and works out
 * the chapter and task from the saved level number. It then picks the menu panel from
 * Globedata.nextScene or Globedata.menuType, and Start shows that panel through UI. Awake's order
 * matters: initGun must run before initMenuNum, which sizes its lookup from gungem.
 */
using UnityEngine;

public class GlobeMenu : MonoInstance<GlobeMenu> 
{
	public MenuType menuType;
	public int chapterNum;
	public int taskNum;
	public int shopNum;
	public int gunNum;
	public UIMenu UI;

	public GameObject gunPos;
	public GameObject gunShopPos;

	public TextAsset rewardInfo;
	public TextAsset gunInfo;
	public TextAsset combineInfo;
	public TextAsset propsInfo;

	public GameObject[] gunShopArray;
	public UIAtlas[] atlas;

	int levelNum;
	TextAsset[] levelData;

	public AudioSource music;
	public Texture[] bg;

	public GameObject[] gunMyPos;
	public GameObject pos;

	/// <summary>
	/// Gun ids grouped into four lists. A gun's position within its list becomes its menuGunNum
	/// entry, so an id listed twice keeps the position from the later list.
	/// </summary>
	public static int[] midNum = new int[]{3, 6, 14, 15, 16, 17};
	public static int[] leftNum = new int[]{2, 5, 7, 8};
	public static int[] rightNum = new int[]{1, 4, 9, 10, 11, 34, 12, 33, 13, 29, 30, 31};
	public static int[] awpNum = new int[]{18, 19, 20, 21, 24, 22, 25, 23, 26, 32, 27, 28};

	void initMenuNum()
	{
		// Builds the id-to-position lookup only once, because the array is static and the null
		// check skips rebuilds. Its size comes from gungem, so every listed id must be at most
		// gungem.Length. Example: 34 is at index 5 of rightNum, so menuGunNum[34] = 5. Ids in no
		// list stay 0.
		if (Globedata.menuGunNum == null)
		{
			Globedata.menuGunNum = new int[Globedata.gungem.Length+1];
			for (int i = 0; i < midNum.Length; i++)
			{
				Globedata.menuGunNum[midNum[i]] = i;
			}
			for (int i = 0; i < leftNum.Length; i++)
			{
				Globedata.menuGunNum[leftNum[i]] = i;
			}
			for (int i = 0; i < rightNum.Length; i++)
			{
				Globedata.menuGunNum[rightNum[i]] = i;
			}
			for (int i = 0; i < awpNum.Length; i++)
			{
				Globedata.menuGunNum[awpNum[i]] = i;
			}
		}
	}
	
	void Awake()
	{
		base.Awake ();
		initData();
		gunNum = Globedata.gunNum;
		initGun();
		initReward ();
		initProps ();
		initCombine ();
		menuType = Globedata.menuType;
		// The saved level number splits into chapters of ten tasks. For example, 23 gives chapter
		// 3, task 3, while 20 gives 3 and 0, which the check below turns into chapter 2, task 10.
		chapterNum = GameData.GetGameData (DataName.levelNum, 1)/10+1;
		taskNum = GameData.GetGameData (DataName.levelNum, 1)%10;
		if (taskNum == 0)
		{
			chapterNum--;
			taskNum = 10;
		}

		shopNum = Globedata.shopNum;
		// nextScene overrides the saved menu type; values outside 1 to 5 keep Globedata.menuType.
		if (Globedata.nextScene == 1)
			menuType = MenuType.main;
		else if (Globedata.nextScene == 2)
			menuType = MenuType.task;
		else if (Globedata.nextScene == 3)
			menuType = MenuType.speMode;
		else if (Globedata.nextScene == 4)
			menuType = MenuType.gunShop;
		else if (Globedata.nextScene == 5)
			menuType = MenuType.first;

		initMenuNum();
		// Music plays only when the saved flag is 1; with nothing saved, the default 0 stops it.
		if (GameData.GetGameData(DataName.music, 0) == 1)
		{
			music.Play();
		}
		else
		{
			music.Stop();
		}
		// Binds slot i to pos's child named gun(i+1), so slot 0 gets gun1; a missing child leaves
		// its slot unchanged.
		for( int i = 0; i < gunMyPos.Length; i++)
		{
			if(pos.transform.FindChild("gun"+(i+1).ToString()) != null)
			{
				gunMyPos[i] = pos.transform.FindChild("gun"+(i+1).ToString()).gameObject;
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
		gunArryFun ();
		if (menuType == MenuType.main)
		{
			UI.setMainTrue();
		}
		else if (menuType == MenuType.task)
		{
			UI.setTaskTrue();
		}
		else if (menuType == MenuType.speMode)
		{
			UI.setSpeGameTrue();
		}
		else if (menuType == MenuType.gunShop)
		{
			UI.setShopTrue();
		}
		else if (menuType == MenuType.first)
		{
			UI.setFirstTrue();
		}

		UI.uiGetter.labelName.GetComponent<UILabel>().text = UI.getText();
	}

	void initData()
	{
		// Money and gem both fall back to moneyInit when nothing is saved.
		Globedata.moneyNum = GameData.GetGameData(DataName.money, Globedata.moneyInit);
		Globedata.gemNum = GameData.GetGameData(DataName.gem, Globedata.moneyInit);
		Globedata.gunNum = GameData.GetGameData(DataName.gunUseId, 1);

		// A saved gun id of zero or below is reset to 1 and written back, so the gunNum copied in
		// Awake is at least 1.
		if (Globedata.gunNum <= 0)
		{
			Globedata.gunNum = 1;
			GameData.SetGameData(DataName.gunUseId, 1);
		}
	}

	#region initReward
	void initReward()
	{
		string[] str = rewardInfo.text.Split ('\n');

		int length = str.Length;
		Utils.myNewArray (length, out Globedata.levelType);
		Globedata.levelScore = new int[length][];
		Globedata.levelTime = new int[length];
		Globedata.rewardGold = new int[length][];
		Globedata.rewardXp = new int[length][];
		Globedata.exmission1 = new int[length];
		Globedata.exmN1 = new int[length];
		Globedata.exmission2 = new int[length];
		Globedata.exmN2 = new int[length];
		Globedata.recommend = new int[length][];
		Globedata.rewardItem = new int[length][];
		Globedata.itemNum = new int[length][];
		Globedata.info = new string[length];
		Globedata.drop = new int[length][];
		
		// Rows are stored at the level number read from column 15, not at their line index.
		for (int i = 1; i < length; i++)
		 {
			initreward(str[i]);
		}


		levelData = new TextAsset[length];
		Globedata.levelSceneNum = new int[length];
		// Level files load from Resources as level/level1, level/level2 and so on; a missing file
		// leaves its levelSceneNum at 0.
		for (int i = 1; i < length; i++)
		{
			levelData[i] = (TextAsset)Resources.Load("level/level"+i);
			if (levelData[i] != null)
			{
				// The scene number is the last character of the level text read as a digit, so a
				// text ending in '3' gives 3.
				Globedata.levelSceneNum[i] = levelData[i].text[levelData[i].text.Length - 1] - '0';
			}
		}
	}

	void initreward(string str)
	{
		string[] gstr = str.Split ('\t');
		// Rows with fewer than 16 tab fields, such as an empty trailing line, are skipped and
		// leave that level's entries at their defaults.
		if (gstr.Length < 16)
		{
			return;
		}

		// levelNum is a field set here and used as the target index for every column below; column
		// 0 is never read.
		levelNum = Utils.getnum (5, gstr[15]);
		for (int i = 0; i < gstr.Length; i++)
		{
			if (i == 1)
			{
				Utils.mySplit(gstr[i], out Globedata.levelType[levelNum]);
			}
			else if (i == 2)
			{
				Utils.mySplit(gstr[i], out Globedata.levelScore[levelNum]);
			}
			else if (i == 3)
			{
				Utils.mySplit(gstr[i], out Globedata.levelTime[levelNum]);
			}
			else if (i == 4)
			{
				Utils.mySplit(gstr[i], out Globedata.rewardGold[levelNum]);
			}
			else if (i == 5)
			{
				Utils.mySplit(gstr[i], out Globedata.rewardXp[levelNum]);
			}
			else if (i == 6)
			{
				Utils.mySplit(gstr[i], out Globedata.exmission1[levelNum]);
			}
			else if (i == 7)
			{
				Utils.mySplit(gstr[i], out Globedata.exmN1[levelNum]);
			}
			else if (i == 8)
			{
				Utils.mySplit(gstr[i], out Globedata.exmission2[levelNum]);
			}
			else if (i == 9)
			{
				Utils.mySplit(gstr[i], out Globedata.exmN2[levelNum]);
			}
			else if (i == 10)
			{
				Utils.mySplit(gstr[i], out Globedata.recommend[levelNum]);
			}
			else if (i == 11)
			{
				Utils.mySplit(gstr[i], out Globedata.rewardItem[levelNum]);
			}
			else if (i == 12)
			{
				Utils.mySplit(gstr[i], out Globedata.itemNum[levelNum]);
			}
			else if (i == 13)
			{
				// Column 13 is kept as raw text rather than parsed.
				Globedata.info[levelNum] = gstr[i];
			}
			else if (i == 14)
			{
				Utils.mySplit(gstr[i], out Globedata.drop[levelNum]);
			}
		}
	}
	#endregion
	
	void initGun()
	{
		string[] str = gunInfo.text.Split ('\n');
		
		int length = str.Length;
		
		//传入数组
		Utils.myNewArray (length, out Globedata.gunname);
		Utils.myNewArray (length, out Globedata.guntype);
		Utils.myNewArray (length, out Globedata.gunprice);
		Utils.myNewArray (length, out Globedata.gungem);
		Utils.myNewArray (length, out Globedata.refill_time);
		Utils.myNewArray (length, out Globedata.ref_updateArray);
		Utils.myNewArray (length, out Globedata.ref_priceArray);
		Utils.myNewArray (length, out Globedata.bullet_number);
		Utils.myNewArray (length, out Globedata.bul_updateArray);
		Utils.myNewArray (length, out Globedata.bul_priceArray);
		Utils.myNewArray (length, out Globedata.stability);
		Utils.myNewArray (length, out Globedata.sta_updateArray);
		Utils.myNewArray (length, out Globedata.sta_priceArray);
		Utils.myNewArray (length, out Globedata.accuracy);
		Utils.myNewArray (length, out Globedata.acc_updateArray);
		Utils.myNewArray (length, out Globedata.acc_priceArray);
		Utils.myNewArray (length, out Globedata.shoot_time);
		Utils.myNewArray (length, out Globedata.atk);
		Utils.myNewArray (length, out Globedata.atk_updateArray);
		Utils.myNewArray (length, out Globedata.atk_priceArray);
		Utils.myNewArray (length, out Globedata.gunMemory);
		
		for (int i = 1; i < length; i++) 
		{
			initgun (i, str[i]);
		}
	}
	
	void initgun(int num, string str)
	{
		string[] gstr = str.Split ('\t');
		// Rows with fewer than 22 fields keep the defaults for that id; columns 1 to 21 map in
		// order to the arrays below.
		if (gstr.Length < 22)
		{
			return;
		}

		Utils.mySplit (gstr [1], out Globedata.gunname [num]);
		Utils.mySplit (gstr [2], out Globedata.guntype [num]);
		Utils.mySplit (gstr [3], out Globedata.gunprice [num]);
		Utils.mySplit (gstr [4], out Globedata.gungem[num]);
		Utils.mySplit (gstr [5], out Globedata.refill_time [num]);
		Utils.mySplit (gstr [6], out Globedata.ref_updateArray [num]);
		Utils.mySplit (gstr [7], out Globedata.ref_priceArray [num]);
		Utils.mySplit (gstr [8], out Globedata.bullet_number [num]);
		Utils.mySplit (gstr [9], out Globedata.bul_updateArray [num]);
		Utils.mySplit (gstr [10], out Globedata.bul_priceArray [num]);
		Utils.mySplit (gstr [11], out Globedata.stability [num]);
		Utils.mySplit (gstr [12], out Globedata.sta_updateArray [num]);
		Utils.mySplit (gstr [13], out Globedata.sta_priceArray [num]);
		Utils.mySplit (gstr [14], out Globedata.accuracy [num]);
		Utils.mySplit (gstr [15], out Globedata.acc_updateArray [num]);
		Utils.mySplit (gstr [16], out Globedata.acc_priceArray [num]);
		Utils.mySplit (gstr [17], out Globedata.shoot_time [num]);
		Utils.mySplit (gstr [18], out Globedata.atk [num]);
		Utils.mySplit (gstr [19], out Globedata.atk_updateArray [num]);
		Utils.mySplit (gstr [20], out Globedata.atk_priceArray [num]);
		Utils.mySplit (gstr [21], out Globedata.gunMemory [num]);
	}
	
	void gunArryFun()
	{
	}

	#region initCombine
	void initCombine()
	{
		string[] str = combineInfo.text.Split ('\n');
		
		int length = str.Length;

		Utils.myNewArray (length, out Globedata.gunItemID);
		Utils.myNewArray (length, out Globedata.gunItemNumber);
		Utils.myNewArray (length, out Globedata.gunItemPrice);
		
		for (int i = 1; i < length; i++) 
		{
			initcombine (i, str [i]);
		}
	}

	void initcombine(int num, string str)
	{
		string[] gstr = str.Split ('\t');
		// Rows with fewer than four fields are ignored.
		if(gstr.Length<4)
		{
			return;
		}

		Utils.mySplit (gstr[1], out Globedata.gunItemID[num]);
		Utils.mySplit (gstr[2], out Globedata.gunItemNumber[num]);
		Utils.mySplit (gstr[3], out Globedata.gunItemPrice[num]);
	}

	void initProps()
	{
		// Props follow the same pattern, with each line's index as its prop id.
		string[] str = propsInfo.text.Split ('\n');
		
		int length = str.Length;
		
		Utils.myNewArray (length, out Globedata.propsName);
		Utils.myNewArray (length, out Globedata.propsPrice);
		Utils.myNewArray (length, out Globedata.propsGem);

		for (int i = 1; i < length; i++)
		{
			initprops(i, str[i]);
		}
	}

	void initprops(int num, string str)
	{
		string[] gstr = str.Split ('\t');

		if (gstr.Length < 4)
		{
			return;
		}
		
		Utils.mySplit (gstr[1], out Globedata.propsName[num]);
		Utils.mySplit (gstr[2], out Globedata.propsPrice[num]);
		Utils.mySplit (gstr[3], out Globedata.propsGem[num]);
	}
	#endregion
}
