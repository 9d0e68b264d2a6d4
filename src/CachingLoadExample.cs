/*
 * Fetches gun asset bundles by index through Unity's download cache and shows each bundle's main
 * asset in the menu. CachingLoadExample.getDownload starts a DownloadAB coroutine at once when no
 * download is running or the bundle is already cached, and otherwise queues the index. DownloadAB
 * waits on AssetBundleManager.downloadAssetBundle, builds and places the model, unloads the
 * bundle, then pops the queue and requests the next entry. The in-flight WWW handle and a busy
 * flag for each index are kept in public arrays on the CachingLoadExample instance.
 */
using UnityEngine;
using System.Collections;

public static class AssetBundleManager{

	private class AssetBundleRef 
	{
        public AssetBundle assetBundle;

        public int version;

        public string url;

        public AssetBundleRef(string strUrlIn, int intVersionIn) 
        {
            url = strUrlIn;
            version = intVersionIn;
        }
    };
    static string BaseURL = "https://assets.example/xxx/";
    /// <summary>
    /// Slot num holds a usable bundle only while isActive[num] is true; Unload clears the flag but
    /// leaves the reference in place.
    /// </summary>
    static AssetBundleRef[] dictAssetBundleRefs;
	
	static bool[] isActive;
	
	
    static AssetBundleManager()
    {
        // Both tables have 50 slots, so a gun index of 50 or more throws IndexOutOfRangeException
        // in every method here.
        dictAssetBundleRefs = new AssetBundleRef[50];
		isActive = new bool[50];
	}
	
	public static string getBaseUrl(){
		return BaseURL;
	}
	
    public static AssetBundle getAssetBundle(int num, int version)
	{
		if(isActive[num]){
			return dictAssetBundleRefs[num].assetBundle;
		}else{
			return null;
		}
    }

    /// <summary>
    /// If the slot is already loaded this yields once and ends. Otherwise it requests the bundle,
    /// waits for it to finish, and on success stores it and marks the slot active. DownloadAB reads
    /// the result with getAssetBundle afterwards.
    /// </summary>
    public static IEnumerator downloadAssetBundle(int num, int version) 
	{
		if(isActive[num]){
			yield return null;
		}else{
			// The file name is "gun" followed by the index, so num 4 gives gun4.unity3d; isCached
			// builds the same string and must stay in step with it.
			string url = BaseURL + "gun" + num + ".unity3d";
			using(WWW www = WWW.LoadFromCacheOrDownload(url, version)){
				if(DontDestroyObject<CachingLoadExample>.instance != null){
					DontDestroyObject<CachingLoadExample>.instance.www[num] = www;
					DontDestroyObject<CachingLoadExample>.instance.wwwFlag[num] = true;
				}
				// Yielding the WWW suspends the coroutine until the request completes,
				// successfully or with an error.
				yield return www;
	           	if (www.error != null) 
				{//出现错误，执行该段代码
					if(MonoInstance<GlobeMenu>.instance != null){
						DontDestroyObject<CachingLoadExample>.instance.wwwFlag[num] = false;
					}
					Debug.LogError("network problem:" + www.error);
				}else{
					Debug.Log ("is Down");
					dictAssetBundleRefs[num] = new AssetBundleRef(url, version);
					dictAssetBundleRefs[num].assetBundle = www.assetBundle;
					isActive[num] = true;
					DontDestroyObject<CachingLoadExample>.instance.wwwFlag[num] = false;
	            }
			}
		}
    }
	
	public static void SetAssetBundle(int num, int version)
	{
		string url = BaseURL + "gun" + num + ".unity3d";
        WWW www = WWW.LoadFromCacheOrDownload(url, version);
		
        if (www.error != null) 
		{//出现错误，执行该段代码
           Debug.LogError("network problem:" + www.error);
			DontDestroyObject<CachingLoadExample>.instance.wwwFlag[num] = false;
        }else{
            dictAssetBundleRefs[num] = new AssetBundleRef(url,version);
			dictAssetBundleRefs[num].assetBundle = www.assetBundle;
            isActive[num] = true;
        }
		
		www.Dispose();
    }
	
	
	/// <summary>
	/// Unload(false) releases the bundle but keeps objects already instantiated from it, so the
	/// model DownloadAB placed stays in the scene.
	/// </summary>
	public static void Unload(int num, int version){
		if(isActive[num]){
			dictAssetBundleRefs[num].assetBundle.Unload(false);
			isActive[num] = false;
		}
	}
	
	
}

public class CachingLoadExample:DontDestroyObject<CachingLoadExample> {
	
	int version;

	float progress;

	GameObject obj;
	/// <summary>
	/// Number of DownloadAB coroutines running. It is raised when one starts and lowered when it
	/// ends.
	/// </summary>
	int wwwNum;
	AssetBundle bundle;
	/// <summary>
	/// True while DownloadAB runs for that index, so getDownload ignores repeat requests for it.
	/// </summary>
	bool[] isLoadFlag;
	
	/// <summary>
	/// Pending indices in request order. isQueueIn mirrors membership, so an index is pushed at
	/// most once.
	/// </summary>
	MyQueue<int> queueLoad;
	bool[] isQueueIn;
	
	public WWW[] www;
	public bool[] wwwFlag;
	
    void Awake(){
		base.Awake();
		version = Globedata.version;
		queueLoad = new MyQueue<int>(Globedata.gunAll);
		isQueueIn = new bool[Globedata.gunAll];
		isLoadFlag = new bool[Globedata.gunAll];
		www = new WWW[Globedata.gunAll];
		wwwFlag = new bool[Globedata.gunAll];
    }
	
