using UnityEngine;

/// <summary>
/// The held gun's animation state: playing while the gun reloads or the player walks.
/// </summary>
public class GunAnim : MonoBehaviour {
	private float reloadTime;
	private bool walkFlag;

	public void init()
	{
		reloadTime = 0;
		walkFlag = false;
	}

	public void showWalk()
	{
		walkFlag = true;
	}

	public void stopWalk()
	{
		walkFlag = false;
	}

	public void showBullet()
	{
		reloadTime = GameData.GetGunReload(MonoInstance<GlobeScript>.instance.gunnum);
	}

	public bool isPlay()
	{
		return walkFlag || reloadTime > 0;
	}

	void Update()
	{
		if (reloadTime > 0)
		{
			reloadTime -= Time.deltaTime;
		}
	}
}
