using UnityEngine;

/// <summary>
/// The level's shared state: the level's and gun's numbers, the placed targets and waves, the view
/// rotation and the score bookkeeping that the level scripts read and write.
/// </summary>
public class GlobeScript : MonoInstance<GlobeScript>
{
	//场景物体
	public GameObject maincamera;
	public GameObject butcamera;
	public GameObject hole;
	public Weapon weapon;
	public UIPlaying UIplay;
	public GameScene gameScene;
	public Payprops payProps;
	public GunAnim gunAnim;
	public GameObject gunnow;

	//关卡信息
	public int levelType;
	public int[] levelScore;
	public int levelTime;
	public int[] rewardGold;
	public int[] rewardItem;
	public int[] itemNum;
	public int exmission1;
	public int exmN1;
	public int exmission2;
	public int exmN2;
	public int[] drop;
	public int[] getDropNum;

	//枪械信息
	public int gunnum;
	public int guntype;
	public float shoot_time;
	public int atk;
	public int stability;
	public int accuracy;
	public int bullet_number;

	/// <summary>
	/// Per target kind, indexed by the number in a target's name; 7 is the special target. Types:
	/// 1 enemy, 2 hostage (must be spared), 5 kidnapper (its kill frees a hostage), 4 keeps full hp,
	/// 6 floats up.
	/// </summary>
	public int[] targettype = new int[]{1, 1, 2, 5, 1, 4, 6, 1};
	public float[] h_score = new float[]{2f, 2f, 2f, 2f, 2f, 2f, 1f, 2f};
	public float[] b_score = new float[]{1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f};
	public float[] targetspeed = new float[]{2f, 2f, 2f, 2f, 1.5f, 2f, 1f, 2f};
	public int[] targetHp = new int[]{100, 100, 100, 100, 300, 100, 50, 100};

	//目标物与波次
	public GameObject[] targetarry;
	public int tarall;
	public int tarnow;
	public int[] wavearry;
	public int[] wavenow;
	public int waveall;
	public int wavenum;
	public float wavetime;
	public Vector3[] camroad;
	public bool isShow;

	//视角
	public Quaternion cameraBase = Quaternion.identity;
	public Quaternion cameul = Quaternion.identity;
	private float rotX;
	private float rotY;

	//射击状态
	public float con;
	public bool shotflag;
	public bool shakeflag;
	public bool isButime;
	public bool isGlasses;
	public bool finalShot;
	public int finalnum;
	public Vector3 fianlpoint;
	public Vector3 normal;
	public bool finalIsHead;
	public int combNum;
	public int combHeadNum;
	public float combNumTime;
	public int starNum;
	/// <summary>
	/// Indexed by mission id: 1 headshots, 2 hostages saved, 3 hostages killed, 4 targets missed,
	/// 5 score.
	/// </summary>
	public int[] extra = new int[6];

	void Awake()
	{
		base.Awake();
		int n = Globedata.levelNum;
		levelType = Globedata.levelType[n];
		levelScore = Globedata.levelScore[n];
		levelTime = Globedata.levelTime[n];
		rewardGold = Globedata.rewardGold[n];
		rewardItem = Globedata.rewardItem[n];
		itemNum = Globedata.itemNum[n];
		exmission1 = Globedata.exmission1[n];
		exmN1 = Globedata.exmN1[n];
		exmission2 = Globedata.exmission2[n];
		exmN2 = Globedata.exmN2[n];
		drop = Globedata.drop[n];
		getDropNum = new int[2];

		gunnum = Globedata.gunNum;
		guntype = Globedata.guntype[gunnum];
		shoot_time = Globedata.shoot_time[gunnum];
		atk = GameData.GetGunAtk(gunnum);
		stability = GameData.GetGunStability(gunnum);
		accuracy = GameData.GetGunAccuracy(gunnum);
		bullet_number = GameData.GetGunBullet(gunnum);
		gunAnim = gameObject.AddComponent<GunAnim>();

		initLevel();
		wavenum = 1;
		wavetime = 0;
		isShow = true;
	}

