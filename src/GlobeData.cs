/*
 * Static store of game tables and session flags shared across scenes. Settings flags are filled
 * from saved data by InitFirst. Arrays declared without an initializer stay null until something
 * assigns them.
 */
using UnityEngine;

public class Globedata {
	public static bool isFirstLog;
	public static bool isShowDaily;
	public static string[] propsName;
	public static int[] propsPrice;
	public static int[] propsGem;
	public static  int moneyInit=0;
	
	/// <summary>
	/// The default gun number is 1.
	/// </summary>
	public static   int gunNum = 1;//1-19
	public static int gunAll = 60;

	/// <summary>
	/// These four flags start true or false here, but InitFirst.initGlobeData overwrites them from
	/// saved settings.
	/// </summary>
	public static bool opflag = true;
	public static bool sfxFlag = true;
	public static bool musicFlag = true;
	public static bool notification = false;
	public static int version = 0;
	
	public static int[][] gunItemID;
	public static int[][] gunItemNumber;
	public static int[] gunItemPrice;

	//关卡信息列表及最高分数
	public static int levelNum;
	public static int[] levelType;
	public static int[][] levelScore;
	public static int[] levelTime;
	public static int[][] rewardGold;
	public static int[][] rewardXp;
	public static int[] exmission1;
	public static int[] exmN1;
	public static int[] exmission2;
	public static int[] exmN2;
	public static int[][] recommend;
	public static int[][] rewardItem;
	public static int[][] itemNum;
	public static int gameNum=0;
	//关卡掉落物品
	public static string[] info;
	public static int[][] drop;

	//枪械相关信息
	//名字
	public static string[] gunname;
	//类型
	public static int[]  guntype; //0狙击1步枪2喷子3左轮4冲锋
	//价格
	public static int[] gunprice;
	public static int[] gungem;
	public static float[] refill_time;
	public static float[][] ref_updateArray;
	public static int[][] ref_priceArray;
	//子弹数目
	public static int[] bullet_number;
	public static int[][] bul_updateArray;
	public static int[][] bul_priceArray;
	//稳定度0-100
	public static int[] stability;
	public static int[][] sta_updateArray;
	public static int[][] sta_priceArray;
	//精准度0-100
	public static int[] accuracy;
	public static int[][] acc_updateArray;
	public static int[][] acc_priceArray;
	//射击间隔0.2-1.6
	public static float[] shoot_time;
	//攻击力1-5
	public static int[] atk;
	public static int[][] atk_updateArray;
	public static int[][] atk_priceArray;
	//记忆力
	public static int[] gunMemory;
	public static int[] levelSceneNum;

	// 杀敌得币
	public static int moneyNum;
	public static int gemNum;
	/// <summary>
	/// Per-gun position offsets. Entry 0 is the zero vector, which fits gun numbering that starts
	/// at 1.
	/// </summary>
	public static Vector3[] gunpos = new Vector3[]{
				new Vector3(0f, 0f, 0f),
				new Vector3(0.3f,-0.24f,0.18f),
				new Vector3(0.39f,-0.32f,0.39f),

				new Vector3(0.3f,-0.30f,0.18f),
				new Vector3(0.25f,-0.30f,0.10f),
				new Vector3(0.25f,-0.18f,0.10f),
				new Vector3(0.31f,-0.28f,0.29f),
				new Vector3(0.36f,-0.34f,0.19f),
				new Vector3(0.31f,-0.28f,0.39f),
				new Vector3(0.30f,-0.315f,-0.10f),

				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.25f,-0.24f,0.10f),
				new Vector3(0.30f,-0.30f,-0.07f),
				new Vector3(0.30f, -0.24f,0.1f),
				new Vector3(0.30f, -0.24f,0.1f),
				new Vector3(0.30f, -0.24f,0.1f),
				new Vector3(0.30f, -0.24f,0.1f),
				new Vector3(0.30f, -0.24f,-0.1f),

