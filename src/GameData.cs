using System;
using UnityEngine;

/// <summary>
/// The save data on PlayerPrefs, keyed by DataName names or a name plus a suffix (gun31, atk5),
/// and the rules built on it: gun stats by upgrade level, energy and the daily timers.
/// </summary>
public class GameData
{
	// Energy: at most lifeMax, one point back every fillSpace seconds; a refill costs powerGem gems.
	public const int lifeMax = 10;
	public const int fillSpace = 600;
	public const int powerGem = 20;
	// The sale offer runs for a day from the first launch.
	public const int saleSpace = 24 * 60 * 60;

	public static int GetGameData(DataName name, int value)
	{
		return PlayerPrefs.GetInt(name.ToString(), value);
	}

	public static int GetGameData(string name, int value)
	{
		return PlayerPrefs.GetInt(name, value);
	}

	public static float GetGameData(DataName name, float value)
	{
		return PlayerPrefs.GetFloat(name.ToString(), value);
	}

	public static string GetGameData(DataName name, string value)
	{
		return PlayerPrefs.GetString(name.ToString(), value);
	}

	public static void SetGameData(DataName name, int value)
	{
		PlayerPrefs.SetInt(name.ToString(), value);
	}

	public static void SetGameData(string name, int value)
	{
		PlayerPrefs.SetInt(name, value);
	}

	public static void SetGameData(DataName name, float value)
	{
		PlayerPrefs.SetFloat(name.ToString(), value);
	}

	public static void SetGameData(DataName name, string value)
	{
		PlayerPrefs.SetString(name.ToString(), value);
	}

	public static void SetMoneyNum(int num)
	{
		Globedata.moneyNum = num;
		SetGameData(DataName.money, num);
	}

	public static void SetGemNum(int num)
	{
		Globedata.gemNum = num;
		SetGameData(DataName.gem, num);
	}

	public static void SetGunNum(int num)
	{
		Globedata.gunNum = num;
		SetGameData(DataName.gunUseId, num);
	}

	#region gun
	/// <summary>
	/// The stat at the gun's saved upgrade level (step 0) or the level after it (step 1): the base
	/// value below level 0, the level's entry in the upgrade table, -1 past the last level.
	/// </summary>
	static int getGunStat(DataName name, int num, int value, int[] update, int step)
	{
		int level = GetGameData(name + "" + num, -1) + step;
		if (level < 0)
		{
			return value;
		}
		return level < update.Length ? update[level] : -1;
	}

	static float getGunStat(DataName name, int num, float value, float[] update, int step)
	{
		int level = GetGameData(name + "" + num, -1) + step;
		if (level < 0)
		{
			return value;
		}
		return level < update.Length ? update[level] : -1f;
	}

	public static int GetGunAtk(int num)
	{
		return getGunStat(DataName.atk, num, Globedata.atk[num], Globedata.atk_updateArray[num], 0);
	}

	public static int GetGunAtkNext(int num)
	{
		return getGunStat(DataName.atk, num, Globedata.atk[num], Globedata.atk_updateArray[num], 1);
	}

	public static float GetGunReload(int num)
	{
		return getGunStat(DataName.reload, num, Globedata.refill_time[num], Globedata.ref_updateArray[num], 0);
	}

	public static float GetGunReloadNext(int num)
	{
		return getGunStat(DataName.reload, num, Globedata.refill_time[num], Globedata.ref_updateArray[num], 1);
	}

	public static int GetGunStability(int num)
	{
		return getGunStat(DataName.stability, num, Globedata.stability[num], Globedata.sta_updateArray[num], 0);
	}

	public static int GetGunStabilityNext(int num)
	{
		return getGunStat(DataName.stability, num, Globedata.stability[num], Globedata.sta_updateArray[num], 1);
	}

	public static int GetGunAccuracy(int num)
	{
		return getGunStat(DataName.accuracy, num, Globedata.accuracy[num], Globedata.acc_updateArray[num], 0);
	}