	/// <summary>
	/// Reads level/level&lt;N&gt;.txt as Map writes it: objects as name*position*angles*scale, targets
	/// with idnum*wave*atime*ktime*hp and an optional cycle*once*points route, then the camera road
	/// (one point per wave), sceneNum and the scene digit.
	/// </summary>
	void initLevel()
	{
		TextAsset level = (TextAsset)Resources.Load("level/level" + Globedata.levelNum);
		string[] str = level.text.Split('#');
		// Target ids and wave numbers both stay below the record count.
		targetarry = new GameObject[str.Length];
		wavearry = new int[str.Length];
		wavenow = new int[str.Length];
		for (int i = 0; i < str.Length - 1; i++)
		{
			string[] s = str[i].Split('*');
			if (s[0] == "cameraroad")
			{
				// camroad[w] is where wave w is fought.
				camroad = new Vector3[s.Length];
				for (int j = 1; j < s.Length; j++)
				{
					camroad[j] = Utils.getVector(s[j]);
				}
				continue;
			}
			if (s[0] == "sceneNum")
			{
				continue;
			}
			GameObject prefab = (GameObject)Resources.Load("object/" + s[0]);
			GameObject obj = Instantiate(prefab, Utils.getVector(s[1]), Quaternion.Euler(Utils.getVector(s[2]))) as GameObject;
			obj.name = s[0];
			obj.transform.localScale = Utils.getVector(s[3]);
			if (s[0][0] == 'q' && s[0][1] == 'i')
			{
				int id = int.Parse(s[4]);
				int wave = int.Parse(s[5]);
				Target target = obj.GetComponent<Target>();
				target.settar(id, wave, int.Parse(s[6]), int.Parse(s[7]), float.Parse(s[8]));
				if (s.Length > 9)
				{
					target.setCycleandOnce(bool.Parse(s[9]), bool.Parse(s[10]));
					target.way = new Vector3[s.Length - 11];
					for (int j = 11; j < s.Length; j++)
					{
						target.way[j - 11] = Utils.getVector(s[j]);
					}
				}
				else
				{
					target.setCycleandOnce(false, false);
				}
				// Wave turns a wave's targets on; each target stands up at its atime.
				obj.SetActiveRecursively(false);
				targetarry[id] = obj;
				tarall++;
				wavearry[wave]++;
				waveall = Mathf.Max(waveall, wave);
			}
		}

		// The player starts at the first wave's point, facing its first target.
		Transform player = UIplay.wave.transform;
		player.position = camroad[1] + 1.6f * Vector3.up;
		for (int i = 1; i <= tarall; i++)
		{
			if (targetarry[i].GetComponent<Target>().getWave() == 1)
			{
				Vector3 p = targetarry[i].transform.position - player.position;
				p.y = 0;
				if (p != Vector3.zero)
				{
					cameraBase = Quaternion.LookRotation(p);
				}
				break;
			}
		}
		cameul = cameraBase;
		player.rotation = cameul;
	}

	void Update()
	{
		// Once the final bullet time or the end of the level takes over, targets and waves stand
		// still.
		isShow = !isButime;
		// Touch control: a drag as tall as the screen turns the view by the camera's field of view.
		if (!Globedata.opflag || gameScene.isPause)
		{
			return;
		}
		if (payProps.isAutoAim)
		{
			// The aim lock turns the view itself; the drag angles follow it.
			Vector3 e = cameul.eulerAngles;
			rotX = e.x > 180 ? e.x - 360 : e.x;
			rotY = e.y - cameraBase.eulerAngles.y;
			return;
		}
		float k = maincamera.GetComponent<Camera>().fieldOfView / Screen.height;
		rotY += Input.GetAxis("Mouse X") * k;
		rotX = Mathf.Clamp(rotX - Input.GetAxis("Mouse Y") * k, -60f, 60f);
		cameul = cameraBase * Quaternion.Euler(rotX, rotY, 0);
	}
}