				new Vector3(0.4f,-0.24f,0.1f),
				new Vector3(0.4f,-0.24f,0.0f),
				new Vector3(0.35f,-0.24f,0f),
				new Vector3(0.4f,-0.24f,0.0f),
				new Vector3(0.4f,-0.24f,-0.1f),
				new Vector3(0.3f, -0.24f, 0.0f),
				new Vector3(0.3f, -0.24f, -0.1f),
				new Vector3(0.3f, -0.24f, -0.1f),
				new Vector3(0.3f, -0.24f, -0.1f),
				new Vector3(0.3f, -0.24f, -0.2f),
				new Vector3(0.3f, -0.24f, -0.2f),
				new Vector3(0.4f, -0.24f, 0.1f),
				new Vector3(0.3f, -0.24f, -0.1f),
				new Vector3(0.3f, -0.24f, 0.1f),
				new Vector3(0.3f, -0.24f, 0.0f),
				new Vector3(0.3f, -0.24f, 0.1f),
				new Vector3(0.39f,-0.32f,0.39f),
				new Vector3(0.3f,-0.24f,0.29f),
				new Vector3(0.3f,-0.24f,0.29f),
				new Vector3(0.3f,-0.24f,0.1f),

				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f),
				new Vector3(0.3f,-0.24f,0.1f)
		};
	/// <summary>
	/// Crosshair kick per shot, indexed by guntype in Aim.Update, so guntype must stay within 0 to
	/// 4. Type 0 adds no spread. Type 3 on a 1920x1080 screen shifts each piece by (int)(0.15 ×
	/// 853.3) = 128 units and raises con by 0.6.
	/// </summary>
	public static float[] aimdis = new float[]{0,0.02f,0.05f,0.15f,0.15f};
	public static float[] propsTime=new float[]{15f,15f,15f,30f};
	public static float   reloadTime = 3f;
	public static int nextScene = 5;
	public static int[] GunInfoMax=new int[]{1000,180,500,500,200};
	/// <summary>
	/// InitFirst unlocks the first four entries (1, 2, 3, 18) on first launch. The same four
	/// numbers fill the four gunPre slots.
	/// </summary>
	public static int[] gunInNum=new int[]{1,2,3,18,32,33,4,5,6,19,9,20,24,7,8,10,11,12,13,14,15,16,17,21,22,23,25,26,27,28,29,30,31,34};
	public static int chapterNum=1;
	public static int taskNum=1;
	public static int shopNum=1;
	public static int[] speGameLevel=new int[]{18,25,2,28,35,4,38,45,1,48,55,1,57,58,1};
	public static int cameraView = 40;
	/// <summary>
	/// speRewardType, speProbability and speRewardNum each hold twenty entries, so one index lines
	/// up across all three. The first four probabilities sum to 100.
	/// </summary>
	public static int[] speRewardType=new int[]{1,1,1,2,1,1,1,2,1,1,1,2,1,1,1,1,2,2,2,2};
	public static int[] speProbability=new int[]{30,25,25,20,10,10,10,70,10,10,10,70,10,10,10,70,10,10,10,70};
	public static int[] speRewardNum=new int[]{1000,1250,1500,3,1500,1750,2000,4,2000,2250,2500,5,2500,2750,3000,6,10,9,8,7};
	public static int[] menuGunNum;
	public static int SalePrice = 180;
	public static int[] itemPrice=new int[]{7,10,7,10};
	public static int rewardDoublePrice = 100;
	/// <summary>
	/// moneyPrice, moneyPriceNum and gemPriceNum each have six entries in matching order, with
	/// price rising alongside amount.
	/// </summary>
	public static float[] moneyPrice = new float[]{1.99f,4.99f,9.99f,19.99f,49.99f,99.99f};
	public static int[] moneyPriceNum = new int[]{5000,13000,30000,65000,170000,350000};
	public static int[] gemPriceNum = new int[]{40,104,240,520,1360,2800};
	public static MenuType menuType;
	public static bool isSpeGame;
	public static bool isLose=false;

	/// <summary>
	/// The values never increase along the array, falling from 10 to 5.
	/// </summary>
	public static int[] combTime = new int[]{10,10,10,10,10,10,10,10,10,9,9,9,9,9,9,9,9,9,9,8,8,8,8,8,
	7,7,7,7,7,6,6,6,6,6,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5};
	/// <summary>
	/// The values never decrease, rising from 1.0 to 2.0 in 0.1 steps.
	/// </summary>
	public static float[] combScore=new float[]{1f,1f,1f,1f,1.1f,1.1f,1.1f,1.1f,1.1f,1.2f,1.2f,1.2f,1.2f,1.2f,1.3f,1.3f,1.3f,1.3f,1.3f,1.4f,1.4f,1.4f,
	1.4f,1.4f,1.5f,1.5f,1.5f,1.5f,1.5f,1.6f,1.6f,1.6f,1.6f,1.6f,1.7f,1.7f,1.7f,1.7f,1.7f,1.8f,1.8f,1.8f,1.8f,1.8f,1.9f,1.9f,1.9f,1.9f,1.9f,2.0f,2.0f,2.0f,2.0f,2.0f};
	
	/// <summary>
	/// Entry 0 is 0, and the later ratios mostly climb toward 6.8.
	/// </summary>
	public static float[] hpRatio=new float[]{0f,1f,1f,1f,1f,1f,1.5f,1.5f,1.5f,1.5f,1.5f,2.0f,2.3f,2.0f,2.3f,2.5f,2.5f,2.8f,3.0f,3f,3.5f,3.0f,3f,3f,
		3f,3f,3.5f,4,3,3.5f,3.5f,4,4,4,4,4,4.5f,4.5f,5,5,5,4,4,5,5,5,5,5.5f,5.5f,6,6,6,6,5,6,6,6,6.2f,6.4f,6.6f,6.8f};

	public Globedata (){
	}
}
