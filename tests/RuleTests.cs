// Tests of the rules the game rests on: energy, gun stats, the wheel, the daily calendar, combine, task locks,
// victory stars, the combo, the score label, MyQueue, Utils' parsers and formats, and the level file round trip.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	static string Ticks(double secondsAgo)
	{
		return DateTime.Now.AddSeconds(-secondsAgo).Ticks.ToString();
	}

	[Fact]
	public void LevelStartUsesEnergyOnlyOutsideTheFreePlayWindow()
	{
		// 31 minutes from the first launch, past the 30 of free play: a level start uses one.
		Launch.Fresh();
		PlayerPrefs.SetString("firstDate", Ticks(31 * 60));
		Launch.Restart();
		GameData.SetFillTime();
		Assert.Equal(9, GameData.GetLifeNum());
		Assert.InRange(GameData.GetFillTime(), 599, 600);
		for (int i = 0; i < 12; i++) {
			GameData.SetFillTime();
		}
		Assert.Equal(0, GameData.GetLifeNum());
		GameData.RecoverFillTime();
		Assert.Equal(10, GameData.GetLifeNum());
		Assert.Equal(0, GameData.GetFillTime());
	}

	[Fact]
	public void EnergyComesBackOneEachIntervalUpToTen()
	{
		Launch.Fresh();
		// saved energy, seconds since its timer started, energy now, seconds to the next point
		var cases = new (int saved, double ago, int life, int next)[] {
			(0, 0.2, 0, 600), (0, 599.5, 0, 1), (0, 600.2, 1, 600), (5, 1210.2, 7, 590), (9, 600.2, 10, 0), (3, 36000, 10, 0),
		};
		foreach (var c in cases) {
			PlayerPrefs.SetInt("powerNum", c.saved);
			PlayerPrefs.SetString("fillTime", Ticks(c.ago));
			Assert.Equal(c.life, GameData.GetLifeNum());
			Assert.Equal(c.next, GameData.GetFillTime());
		}
	}

	[Fact]
	public void GunStatsFollowTheUpgradeLevelAndNextIsMinusOneWhenMaxed()
	{
		Launch.Fresh();
		// gun 1 (Carbine) in gunInfo.txt: level, atk, reload, stability, accuracy, bullet and the next of each
		var rows = new (int level, int atk, int atkN, float rel, float relN, int sta, int staN, int acc, int accN, int bul, int bulN)[] {
			(-1, 50, 55, 2.4f, 2.3f, 150, 160, 300, 305, 30, 33),
			(0, 55, 60, 2.3f, 2.2f, 160, 170, 305, 310, 33, 36),
			(8, 95, 100, 1.5f, 1.4f, 240, 250, 345, 350, 57, 60),
			(9, 100, -1, 1.4f, -1f, 250, -1, 350, -1, 60, -1),
		};
		foreach (var r in rows) {
			foreach (string stat in new[] { "atk", "reload", "stability", "accuracy", "bullet" }) {
				PlayerPrefs.SetInt(stat + "1", r.level);
			}
			Assert.Equal((r.atk, r.atkN), (GameData.GetGunAtk(1), GameData.GetGunAtkNext(1)));
			Assert.Equal((r.rel, r.relN), (GameData.GetGunReload(1), GameData.GetGunReloadNext(1)));
			Assert.Equal((r.sta, r.staN), (GameData.GetGunStability(1), GameData.GetGunStabilityNext(1)));
			Assert.Equal((r.acc, r.accN), (GameData.GetGunAccuracy(1), GameData.GetGunAccuracyNext(1)));
			Assert.Equal((r.bul, r.bulN), (GameData.GetGunBullet(1), GameData.GetGunBulletNext(1)));
		}
	}

	[Theory]
	[InlineData(1, 3, 64, "3", 0, 65)]		// the second spin costs 3 gems; the meter fills
	[InlineData(8, 14, 0, "15", 14, 0)]		// the price stops at 15; too few gems: no spin
	public void WheelPriceAndLuckMeter(int spins, int gems, int luck, string price, int gemsAfter, int luckAfter)
	{
		Launch.Fresh();
		PlayerPrefs.SetInt("rewardNum", spins);
		PlayerPrefs.SetInt("gem", gems);
		PlayerPrefs.SetInt("rewardLuck", luck);
		PlayerPrefs.SetString("rewardTime", DateTime.Now.Date.Ticks.ToString());
		Launch.Restart();
		Launch.ToMain();
		Assert.True(Host.Click("buttonReward"));
		Assert.Equal(price, Launch.Label("dialogReward/labelGem"));
		Assert.Equal(luck / 65f, Host.Find("dialogReward/luckNum").GetComponent<UISprite>().fillAmount, 3);
		Assert.True(Host.Click("buttonGetRoll"));
		Host.Wait(10);
		bool spun = gemsAfter != gems;
		Assert.Equal(gemsAfter, GameData.GetGameData(DataName.gem, -1));
		Assert.Equal(spun ? spins + 1 : spins, GameData.GetGameData(DataName.rewardNum, -1));
		Assert.Equal(luckAfter, GameData.GetGameData(DataName.rewardLuck, -1));
		Assert.Equal(luckAfter / 65f, Host.Find("dialogReward/luckNum").GetComponent<UISprite>().fillAmount, 3);
		Assert.Equal(!spun, Launch.Shows("Lack of gems"));
		Launch.NoErrors();
	}

	[Fact]
	public void DailyCalendarOffersOneDayAtATimeAndWrapsAfterSeven()
	{
		Launch.Fresh();
		Launch.ToMain();
		DateTime first = new DateTime(2030, 1, 1, 12, 0, 0);
		// what each day of the week gives: coins, gems, a gun
		int[] money = { 1000, 0, 0, 2000, 0, 3000, 0, 1000 };
		int[] gems = { 0, 7, 0, 0, 10, 0, 0, 0 };
		string[] gun = { null, null, "gun9", null, null, null, "gun24", null };
		for (int d = 0; d < 8; d++) {
			AndroidActivity.clock = first.AddDays(d).AddHours(d % 2 == 0 ? 11 : -11);
			Assert.Equal(d % 7, Platform.GetBonusDayCount());
			Assert.True(Host.Click("buttonDate"));
			Assert.Equal("Claim", Launch.Label("dialogDaily/buttonGet/Label"));
			int m = GameData.GetGameData(DataName.money, 0), g = GameData.GetGameData(DataName.gem, 0);
			Assert.True(Host.Click("dialogDaily/buttonGet"));
			Assert.Equal(-1, Platform.GetBonusDayCount());
			Assert.Equal("Claimed", Launch.Label("dialogDaily/buttonGet/Label"));
			Assert.Equal(m + money[d], GameData.GetGameData(DataName.money, 0));
			Assert.Equal(g + gems[d], GameData.GetGameData(DataName.gem, 0));
			if (gun[d] != null) {
				Assert.Equal(1, GameData.GetGameData(gun[d], 0));
			}
			// days claimed so far this week show as claimed
			Assert.Equal("ui_setting_qt04", Host.Find("dialogDaily/bg" + d % 7).GetComponent<UISprite>().spriteName);
			Assert.True(Host.Click("dialogDaily/buttonClose"));
		}
		// a new week: the guns given last week are owned, so their days give gems
		Assert.Equal(0, GameData.GetGameData(DataName.dailyGun1, -1));
		Assert.Equal(0, GameData.GetGameData(DataName.dailyGun2, -1));
		Launch.NoErrors();
	}

	[Theory]
	[InlineData(1, 2, 1, 2900)]	// gun 9's last part one short
	[InlineData(1, 2, 2, 2899)]	// its coins one short
	public void CombineNeedsEveryPartAndTheCoins(int p1, int p2, int p3, int money)
	{
		Launch.With(("money", money), ("propsNum4001", p1), ("propsNum4002", p2), ("propsNum4003", p3));
		Launch.ToMain();
		Assert.True(Host.Click("buttonShop"));
		Assert.True(Host.Click("buttonGunRight"));
		Assert.True(Host.Click("buttonGunRight"));
		Assert.Equal(9, MonoInstance<GlobeMenu>.instance.gunNum);
		Assert.True(Host.Click("buttonCombine"));
		Assert.True(Host.Click("buttonInterCombine"));
		Assert.Equal(0, GameData.GetGameData("gun9", 0));
		Assert.Equal(new[] { p1, p2, p3, money }, new[] { "propsNum4001", "propsNum4002", "propsNum4003", "money" }.Select(Launch.Saved));
		Launch.NoErrors();
	}

	// The tasks of the chapter shown that can be chosen; none when the chapter is locked.
	static int OpenTasks()
	{
		if (Host.Find("chapLock").activeInHierarchy) {
			return 0;
		}
		return Enumerable.Range(1, 10).Count(i => !Host.Find("buttonTask" + i + "/suo").activeSelf);
	}

	[Theory]
	[InlineData(10, 1, "buttonTaskChapterRight", 0)]	// a chapter's last task: all ten open, the next chapter locked
	[InlineData(60, 6, "buttonTaskChapterLeft", 10)]	// the last chapter: no arrow further right
	public void TasksUnlockUpToTheSavedLevel(int saved, int chapter, string arrow, int openNext)
	{
		Launch.With(("levelNum", saved));
		Launch.ToMain();
		Assert.True(Host.Click("buttonTaskMode"));
		Assert.Equal(chapter, MonoInstance<GlobeMenu>.instance.chapterNum);
		Assert.Equal(10, MonoInstance<GlobeMenu>.instance.taskNum);
		Assert.Equal(10, OpenTasks());
		Assert.Equal(chapter < 6, Host.Find("buttonTaskChapterRight").activeInHierarchy);
		Assert.True(Host.Click(arrow));
		Assert.Equal(openNext, OpenTasks());
		if (openNext == 0) {
			Assert.Equal("complete task " + chapter + "-10 to unlock this chapter", Launch.Label("chapLock/Label"));
		}
		Launch.NoErrors();
	}

	[Theory]
	[InlineData(1, 5, 0, 3, 3)]		// level 5's side goals: at least 1 headshot, at most 5 missed; both met
	[InlineData(0, 6, 3, 1, 3)]		// only the main goal; the best count saved stays
	public void VictoryStarsAddOneForEachSideGoalMet(int headshots, int missed, int before, int stars, int saved)
	{
		Launch.Play(5, ("levelStar5", before));
		GlobeScript level = GlobeScript.instance;
		level.starNum = 1;
		level.extra[1] = headshots;
		level.extra[4] = missed;
		level.UIplay.GameOver(true);
		Host.Wait(1);
		Assert.Equal(stars, level.UIplay.uiGetter.dialogVictory.GetComponent<DialogVictory>().starNum);
		Assert.Equal(saved, GameData.GetGameData("levelStar5", 0));
		Launch.NoErrors();
	}

	[Fact]
	public void ComboMultipliesGainsOnlyAndGrowsWithQuickKills()
	{
		Launch.Play(5);
		GlobeScript level = GlobeScript.instance;
		UIPlaying ui = level.UIplay;
		// at combo 9, 25 points become 30, and 60 with double score
		level.payProps.isDouble = true;
		ui.setScore(0);
		level.combNum = 9;
		ui.addScore(25);
		Assert.Equal(60, ui.getScore());
		// a loss is neither multiplied nor doubled
		ui.addScore(-20);
		Assert.Equal(40, ui.getScore());
		level.payProps.isDouble = false;

		// kills: one long after the last starts the count at 1, one within combTime[count] raises it
		Host.Wait(3);
		level.combNum = 0;
		float[] since = { 100, 9.9f };
		int[] count = { 1, 2 };
		for (int i = 0; i < 2; i++) {
			Target target = level.targetarry[i + 1].GetComponent<Target>();
			level.combNumTime = since[i];
			for (int shot = 0; shot < 20 && !target.isDead(); shot++) {
				target.addblood(true);
			}
			Assert.True(target.isDead());
			Assert.Equal(count[i], level.combNum);
		}
		Launch.NoErrors();
	}

	[Fact]
	public void ScoreLabelIsPaddedToSixDigits()
	{
		Launch.Play(5);
		UIPlaying ui = GlobeScript.instance.UIplay;
		var shown = new (int score, string text)[] {
			(9, "000009"), (99, "000099"), (999, "000999"), (9999, "009999"), (99999, "099999"), (1234567, "1234567"), (-5, "000000"),
		};
		foreach (var s in shown) {
			ui.setScore(s.score);
			Assert.Equal(s.text, Launch.Label("labelScore"));
			Assert.Equal(s.score, GlobeScript.instance.extra[5]);
		}
	}

	[Fact]
	public void MyQueueWrapsAroundItsCapacity()
	{
		MyQueue<int> q = new MyQueue<int>(3);
		Assert.True(q.isEmpty());
		q.push(1);
		q.push(2);
		q.push(3);
		Assert.Equal(1, q.top());
		q.pop();
		q.push(4);
		Assert.Equal(2, q.top());
		q.pop();
		q.pop();
		Assert.Equal(4, q.top());
		Assert.False(q.isEmpty());
		q.pop();
		Assert.True(q.isEmpty());
		q.push(5);
		Assert.Equal(5, q.top());
	}

	[Theory]
	[InlineData(159, "02:39", "00:02:39")]			// each part under ten but the seconds
	[InlineData(36605, "610:05", "10:10:05")]		// past ten hours, ten minutes over, five seconds
	public void TimesShowAsMinutesAndSecondsOrHoursMinutesAndSeconds(int seconds, string fill, string spe)
	{
		Assert.Equal(fill, Utils.getFillTime(seconds));
		Assert.Equal(spe, Utils.getSpeTime(seconds));
	}

	[Fact]
	public void UtilsParsersReadTheDataFormats()
	{
		// the number in a name from an index
		Assert.Equal(12, Utils.getnum(7, "qibazi_12a3"));
		Assert.Equal(60, Utils.getnum(5, "level60"));
		// a vector as Vector3 prints it
		Assert.Equal(new Vector3(-4f, 0.5f, 15f), Utils.getVector("(-4.0, 0.5, 15.0)"));
		// table cells: one number, a list, decimals, text
		int n;
		Utils.mySplit("-1", out n);
		Assert.Equal(-1, n);
		int[] list;
		Utils.mySplit("4001,4002,4003", out list);
		Assert.Equal(new[] { 4001, 4002, 4003 }, list);
		float[] f;
		Utils.mySplit("2.3,0.15,1", out f);
		Assert.Equal(new[] { 2.3f, 0.15f, 1f }, f);
		float one;
		Utils.mySplit("0.15", out one);
		Assert.Equal(0.15f, one);
	}

	[Fact]
	public void MapWritesTheLevelFileThatGlobeScriptReads()
	{
		Launch.With(("levelNum", 12));
		// the game's data with one target of level 12 moved off the grid
		string resources = Player.resourcesFolder, moved = Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories)) {
			string copy = moved + file.Substring(resources.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		string level12 = Path.Combine(moved, "level", "level12.txt");
		File.WriteAllText(level12, File.ReadAllText(level12).Replace("(4.0, 0.0, 58.0)", "(4.25, 0.0, 58.0)"));
		Player.resourcesFolder = moved;
		string written = Host.Export(12);
		Assert.Equal(File.ReadAllText(level12), File.ReadAllText(written));
		// level 12 starts from the file Map wrote
		Assert.True(Host.Click("buttonTaskMode"));
		Assert.True(Host.Click("buttonTaskPlay"));
		Player.resourcesFolder = Path.GetDirectoryName(Path.GetDirectoryName(written));
		try {
			Assert.True(Host.Click("ButtonPlay"));
		} finally {
			Player.resourcesFolder = resources;
		}
		GlobeScript level = GlobeScript.instance;
		Assert.Equal(12, Globedata.levelNum);
		Assert.Equal(9, level.tarall);
		Assert.Equal(3, level.waveall);
		Assert.Equal(new[] { 3, 3, 3 }, level.wavearry.Skip(1).Take(3));
		Assert.Equal(new Vector3(0, 0, 40), level.camroad[3]);
		Target patrol = level.targetarry[7].GetComponent<Target>();
		Assert.Equal(3, patrol.getWave());
		Assert.Equal(new[] { new Vector3(-4, 0, 55), new Vector3(-1, 0, 55), new Vector3(-1, 0, 52) }, patrol.way);
		Assert.Equal(new Vector3(4.25f, 0, 58), level.targetarry[9].transform.position);
		Launch.NoErrors();
	}
}
