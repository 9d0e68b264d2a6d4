/*
 * Forces normal time, waits 0.1 seconds of real time, then starts one asynchronous load of the
 * scene chosen by Globedata.nextScene.
 */
using System.Collections;
using UnityEngine;

public class LoadingScene : MonoBehaviour {
	
	AsyncOperation async = null; // When assigned, contains information about the asynchronous scene loading for later.	
	bool  loaded;
	
	private float timeStart;
	
	void Start ()
	{
		Resources.UnloadUnusedAssets();
		loaded = false;
		
		timeStart = Time.realtimeSinceStartup;
	}
	
	void OnEnable()
	{
		timeStart = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		// The time scale is global across scenes, so it is reset every frame here.
		Time.timeScale = 1f;
		float fTempTime = Time.realtimeSinceStartup - timeStart;
		// loaded makes the coroutine start only once.
		if(fTempTime > 0.1f && !loaded)
		{
			loaded = true;
			StartCoroutine(Loading(Globedata.nextScene));
		}
	}
		
	IEnumerator Loading (int sceneId)
	{
		yield return new WaitForEndOfFrame();
		Platform.HideFeatureView();

		// nextScene 0 loads the level scene, where a levelSceneNum[levelNum] of 5 gives "main5";
		// values 1 to 5 all load "menu", and any other value starts no load.
		if(Globedata.nextScene == 0)
		{	
			if(!Globedata.isSpeGame)
			{
				GameData.SetFillTime();
			}
			Globedata.gameNum ++;
			async = Application.LoadLevelAsync("main" + Globedata.levelSceneNum[Globedata.levelNum]);
		}
		else if(Globedata.nextScene == 1)
		{
			async = Application.LoadLevelAsync("menu");
		}	
		else if(Globedata.nextScene == 2)
		{
			async = Application.LoadLevelAsync("menu");
		}	
		else if(Globedata.nextScene == 3)
		{
			async = Application.LoadLevelAsync("menu");
		}	
		else if(Globedata.nextScene == 4)
		{
			async = Application.LoadLevelAsync("menu");
		}
		else if(Globedata.nextScene == 5)
		{
			async = Application.LoadLevelAsync("menu");
		}
		yield return null;
	}
}
