// Tests of the menu's start: first launch, the loading scene and the first screen.
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchOpensTheFirstScreenThenTheMainScreen()
	{
		Launch.Fresh();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Host.Find("dialogFirst").activeInHierarchy);
		Launch.ToMain();
		Assert.Equal(10, GameData.GetLifeNum());
		Assert.True(Launch.Shows("labelName: \"" + Globedata.gunname[Globedata.gunNum] + "\""));
		Launch.NoErrors();
	}
}