	void Start(){
		
	}
	
	public bool isInQueue(int num){
		return isQueueIn[num];
	}
	
	public bool isCached(int num){
		string url = AssetBundleManager.getBaseUrl() + "gun" + num + ".unity3d";
		return Caching.IsVersionCached(url, version);
	}
	
	public void getDownload(int num){
		if(isLoadFlag[num]){
			return ;
		}
		bundle = AssetBundleManager.getAssetBundle(num, version);
		if (!bundle){
			// Even with nothing running, the index is pushed before it starts. It therefore sits
			// at the head of the queue, and the pop in DownloadAB removes it.
			if(wwwNum == 0){
				if(!isQueueIn[num]){
					isQueueIn[num] = true;
					queueLoad.push(num);
				}
				StartCoroutine(DownloadAB(num));
			}else{
				// While another download runs, a cached bundle starts alongside it and an uncached
				// one waits. For example, with gun 3 in flight, cached gun 7 starts now and
				// uncached gun 5 is only queued.
				if(isCached(num)){
					StartCoroutine(DownloadAB(num));
				}else{
					if(!isQueueIn[num]){
						isQueueIn[num] = true;
						queueLoad.push(num);
					}
				}
			}
		}else{
			// When the bundle is already loaded, a model is built only if num is the gun the menu
			// currently wants.
			if(MonoInstance<GlobeMenu>.instance.gunNum == num){
				
				
				obj = Instantiate(bundle.mainAsset) as GameObject;
				
				finshBack(num);
				
				AssetBundleManager.Unload(num, version);
			}
		}
	}

	/// <summary>
	/// Keeps obj on the main screen only when num is the selected gun, and always in the gun shop.
	/// In every other case it destroys obj, so a finished download leaves nothing behind.
	/// </summary>
	void finshBack(int num){
		if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.main){
			if(Globedata.gunNum == num){
				MonoInstance<GlobeMenu>.instance.UI.gunMainNow = changeObjectMain(obj);
			}else{
				Destroy (obj);
			}
		}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop){
			MonoInstance<GlobeMenu>.instance.UI.startGunShow(changeObjectShop(obj));
		}else{
			Destroy (obj);
		}
	}
	
	/// <summary>
	/// The flag and counter are set before the first yield, so a second getDownload for the same
	/// index during the download returns at once.
	/// </summary>
	IEnumerator DownloadAB(int num){
		print (wwwNum);
		isLoadFlag[num] = true;
		wwwNum ++;
		yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(num, version));
		bundle = AssetBundleManager.getAssetBundle(num, version);
		if(MonoInstance<GlobeMenu>.instance != null){
			if (MonoInstance<GlobeMenu>.instance.gunNum == num && bundle != null){
				//load to show
				obj = Instantiate(bundle.mainAsset) as GameObject;
				
				finshBack(num);
				
				AssetBundleManager.Unload(num, version);
			}else if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.main && bundle != null){
				//load to show
				obj = Instantiate(bundle.mainAsset) as GameObject;
				
				finshBack(num);
				
				AssetBundleManager.Unload(num, version);
			}else{
				// On a download with no model shown, the no-network message appears only in the
				// gun shop.
				if(MonoInstance<GlobeMenu>.instance.menuType == MenuType.gunShop){
					Platform.showNotNetwork();
				}
			}
		}else{
			AssetBundleManager.Unload(num, version);
		}
		// This cleanup runs on every path, including failures, so the index can be requested
		// again.
		isLoadFlag[num] = false;
		wwwNum --;
		// Only downloads that went through the queue advance it. The next head goes back through
		// getDownload, which starts it or leaves it queued.
		if(isQueueIn[num]){
			queueLoad.pop();
			isQueueIn[num] = false;
			if(!queueLoad.isEmpty()){
				print ("top:"+queueLoad.top());
				getDownload(queueLoad.top());
			}
		}
	}
	
	/// <summary>
	/// Moves the model's "center" child under the shop anchor, then makes the model a child of
	/// center. Center is detached first because parenting obj under its own child would form a
	/// cycle. Center is turned 270° about Y, scaled by 1.5 and hidden, and it is returned so
	/// callers handle the whole model through it. A model without "center" is returned unchanged.
	/// </summary>
	public GameObject changeObjectShop(GameObject obj){
		if(obj.transform.Find("center") == null) return obj;
		Transform tran = obj.transform.Find("center").transform;
		tran.parent = MonoInstance<GlobeMenu>.instance.gunShopPos.transform;
		obj.transform.parent = tran;
		tran.localPosition = Vector3.zero;
		tran.localRotation = Quaternion.Euler(0,270f,0);
		tran.localScale = new Vector3(1.5f,1.5f,1.5f);
		tran.gameObject.SetActiveRecursively(false);
		return tran.gameObject;
	}
	
	/// <summary>
	/// Same rearrangement as changeObjectShop, but onto the main-screen anchor at scale 2 and left
	/// active.
	/// </summary>
	public GameObject changeObjectMain(GameObject obj){
		if(obj.transform.Find("center") == null) return obj;
		Transform tran = obj.transform.Find("center").transform;
		tran.parent = MonoInstance<GlobeMenu>.instance.gunPos.transform;
		obj.transform.parent = tran;
		tran.localPosition = Vector3.zero;
		tran.localRotation = Quaternion.Euler(0,270f,0);
		tran.localScale = new Vector3(2,2,2);
		return tran.gameObject;
	}
	
}
