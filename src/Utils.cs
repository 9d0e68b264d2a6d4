/*
 * Static helpers for time formatting and for parsing vectors, numbers and comma lists from text.
 * They also read digits from names, map gun numbers and name prefixes to display choices, draw a
 * weighted reward index, and allocate arrays through out parameters.
 */
using UnityEngine;

public class Utils
{	
	
	#region string method
	
	//英语数字（方便写文字格式化数值）
	public static string[] EnglishNum = {"zero","one","two","three","four","five","six","seven","eight","nine","ten"};

    //成就名字对应数组
    public static string[] AimName = { "Headshot X", "Save hostages X", "Hostage death under X", "Miss target under X", "Score X" };

	/// <summary>
	/// Numbers 1 to 3 name a gun sprite; every other value falls back to "01".
	/// </summary>
	public static string getGunSpriteName(int num)
	{
		switch(num)
		{
			case 1:
				return "chongfengqiang";
			case 2:
				return "shouqiang";
			case 3:
				return "sandanqiang";
			default:
				return "01";
		}
	}

    public static bool IsShowHole(string name)
    {
        char[] chrr=name.ToCharArray();
        // Only the first two letters count. An empty name throws IndexOutOfRangeException, and so
        // does a one-letter name starting with w, h, b or y, since && then reads index 1.
        if (chrr[0] == 'w' && chrr[1] == 'a')
        {
            return true;
        }
        else if (chrr[0] == 'h' && chrr[1] == 's')
        {
            return true;
        }
        else if (chrr[0] == 'b' && chrr[1] == 's')
        {
            return true;
        }
        else if (chrr[0] == 'y' && chrr[1] == 'o')
        {
            return true;
        }
        return false;
    }
	
	//获取倒计时的文本格式02:39
	public static string getFillTime(int time)
	{
		int min,sec;
		int temp = time;
		// 159 gives 2 and 39, so "02:39". Minutes are not capped at 59, so 6000 gives "100:00".
		min = temp / 60;
		sec = temp % 60;
		string ans;
		if(min < 10)
		{
			ans = "0" + min.ToString() + ":";
		}
		else
		{
			ans = min.ToString() + ":";
		}
		if(sec < 10)
		{
			ans = ans + "0" + sec.ToString();
		}
		else
		{
			ans = ans + sec.ToString();
		}
		return ans;
	}
	
	//获取测试时间的文本格式02:39:15
	public static string getSpeTime(int time)
	{
		int hour,min,sec;
		int temp = time;
		// 9315 gives hour 2, min 155 % 60 = 35 and sec 15, so "02:35:15".
		hour = temp / 60 / 60;
		min = ( temp / 60 ) % 60;
		sec = temp % 60;
		string ans;
		if(hour < 10)
		{
			ans = "0" + hour.ToString() + ":";
		}
		else
		{
			ans = hour.ToString() + ":";
		}
		if(min < 10)
		{
			ans = ans + "0" + min.ToString() + ":";
		}
		else
		{
			ans = ans + min.ToString() + ":";
		}
		if(sec < 10)
		{
			ans = ans + "0" + sec.ToString();
		}
		else
		{
			ans = ans + sec.ToString();
		}
		return ans;
	}
	
	//获取文本中的(x,y,z)
	public static Vector3 getVector(string str)
	{
		// Splitting "(1.5, 2, -3)" yields "", "1.5", " 2", " -3" and "", so the numbers sit at
		// indices 1 to 3. float.Parse skips the leading spaces.
		string[] pos = str.Split('(', ')', ',');//按括号和逗号切开
		float x = float.Parse(pos[1]);
		float y = float.Parse(pos[2]);
		float z = float.Parse(pos[3]);
		return new Vector3(x,y,z);
	}

	//获取由字符串中的数字
	public static int getnum(int st , string name)
	{
		// Reads digits from index st up to the first non-digit, so getnum(2, "ab17c") is 17. No
		// digit at st, or st at the end, gives 0.
		int sum = 0;
		for(int i = st; i < name.Length; i++)
		{
			if(name[i] >= '0' && name[i] <= '9')
			{
				sum = sum * 10 + ( name[i] - '0' );
			}
			else
			{
				break;
			}
		}
		return sum;
	}
	
	/// <summary>
	/// The out argument's type picks the overload, so one name parses a field into a string, int,
	/// float or an array of these.
	/// </summary>
	public static void mySplit(string str , out string num)   //重载 分隔string变量
	{
		num = str;
	}
	
	public static void mySplit(string str , out int num)   //重载 分隔int变量
	{
		num = int.Parse(str);
	}
	
	public static void mySplit(string str , out float num)   //重载 分隔float变量
	{
		num = float.Parse(str);
	}
	
	public static void mySplit(string str , out int[] numArry)    //重载 分隔int数组
	{
		// "3,10,7" gives {3, 10, 7}. An empty string, or an empty item as in "3,,7", makes
		// int.Parse throw FormatException.
		string[] strr = str.Split(',');
		numArry = new int[strr.Length];
		for(int i = 0; i < strr.Length; i++)
		{
			numArry[i] = int.Parse(strr[i]);
		}
	}
	
	public static void mySplit(string str , out float[] numArry)   //重载 分隔float数组
	{
		string[] strr = str.Split(',');
		numArry = new float[strr.Length];
		for(int i = 0; i < strr.Length; i++)
		{
			numArry[i] = float.Parse(strr[i]);
		}
	}

    #endregion

	public static int getSpeReward(int x)    //测试模式里的奖励分类1，2，3，4.//x是初始奖励 =(key/3 )*4
    {
        int xx = Random.Range(1, 101);
        // Base index: x = 7 gives 7 / 3 * 4 = 8, so the result is one of 8 to 11.
        int Prob1 = Globedata.speProbability[x / 3 * 4];
        int Prob2 = Prob1 + Globedata.speProbability[x / 3 * 4 + 1];
        int Prob3 = Prob2 + Globedata.speProbability[x / 3 * 4 + 2];
        // Cumulative buckets over a draw of 1 to 100. With entries 50, 30 and 15, draws 1-50 give
        // 8, 51-80 give 9, 81-95 give 10 and 96-100 give 11. The fourth entry is never read.
        if (xx <= Prob1)
        {
            return x / 3 * 4;
        }
        else if (xx <= Prob2)
        {
            return x / 3 * 4 + 1;
        }
        else if (xx <= Prob3)
        {
            return x / 3 * 4 + 2;
        }
        else 
        {
            return x / 3 * 4 + 3;
        }
    }

	#region new Array method

    public static void myNewArray(int len, out int[] numArray)
    {
        numArray = new int[len];
    }

    public static void myNewArray(int len, out float[] numArray)
    {
        numArray = new float[len];
    }

    /// <summary>
    /// Jagged forms create only the outer array; each row stays null until assigned.
    /// </summary>
    public static void myNewArray(int len, out int[][] numArray)
    {
        numArray = new int[len][];
    }

    public static void myNewArray(int len, out float[][] numArray)
    {
        numArray = new float[len][];
    }

    public static void myNewArray(int len, out string[] numArray)
    {
        numArray = new string[len];
    }
	
	public static void myNewArray(int len, out string[][] numArray)
    {
        numArray = new string[len][];
    }
	
#endregion
}
