using UnityEngine;

public class Map : MonoBehaviour 
{
	private string dataname;					//本关名称
	private string ans;							//写入文件的字串
	
	public TextAsset levelinfo;					//colimnInfo.txt文本
	public PatrolRoute cam;						//相机路径
	
	public int sceneNum;						//当前场景序号
	
	private string[] str;						//columnInfo文本解析
	
	private int[] wave;
	private int[] atime;
	private int[] ktime;
	private int[] hp;
	// Vectors keep up to six decimals, so objects reload where they were placed.
	private const string vectorFormat = "0.0#####";

	// Use this for initialization
	void Start () 
	{
		//获取文件名
		dataname = gameObject.name;		
		
		// Row 0 is a header. A row with fewer than five tab fields keeps zeros at its index.
		str = levelinfo.text.Split('\n');			//columnInfo文本解析
		int total = str.Length;
		
		// Indexed by row number, so a target's idnum must be its row in levelinfo. Column 0 is not
		// read.
		wave = new int[total];
		atime = new int[total];
		ktime = new int[total];
		hp = new int[total];
		
		for(int i = 1; i < total; i++)				//读取columnInfo文本，给columnInfo数组赋值
		{
			string[] s = str[i].Split('\t');
			
			if(s.Length < 5)
			{
				continue;
			}
			
			wave[i] = int.Parse(s[1]);
			atime[i] = int.Parse(s[2]);
			ktime[i] = int.Parse(s[3]);
			hp[i] = int.Parse(s[4]);
		}
		
		ans = string.Empty;									//要写入文件的字串
		// Records are joined by "#" and fields by "*". Vectors use Vector3's "(x, y, z)" text in
		// vectorFormat, which getVector can read.
		for(int i = 0; i < transform.childCount; i++)
		{
			if(i != 0)
			{
				ans = ans + "#"; 						//另起一行
			}
			Transform t = transform.GetChild(i);		//获取特殊物体
			ans += t.name + "*" + t.position.ToString(vectorFormat) + "*" + t.eulerAngles.ToString(vectorFormat) + "*" + t.localScale.ToString(vectorFormat);//物体名，位置，角度，缩放
			// Children whose names start with "qi" must carry a Target whose idnum is below
			// levelinfo's row count.
			if( t.name[0] == 'q' && t.name[1] == 'i' )		//如果是目标物
			{
				Target targetScript = (Target)t.gameObject.GetComponent("Target");//获取目标物的Target组件
				
				int num = targetScript.idnum;				//目标物的ID号
				ans = ans + "*" + num;
				ans = ans + "*" + wave[num];				//目标物的相关信息
				ans = ans + "*" + atime[num];
				ans = ans + "*" + ktime[num];
				ans = ans + "*" + hp[num];
				
				if(targetScript.road != null)				//其目标物是巡逻的
				{
					ans = ans + "*" + targetScript.road.cycle;
					ans = ans + "*" + targetScript.road.once;
					int len = targetScript.road.list.Count;

					for(int j = 0; j < len; j++)			//巡逻的路径点记录
					{
						ans = ans + "*" + targetScript.road.list[j].transform.position.ToString(vectorFormat);
					}
				}
			}
		}
		
		// A scene object named "Object" plus sceneNum must exist.
		GameObject obj = GameObject.Find("Object" + sceneNum);
		for(int i = 0; i < obj.transform.childCount; i++)//环境里的任意物体list表写入
		{
			ans = ans + "#"; 							//另起一行
			Transform t = obj.transform.GetChild(i);	//获取子物体
			ans += t.name + "*" + t.position.ToString(vectorFormat) + "*" + t.eulerAngles.ToString(vectorFormat) + "*" +  t.localScale.ToString(vectorFormat);//物体名，位置，角度，缩放
		}



		if(cam == null)
		{
			print("camera is null");
		}
		else
		{
			ans = ans + "#" + "cameraroad";				//相机路径存入
			for(int i = 0; i < cam.list.Count; i++)
			{
				ans = ans + "*";
				ans += cam.list[i].gameObject.transform.position.ToString(vectorFormat);
			}
		}
		
		ans = ans + "#" + "sceneNum" + "*" + sceneNum;	//场景序号
		// Takes the fifth character of the loaded scene name, so that name needs at least five
		// characters.
		ans = ans + "#" + Application.loadedLevelName[4];		//第几个场景
		
		string path = Application.dataPath + "/Resources/level/";
		// The level folder must already exist. An existing file of the same name is replaced.
		System.IO.File.WriteAllText(path + dataname + ".txt", ans);//写入文件
	}
}
