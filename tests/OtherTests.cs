// Tests of the gun download and cache, and of the scene-placed components.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests
{
	[Fact]
	public void GunOutsideTheBuildIsDownloadedOnceThenServedFromTheCache()
	{
		Launch.With(("gun34", 1), ("levelNum", 4));
		Launch.ToMain();
		// A copy of the download holder, as a scene may hold one, leaves and the first stays registered.
		CachingLoadExample holder = DontDestroyObject<CachingLoadExample>.instance;
		Object.Destroy(Object.Instantiate(holder.gameObject));
		Host.Wait(0.1f);
		Assert.Same(holder, DontDestroyObject<CachingLoadExample>.instance);
		// A build that ships without gun 34: its model comes from the asset server.
		Globedata.gunInNum = Globedata.gunInNum.Where(g => g != 34).ToArray();
		string bundle = Path.Combine(UnityEngine.Player.assetServerFolder, "gun34.unity3d");
		File.Move(bundle, bundle + ".off");
		Assert.True(Host.Click("buttonTaskMode"));
		Assert.True(Host.Click("buttonTaskPlay"));
		for (int i = 0; i < 5; i++) {
			Host.Click("buttonGunRight");
		}
		Assert.True(Launch.Shows("labelGunName: \"Storm Rifle\""));
		// Server unreachable: the download overlay stays and the player is told.
		Assert.True(Launch.Active("spriteDownload"));
		Assert.Contains("internalShowNotNetwork()", AndroidActivity.calls);
		Assert.False(Launch.Active("gunShopPos/gun34(Clone)"));
		// Back online: showing it again downloads it.
		File.Move(bundle + ".off", bundle);
		Host.Click("buttonGunLeft");
		Host.Click("buttonGunRight");
		Assert.True(Launch.Active("gunShopPos/gun34(Clone)"));
		Assert.False(Launch.Active("spriteDownload"));
		// Offline again: the cache serves it, in the shop and in the level.
		File.Delete(bundle);
		Host.Click("buttonGunLeft");
		Host.Click("buttonGunRight");
		Assert.True(Launch.Active("gunShopPos/gun34(Clone)"));
		Assert.False(Launch.Active("spriteDownload"));
		Assert.True(Host.Click("buttonBuy"));
		Assert.Equal(34, PlayerPrefs.GetInt("gunUseId"));
		Assert.True(Host.Click("ButtonPlay"));
		Assert.Equal("main0", Application.loadedLevelName);
		Assert.True(Launch.Active("weapon/gun34(Clone)(Clone)"));
		Launch.NoErrors();
	}

	[Fact]
	public void SceneComponentsTurnScrollFollowFlickerAndSound()
	{
		Launch.With(("levelNum", 5));
		Launch.ToMain();
		// Rot: the daily reward's light turns 30 degrees a second.
		Assert.True(Host.Click("buttonDate"));
		Transform light = Host.Find("lightBg").transform;
		float angle = light.eulerAngles.z;
		Host.Wait(1);
		Assert.Equal(30, Mathf.Repeat(light.eulerAngles.z - angle, 360), 1);
		Host.Click("buttonClose");
		Assert.True(Host.Click("buttonTaskMode"));
		Assert.True(Host.Click("buttonTaskPlay"));
		Assert.True(Host.Click("ButtonPlay"));
		// AudioManager: the carbine's rapid-fire sound plays while fire is held.
		AudioSource rush = Host.Find("sounds13").GetComponent<AudioSource>();
		Host.Press("buttonFire");
		Assert.True(rush.isPlaying);
		Host.Release("buttonFire");
		Assert.False(rush.isPlaying);
		// Ran sizes the muzzle flash at random, WFX_LightFlicker puts its light out after a flicker.
		Transform flash = Host.Find("weapon/shotfire1(Clone)").transform;
		Assert.InRange(flash.localScale.x, 0.3f, 0.7f);
		Assert.False(flash.Find("light").gameObject.activeSelf);
		Assert.False(flash.Find("light").GetComponent<Light>().enabled);
		// MySky scrolls the sky; Follow keeps it with the player, who walks on once wave 1 has timed out.
		GameObject sky = Host.Find("sky");
		float offset = sky.GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x;
		Vector3 apart = sky.transform.position - Host.Find("wave").transform.position;
		Host.Wait(28);
		Assert.Equal(offset + 0.28f, sky.GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x, 2);
		Assert.True(Host.Find("wave").transform.position.z > 19);
		Assert.Equal(apart, sky.transform.position - Host.Find("wave").transform.position);
		Launch.NoErrors();
	}
}