	public static int GetGunAccuracyNext(int num)
	{
		return getGunStat(DataName.accuracy, num, Globedata.accuracy[num], Globedata.acc_updateArray[num], 1);
	}

	public static int GetGunBullet(int num)
	{
		return getGunStat(DataName.bullet, num, Globedata.bullet_number[num], Globedata.bul_updateArray[num], 0);
	}

	public static int GetGunBulletNext(int num)
	{
		return getGunStat(DataName.bullet, num, Globedata.bullet_number[num], Globedata.bul_updateArray[num], 1);
	}
	#endregion

	#region energy
	/// <summary>
	/// Energy is saved as powerNum points at the moment fillTime (ticks); each whole fillSpace since
	/// then gives one point back, up to lifeMax.
	/// </summary>
	public static int GetLifeNum()
	{
		int num = GetGameData(DataName.powerNum, lifeMax);
		if (num >= lifeMax)
		{
			return lifeMax;
		}
		long start = long.Parse(GetGameData(DataName.fillTime, DateTime.Now.Ticks.ToString()));
		long add = (DateTime.Now.Ticks - start) / TimeSpan.TicksPerSecond / fillSpace;
		if (add > 0)
		{
			num = (int)Math.Min(lifeMax, num + add);
			SetGameData(DataName.powerNum, num);
			SetGameData(DataName.fillTime, (start + add * fillSpace * TimeSpan.TicksPerSecond).ToString());
		}
		return num;
	}

	/// <summary>
	/// Seconds until the next point comes back; 0 when full.
	/// </summary>
	public static int GetFillTime()
	{
		if (GetLifeNum() >= lifeMax)
		{
			return 0;
		}
		return secondsLeft(DataName.fillTime, fillSpace);
	}

	/// <summary>
	/// A normal level start uses one point, except while the free-play time lasts.
	/// </summary>
	public static void SetFillTime()
	{
		if (GetGameData(DataName.freeTime, 1800f) > 0f)
		{
			return;
		}
		int num = GetLifeNum();
		if (num <= 0)
		{
			return;
		}
		if (num == lifeMax)
		{
			SetGameData(DataName.fillTime, DateTime.Now.Ticks.ToString());
		}
		SetGameData(DataName.powerNum, num - 1);
	}

	public static void RecoverFillTime()
	{
		SetGameData(DataName.powerNum, lifeMax);
	}

	public static int GetPowerGem()
	{
		return powerGem;
	}
	#endregion

	#region timers
	public static void SetSaleTime()
	{
		SetGameData(DataName.saleTime, DateTime.Now.Ticks.ToString());
	}

	/// <summary>
	/// Seconds left of the sale offer, 0 once it is over.
	/// </summary>
	public static int GetSaleTime()
	{
		return secondsLeft(DataName.saleTime, saleSpace);
	}

	// Seconds left of span since the ticks saved under name, from span down to 0.
	static int secondsLeft(DataName name, int span)
	{
		long start = long.Parse(GetGameData(name, DateTime.Now.Ticks.ToString()));
		long pass = (DateTime.Now.Ticks - start) / TimeSpan.TicksPerSecond;
		return (int)Math.Min(span, Math.Max(0, span - pass));
	}

	/// <summary>
	/// Seconds to midnight, when the special mode's reset comes back.
	/// </summary>
	public static int GetSpeGameTime()
	{
		if (isNewDay(DataName.speGameTime))
		{
			SetGameData(DataName.speGameReset, 1);
		}
		DateTime now = DateTime.Now;
		return (int)(now.Date.AddDays(1) - now).TotalSeconds;
	}

	/// <summary>
	/// The wheel's free spin comes back each day.
	/// </summary>
	public static void UpdateReward()
	{
		if (isNewDay(DataName.rewardTime))
		{
			SetGameData(DataName.rewardNum, 0);
		}
	}

	// True once per day for each key: the day saved under it is then today.
	static bool isNewDay(DataName name)
	{
		string today = DateTime.Now.Date.Ticks.ToString();
		if (GetGameData(name, "") == today)
		{
			return false;
		}
		SetGameData(name, today);
		return true;
	}
	#endregion
}
