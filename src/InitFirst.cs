/*
 * Runs once at startup and prepares saved data before anything reads it. First launch writes
 * defaults and unlocks starter guns. The saved free time is then capped by a 30-minute window that
 * runs from the first launch. Saved settings are copied into Globedata flags, and notifications
 * are scheduled when they are enabled. initData must come first so the later steps read defaults
 * rather than fallbacks.
 */
using System;
using UnityEngine;

public class InitFirst : MonoBehaviour {
    void Start()
    {
        initData();
        initObject();
		initGlobeData();
		initReceiver();
    }

    private void initData()
    {
        // A missing isFirst key reads as 0, which marks a first launch. Setting the key to 1 keeps
        // these defaults from being rewritten.
        if (GameData.GetGameData(DataName.isFirst, 0) == 0)
        {
            GameData.SetGameData(DataName.isFirst,1);
            for (int i = 0; i < 4;i++ )
            {
                GameData.SetGameData(DataName.gun + Globedata.gunInNum[i].ToString(),1);
            }
            GameData.SetGameData(DataName.firstDate,DateTime.Now.Ticks.ToString());
            GameData.SetGameData(DataName.freeTime,600f);
            GameData.SetGameData(DataName.music,1);
            GameData.SetGameData(DataName.sfx,1);
            GameData.SetGameData(DataName.operation,1);
            GameData.SetGameData(DataName.notification,1);
            GameData.SetGameData(DataName.gunPre + "1",1);
			GameData.SetGameData(DataName.gunPre + "2",2);
			GameData.SetGameData(DataName.gunPre + "3",3);
			GameData.SetGameData(DataName.gunPre + "4",18);
            GameData.SetSaleTime();
        }
    }

    private void initObject()
    {
        // A missing key falls back to 1200, but first launch stores 600. Once the value is 0 or
        // below, it is never recomputed.
        float freeTime = GameData.GetGameData(DataName.freeTime, 1200f);
        if (freeTime > 0f)
        {
            long startTime = long.Parse(GameData.GetGameData(DataName.firstDate, DateTime.Now.Ticks.ToString()));
            long nowTime = DateTime.Now.Ticks;
            if (nowTime >= startTime)
            {
                // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole elapsed
                // seconds. If the clock reads earlier than firstDate, the value is left alone.
                int tenTime = (int)((nowTime - startTime)/10000000);
                if (tenTime > (30*60))
                {
                    GameData.SetGameData(DataName.freeTime, -1f);
                }
                else
                {
                   // Whichever is smaller wins: time left in the 30-minute window, or the stored
                   // value. At 300 s elapsed with 600 stored, 600 stays. At 1500 s elapsed, it
                   // drops to 300.
                   float gameTime = Mathf.Min((30*60 - tenTime),freeTime);
                    GameData.SetGameData(DataName.freeTime,gameTime);
                }
            }
        }
        Debug.Log("init RealTime:" + RealTime.deltaTime);
    }

    private void initGlobeData()
    {
        // A missing setting reads as 0, so each flag defaults to false here.
        if (GameData.GetGameData(DataName.operation, 0) == 0)
        {
            Globedata.opflag = false;
        }
        else
        {
            Globedata.opflag = true;
        }

        if(GameData.GetGameData(DataName.music,0) == 0)
        {
            Globedata.musicFlag = false;
        }
        else
        {
            Globedata.musicFlag = true;
        }

        if(GameData.GetGameData(DataName.sfx,0) == 0)
        {
            Globedata.sfxFlag = false;
        }
        else
        {
            Globedata.sfxFlag = true;
        }
        
        if(GameData.GetGameData(DataName.notification,0) == 0)
        {
            Globedata.notification = false;
        }
        else
        {
            Globedata.notification = true;
        }
    }

	private void initReceiver()
	{
		// This only runs when the saved value is exactly 1; any other value skips scheduling.
		if( GameData.GetGameData(DataName.notification, 0) ==1 )
		{
			Platform.setNotification(Notification.HintLogin,false,0,Notification.HintLogin+(string.Empty),Platform.notification[2]);
			Platform.cancleNotification(0);
			Platform.cancleNotification(1);
		}
	}

}
