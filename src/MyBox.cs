using UnityEngine;

/// <summary>
/// A crate that bursts when shot and gives one of the level's drops.
/// </summary>
public class MyBox : MonoBehaviour {
	public void getBox()
	{
		// The drop is saved at once; the victory screen lists what was picked up.
		int i = Random.Range(0, MonoInstance<GlobeScript>.instance.drop.Length);
		int id = MonoInstance<GlobeScript>.instance.drop[i];
		MonoInstance<GlobeScript>.instance.getDropNum[i]++;
		int num = GameData.GetGameData(DataName.propsNum + "" + id, 0);
		GameData.SetGameData(DataName.propsNum + "" + id, num + 1);
		MonoInstance<AudioManager>.instance.play(Sounds.getReward);
		Destroy(gameObject);
	}
}
