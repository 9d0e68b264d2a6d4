// Tests of the menu, driven through the host as a player does.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test launches the game on a save built from key/value pairs. Launch.Fresh uses none,
/// Launch.With uses the pairs given, and AtMain puts the caller's pairs after its defaults.
/// Launch.Restart launches again and keeps the save. Launch.ToMain goes from the first screen to
/// the main one. AndroidActivity.calls holds each platform call made, as text.
/// </summary>
public class MenuTests
{
	// The guides seen and free play over; the daily reward offered at the start is closed, then the main screen shows.
	static void AtMain(params (string key, object value)[] saved)
	{
		// The caller's pairs come after the defaults; the freeTime theory below passes only if a
		// later pair replaces an earlier one with the same key.
		Launch.With(new (string, object)[] { ("guide0", 1), ("guide1", 1), ("guide2", 1), ("freeTime", -1f) }.Concat(saved).ToArray());
		// Click's result is asserted, so the daily dialog must be up at launch for every test that
		// uses this helper.
		Assert.True(Host.Click("dialogDaily/buttonClose"));
		Launch.ToMain();
	}

	[Fact]
	public void FirstLaunchSavesDefaultsAndSettingsSwitchThemForTheNextLaunch()
	{
		Launch.Fresh();
		// An empty save is filled with first-launch values: guns 1, 2, 3 and 18 owned, and gunPre4
		// set to 18.
		Assert.Equal(1, Launch.Saved("isFirst"));
		Assert.All(new[] { 1, 2, 3, 18 }, gun => Assert.Equal(1, Launch.Saved("gun" + gun)));
		Assert.Equal(18, Launch.Saved("gunPre4"));
		// The default of 0 passed to GetFloat makes a missing freeTime key fail the check.
		Assert.Equal(600f, PlayerPrefs.GetFloat("freeTime", 0f));
		Assert.True(Globedata.musicFlag && Globedata.sfxFlag && Globedata.opflag && Globedata.notification);
		Assert.True(MonoInstance<GlobeMenu>.instance.music.isPlaying);
		Assert.True(Host.Click("ButtonSetting"));
		// music/Sprite shows while music is on; its going away shows that the switch turned off.
		Assert.True(Launch.Active("dialogSetting/music/Sprite"));
		Host.Click("dialogSetting/music");
		Host.Click("dialogSetting/sfx");
		Host.Click("dialogSetting/notification");
		// This device has no gyro: tilt control is refused.
		Host.Click("dialogSetting/right");
		Assert.Contains("internalShowNotSupport()", AndroidActivity.calls);
		Assert.False(Launch.Active("dialogSetting/music/Sprite"));
		Assert.False(MonoInstance<GlobeMenu>.instance.music.isPlaying);
		// music, sfx and notification are saved as 0, while operation stays 1 because tilt control
		// was refused.
		Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { "music", "sfx", "notification", "operation" }.Select(Launch.Saved));
		Host.Click("dialogSetting/close");
		Assert.False(Launch.Active("dialogSetting"));
		Launch.Restart();
		// After the relaunch the flags are read back from the save: music stays off, and no
		// internalSetNotification call is recorded.
		Assert.False(Globedata.musicFlag || Globedata.sfxFlag || Globedata.notification);
		Assert.True(Globedata.opflag);
		Assert.False(MonoInstance<GlobeMenu>.instance.music.isPlaying);
		Assert.DoesNotContain(AndroidActivity.calls, c => c.StartsWith("internalSetNotification"));
		Launch.NoErrors();
	}

	[Theory]
	[InlineData(1, "Carbine")]
	[InlineData(2, "Chapter 1")]
	[InlineData(3, "Special")]
	[InlineData(4, "Gun Shop")]
	public void LoadingSceneOpensTheMenuOnTheScreenAskedFor(int next, string title)
	{
		Launch.Fresh();
		// Globedata.nextScene, set before loading, picks the menu screen: 1 gives the main screen
		// titled with the gun's name, 2 the task list, 3 Special and 4 the gun shop.
		Globedata.nextScene = next;
		Application.LoadLevel("loading");
		// One frame passes, so the loading label shows before any time goes by.
		Player.Step();
		Assert.True(Launch.Shows("labelLoading: \"Loading...\""));
		Host.Wait(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(title, Launch.Label("labelName"));
		// The menu opens straight on the screen asked for, without the first screen's dialog.
		Assert.False(Launch.Active("dialogFirst"));
		Launch.NoErrors();
	}

	[Fact]
	public void FirstScreenOffersDailyRewardMoreGamesAndIsWhereBackLeadsFromMain()
	{
		// Only guide0 is marked seen, and no freeTime is set.
		Launch.With(("guide0", 1));
		Assert.Contains("internalShowFullScreenSmall()", AndroidActivity.calls);
		Assert.True(Launch.Active("dialogFirst") && Launch.Active("dialogDaily"));
		Host.Click("dialogDaily/buttonClose");
		// redPoint marks More Games until it is tapped; the tap saves moreGames as 1, and the mark
		// stays hidden after a relaunch.
		Assert.True(Launch.Active("redPoint"));
		Assert.True(Host.Click("ButtonMoreGames"));
		Assert.Contains("internalMoreGames()", AndroidActivity.calls);
		Assert.Equal(1, Launch.Saved("moreGames"));
		Assert.False(Launch.Active("redPoint"));
		Assert.True(Host.Click("ButtonRate"));
		Assert.Contains("internalRating()", AndroidActivity.calls);
		Launch.ToMain();
		Assert.True(Launch.Active("ContainerMain"));
		// Back from the main screen returns to dialogFirst and hides ContainerMain.
		Host.Click("buttonBack");
		Assert.True(Launch.Active("dialogFirst"));
		Assert.False(Launch.Active("ContainerMain"));
		Launch.Restart();
		Assert.False(Launch.Active("redPoint"));
		Launch.NoErrors();
	}

	[Fact]
	public void MainScreenShowsGunStatsEnergyCyclesOwnedGunsAndEnlargesTheGun()
	{
		AtMain(("atk1", 2), ("powerNum", 7));
		// 65 is the first gun's attack at atk1 level 2; the Pistol shows 70.
		Assert.Equal("65", Launch.Label("labelGunInfo0"));
		// Counts which of spritePower0 to spritePower9 are active: one for each point of energy.
		Assert.Equal(7, Enumerable.Range(0, 10).Count(i => Launch.Active("spritePower" + i)));
		// The refill timer starts at 10:00; the pattern also accepts 09:50 to 09:59, allowing up
		// to ten seconds to pass first.
		Assert.Matches("^(10:00|09:5[0-9])$", Launch.Label("labelPowerTime"));
		Assert.False(Launch.Active("mainGunLeft"));
		Assert.True(Host.Click("mainGunRight"));
		Assert.Equal("Pistol", Launch.Label("labelName"));
		Assert.Equal("70", Launch.Label("labelGunInfo0"));
		Assert.Equal(2, Launch.Saved("gunUseId"));
		Assert.True(Launch.Active("mainGunLeft"));
		// gunPos toggles the enlarged gun: spriteFire shows and ContainerMain hides, and a second
		// tap restores both.
		Assert.True(Host.Click("gunPos"));
		Assert.True(Launch.Active("spriteFire"));
		Assert.False(Launch.Active("ContainerMain"));
		Host.Click("gunPos");
		Assert.False(Launch.Active("spriteFire"));
		Assert.True(Launch.Active("ContainerMain") && Launch.Active("mainGunLeft"));
		Launch.Restart();
		// After the relaunch Globedata.gunNum is read back from the saved choice.
		Assert.Equal(2, Globedata.gunNum);
		Launch.NoErrors();
	}

	[Fact]
	public void TaskScreenShowsChaptersLocksGoalsAndStars()
	{
		// levelNum 12 opens the list on chapter 2 with task 2 open and task 3 locked, so task 2
		// there stands for level 12. Its 2 saved stars light spriteStar1 but not spriteStar2.
		AtMain(("levelNum", 12), ("levelStar12", 2));
		Host.Click("buttonTaskMode");
		Assert.Equal("Chapter 2", Launch.Label("labelName"));
		Assert.False(Launch.Active("buttonTask2/suo"));
		Assert.True(Launch.Active("buttonTask3/suo"));
		Assert.Equal("Shoot down the target,\nAchieve 450 score.", Launch.Label("labelTaskAim0"));
		Assert.True(Launch.Active("spriteStar1/Sprite"));
		Assert.False(Launch.Active("spriteStar2/Sprite"));
		// A locked task can't be chosen.
		Host.Click("buttonTask5");
		// buttonTask5 is locked, so the goal text stays that of the task already chosen.
		Assert.Equal("Shoot down the target,\nAchieve 450 score.", Launch.Label("labelTaskAim0"));
		Host.Click("buttonTaskChapterRight");
		Assert.Equal("Chapter 3", Launch.Label("labelName"));
		Assert.Equal("complete task 2-10 to unlock this chapter", Launch.Label("chapLock/Label"));
		Host.Click("buttonTaskChapterLeft");
		Host.Click("buttonTaskChapterLeft");
		Assert.Equal("Chapter 1", Launch.Label("labelName"));
		// Every task of Chapter 1 is open at levelNum 12, task 10 included.
		Assert.False(Launch.Active("buttonTask10/suo"));
		Host.Click("buttonTask4");
		Assert.Equal("Rescue 1 hostages.\n", Launch.Label("labelTaskAim0"));
		Host.Click("buttonTask10");
		Assert.Equal("Find out and defeat the\n Boss.", Launch.Label("labelTaskAim0"));
		// Task 1 takes pistols only.
		Host.Click("buttonTask1");
		Assert.True(Host.Click("buttonTaskPlay"));
		Assert.Equal("Pistol", Launch.Label("labelGunName"));
		Launch.NoErrors();
	}

	/// <summary>
	/// freeTime 600 leaves energy at 10 when the level starts, while -1 takes one point and leaves
	/// 9.
	/// </summary>
	[Theory]
	[InlineData(600f, 10)]
	[InlineData(-1f, 9)]
	public void PlayLoadsTheTaskWithAGunOfItsTypeAndUsesEnergyOutsideFreePlay(float freeTime, int energy)
	{
		AtMain(("freeTime", freeTime), ("levelNum", 3));
		Host.Click("buttonTaskMode");
		// Play on the task list opens the gun shop first; ButtonPlay there loads the level.
		Host.Click("buttonTaskPlay");
		Assert.Equal("Gun Shop", Launch.Label("labelName"));
		// Task 3 takes pistols or shotguns: the last pistol chosen is picked.
		Assert.Equal("Pistol", Launch.Label("labelGunName"));
		Assert.True(Host.Click("ButtonPlay"));
		// The scene name is main followed by Globedata.levelSceneNum for level 3.
		Assert.Equal("main" + Globedata.levelSceneNum[3], Application.loadedLevelName);
		Assert.Equal(3, Globedata.levelNum);
		Assert.False(Globedata.isSpeGame);
		Assert.Equal(2, Launch.Saved("gunUseId"));
		Assert.Equal(energy, GameData.GetLifeNum());
	}

	[Fact]
	public void GunShopBrowsesBuysWithCoinsOrGemsAndSelectsOwnedGuns()
	{
		AtMain(("money", 3000), ("gem", 100));
		Host.Click("buttonShop");
		Assert.Equal("Gun Shop", Launch.Label("labelName"));
		Assert.Equal("Selected", Launch.Label("buttonBuy/Label"));
		Host.Click("buttonGunRight");
		Assert.Equal("Scout Rifle", Launch.Label("labelGunName"));
		Assert.Equal("Buy", Launch.Label("buttonBuy/Label"));
		Assert.Equal("2500", Launch.Label("labelGunPrice"));
		// Buying leaves 3000 - 2500 = 500 coins, saves gun4 as owned and selects it.
		Host.Click("buttonBuy");
		Assert.Equal("Selected", Launch.Label("buttonBuy/Label"));
		Assert.Equal("500", Launch.Label("labelMoney"));
		Assert.Equal(new[] { 500, 1, 4 }, new[] { "money", "gun4", "gunUseId" }.Select(Launch.Saved));
		Host.Click("buttonGunSwitchLeft");
		Assert.Equal("Pistol", Launch.Label("labelGunName"));
		Assert.Equal("Select", Launch.Label("buttonBuy/Label"));
		// An owned gun shows Select; tapping it saves gunUseId 2 and costs nothing.
		Host.Click("buttonBuy");
		Assert.Equal(2, Launch.Saved("gunUseId"));
		// Hand Cannon is priced in gems.
		Host.Click("buttonGunRight");
		Host.Click("buttonGunRight");
		Host.Click("buttonGunRight");
		Assert.Equal("Hand Cannon", Launch.Label("labelGunName"));
		Assert.True(Launch.Shows("Sprite [zuanshi]"));
		Host.Click("buttonBuy");
		// The Hand Cannon takes all 100 gems and leaves the 500 coins untouched.
		Assert.Equal(new[] { 0, 1, 8, 500 }, new[] { "gem", "gun8", "gunUseId", "money" }.Select(Launch.Saved));
		// The bottom bar's Money opens the money shop, and back returns to the gun shop.
		Assert.True(Host.Click("buttonMoney"));
		Assert.Equal("Money Shop", Launch.Label("labelName"));
		Host.Click("buttonBack");
		Assert.Equal("Gun Shop", Launch.Label("labelName"));
		Launch.NoErrors();
	}

	[Fact]
	public void UpgradesCostCoinsRaiseTheStatAndStopAtMax()
	{
		AtMain(("money", 1000), ("atk1", 8));
		Host.Click("buttonShop");
		// The reload stat's text is kept so its change after the upgrade can be seen.
		string reload = Launch.Label("labelShopGunInfo1");
		// buttonGunAdd2 upgrades the stat shown at index 1, for 50 coins; buttonGunAdd1 upgrades
		// index 0.
		Assert.Equal("50", Launch.Label("labelGunInfoPrice1"));
		Host.Click("buttonGunAdd2");
		// reload1 is now stored as 0; the default of -1 would mean the key was never written.
		Assert.Equal(0, PlayerPrefs.GetInt("reload1", -1));
		Assert.Equal(950, Launch.Saved("money"));
		Assert.NotEqual(reload, Launch.Label("labelShopGunInfo1"));
		// atk1 goes from 8 to 9 for 500 coins (950 - 500 = 450), which reaches the top.
		Host.Click("buttonGunAdd1");
		Assert.Equal(9, Launch.Saved("atk1"));
		Assert.Equal("450", Launch.Label("labelMoney"));
		Assert.Equal("100", Launch.Label("labelShopGunInfo0"));
		// At the top the add button hides and labelMax0 shows.
		Assert.False(Launch.Active("buttonGunAdd1"));
		Assert.True(Launch.Active("labelMax0"));
		Launch.NoErrors();
	}

	[Fact]
	public void CombineMakesTheGunOnlyFromEnoughPartsAndBackLeavesTheShop()
	{
		AtMain(("money", 5000), ("propsNum4001", 1), ("propsNum4002", 1), ("propsNum4003", 2), ("propsNum4004", 2));
		Host.Click("buttonShop");
		Host.Click("buttonGunRight");
		Host.Click("buttonCombine");
		Assert.Equal("Combine", Launch.Label("labelName"));
		Assert.Equal("Scout Rifle", Launch.Label("dialogCombine/labelGunName"));
		// The Scout Rifle needs 2 parts, counted here as 2/2, and 2400 coins.
		Assert.Equal("2/2", Launch.Label("labelNumInfo4"));
		Assert.Equal("2400", Launch.Label("labelNumInfo5"));
		Host.Click("buttonInterCombine");
		Assert.Equal(1, Launch.Saved("gun4"));
		// Combining leaves 5000 - 2400 = 2600 coins and none of the parts.
		Assert.Equal("2600", Launch.Label("labelMoney"));
		Assert.Equal("0/2", Launch.Label("labelNumInfo4"));
		// A second tap finds too few parts and takes nothing.
		Host.Click("buttonInterCombine");
		// The part counted by labelNumInfo4 is propsNum4003; it stays at 0 and the money is
		// unchanged.
		Assert.Equal(new[] { 0, 2600 }, new[] { "propsNum4003", "money" }.Select(Launch.Saved));
		// Back goes to the main screen, the shop's buttons gone.
		Host.Key("escape");
		// The back key goes to the main screen, titled with the gun's name.
		Assert.Equal("Carbine", Launch.Label("labelName"));
		Assert.True(Launch.Active("buttonTaskMode"));
		Assert.False(Launch.Active("buttonBuy") || Launch.Active("buttonCombine"));
		Launch.NoErrors();
	}

	[Fact]
	public void ItemShopSellsBoostersForGems()
	{
		AtMain(("gem", 10));
		Host.Click("buttonShop");
		Host.Click("buttonItem");
		Assert.Equal("Item Shop", Launch.Label("labelName"));
		Assert.Equal("X0", Launch.Label("itemNum0"));
		Host.Click("ButtonItem0");
		// ButtonItem0 costs 7 gems (10 - 7 = 3) and adds one propsNum4001.
		Assert.Equal("X1", Launch.Label("itemNum0"));
		Assert.Equal("3", Launch.Label("labelGem"));
		Assert.Equal(new[] { 3, 1 }, new[] { "gem", "propsNum4001" }.Select(Launch.Saved));
		Host.Click("ButtonItem1");
		Assert.Equal("Lack of gems", Launch.Label("dialogWindows/labelName"));
		// With 3 gems, ButtonItem1 gives Lack of gems and leaves propsNum4002 at 0.
		Assert.Equal(0, Launch.Saved("propsNum4002"));
		Launch.NoErrors();
	}

	[Fact]
	public void MoneyShopCreditsCoinsOnlyForAPaidPurchase()
	{
		AtMain();
		Host.Click("buttonAddMoney");
		Assert.Equal("Money Shop", Launch.Label("labelName"));
		Assert.Equal("5000", Launch.Label("ButtonBuyMoney0/number"));
		Host.Click("ButtonBuyMoney0");
		// The purchase request internalBuy(0) is made, but no coins come while AndroidActivity
		// reports it unpaid.
		Assert.Contains("internalBuy(0)", AndroidActivity.calls);
		Assert.Equal(0, Launch.Saved("money"));
		Assert.Equal("0", Launch.Label("labelMoney"));
		// Only the next request counts as paid, and it credits that pack's 5000 coins.
		AndroidActivity.markNextPurchasePaid();
		Host.Click("ButtonBuyMoney0");
		Assert.Equal(5000, Launch.Saved("money"));
		Assert.Equal("5000", Launch.Label("labelMoney"));
		Host.Click("ButtonGem");
		// ButtonGem switches the list to gem packs, the first of which gives 40.
		Assert.Equal("40", Launch.Label("ButtonBuyMoney0/number"));
		Host.Click("buttonBack");
		Assert.Equal("Carbine", Launch.Label("labelName"));
		Launch.NoErrors();
	}

	[Fact]
	public void LuckyWheelSpinsFreeOnceGivesTheTopPrizeWhenTheLuckMeterIsFullThenCostsGems()
	{
		// 2 gems, and rewardLuck at 65, which the test expects to be a full meter.
		AtMain(("gem", 2), ("rewardLuck", 65));
		Host.Click("buttonReward");
		Assert.Equal("Free", Launch.Label("labelGem"));
		Host.Click("buttonGetRoll");
		Host.Wait(10);
		Assert.Equal("Thundergod!", Launch.Label("GetNum"));
		// The free spin gives gun31, resets rewardLuck to 0 and counts one spin in rewardNum.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { "gun31", "rewardLuck", "rewardNum" }.Select(Launch.Saved));
		// The next spin now costs 3 gems, more than the 2 held, so it gives Lack of gems and
		// rewardNum stays 1.
		Assert.Equal("3", Launch.Label("dialogReward/labelGem"));
		Host.Click("dialogGet/ButtonGet");
		Assert.False(Launch.Active("dialogGet"));
		Host.Click("buttonGetRoll");
		Assert.Equal("Lack of gems", Launch.Label("dialogWindows/labelName"));
		Assert.Equal(1, Launch.Saved("rewardNum"));
		Launch.NoErrors();
	}

	[Fact]
	public void SaleOfferSellsBothGunsForGemsThenHides()
	{
		AtMain(("gem", 200));
		// The sale countdown starts at 23 or 24 hours.
		Assert.Matches("^2[34]:", Launch.Label("labelSaleTime"));
		Host.Click("buttonSale");
		Assert.True(Launch.Active("dialogSale"));
		Host.Click("dialogSale/buttonBuy");
		// Both guns go for 200 - 20 = 180 gems, and saleFlag is saved.
		Assert.Equal(new[] { 20, 1, 1, 1 }, new[] { "gem", "gun32", "gun33", "saleFlag" }.Select(Launch.Saved));
		Assert.Equal("Venom", Launch.Label("GetNum"));
		Host.Click("dialogGet/ButtonGet");
		// The popup names one gun per tap and closes after the last.
		Assert.Equal("Ratonarbiter", Launch.Label("GetNum"));
		Host.Click("dialogGet/ButtonGet");
		Assert.False(Launch.Active("dialogGet"));
		Assert.False(Launch.Active("buttonSale"));
		Launch.NoErrors();
	}

	[Fact]
	public void DailyRewardGivesEachDaysPrizeOncePerDay()
	{
		// With only guide0 seen, the daily dialog opens on the first screen.
		Launch.With(("guide0", 1), ("money", 0), ("gem", 0));
		Assert.Equal("Claim", Launch.Label("dialogDaily/buttonGet/Label"));
		Host.Click("dialogDaily/buttonGet");
		Assert.Equal(1000, Launch.Saved("money"));
		Assert.Equal("Claimed", Launch.Label("dialogDaily/buttonGet/Label"));
		// After the claim the button reads Claimed, and a second tap adds nothing.
		Host.Click("dialogDaily/buttonGet");
		Assert.Equal(1000, Launch.Saved("money"));
		Host.Click("dialogDaily/buttonClose");
		// AndroidActivity.clock is moved one day ahead, so the next claim counts as a new day.
		AndroidActivity.clock = DateTime.Now.AddDays(1);
		Launch.ToMain();
		Host.Click("buttonDate");
		Assert.Equal("Claim", Launch.Label("dialogDaily/buttonGet/Label"));
		Host.Click("dialogDaily/buttonGet");
		// Day two gives 7 gems, saved and shown.
		Assert.Equal(7, Launch.Saved("gem"));
		Assert.Equal("7", Launch.Label("labelGem"));
		Launch.NoErrors();
	}

	[Fact]
	public void SpecialModeGivesRewardSlotsResetsOncePerDayAndPlaysWithoutEnergy()
	{
		AtMain();
		Host.Click("buttonSpeMode");
		Assert.Contains("internalShowSpecial()", AndroidActivity.calls);
		// A save without special keeps the mode locked behind speLock.
		Assert.True(Launch.Active("speLock"));
		// Unlocked, at slot 3 (a reward), with the reset used on an earlier day.
		AtMain(("special", 1), ("speGameLevel", 3), ("speGameReset", 0), ("speGameTime", "0"));
		Host.Click("buttonSpeMode");
		Assert.Equal("Special", Launch.Label("labelName"));
		Assert.Equal("Reset Times: 1", Launch.Label("labelSpeReset"));
		// Slot 0 takes no tap at this stage; slot 2 pays Money or Gem and moves speGameLevel from
		// 3 to 4.
		Assert.False(Host.Click("buttonSpeGame0"));
		Host.Click("buttonSpeGame2");
		Assert.Matches("^(Money|Gem) ", Launch.Label("GetNum"));
		Assert.True(Launch.Saved("money") + Launch.Saved("gem") > 0);
		Assert.Equal(4, Launch.Saved("speGameLevel"));
		Host.Click("dialogGet/ButtonGet");
		Host.Click("buttonSpeReset");
		Assert.Equal("Do you want to reset progress?", Launch.Label("dialogWindows/labelText"));
		Host.Click("buttonYes");
		// Yes puts speGameLevel back to 1 and uses up the one reset.
		Assert.Equal(new[] { 1, 0 }, new[] { "speGameLevel", "speGameReset" }.Select(Launch.Saved));
		Assert.Equal("Reset Times: 0", Launch.Label("labelSpeReset"));
		Host.Click("buttonSpeReset");
		// A second reset finds none left.
		Assert.StartsWith("Out of reset chance", Launch.Label("dialogWindows/labelText"));
		Host.Click("buttonYes");
		Assert.True(Host.Click("buttonSpeGame0"));
		Assert.True(Host.Click("ButtonPlay"));
		Assert.Equal("main" + Globedata.levelSceneNum[18], Application.loadedLevelName);
		Assert.True(Globedata.isSpeGame);
		Assert.Equal(18, Globedata.levelNum);
		// Slot 0 plays level 18 without spending energy, which stays at 10.
		Assert.Equal(10, GameData.GetLifeNum());
	}

	[Fact]
	public void BackKeyClosesDialogsStepsBackAndAsksBeforeQuitting()
	{
		// No freeTime pair and the daily dialog left open, so the first back key press closes it.
		Launch.With(("guide0", 1), ("guide1", 1), ("guide2", 1));
		Host.Key("escape");
		Assert.False(Launch.Active("dialogDaily"));
		Host.Key("escape");
		// On the first screen the back key asks whether to quit.
		Assert.True(Launch.Active("dialogQuit"));
		Host.Click("dialogQuit/buttonNo");
		Assert.False(Launch.Active("dialogQuit"));
		Launch.ToMain();
		Host.Click("buttonShop");
		Host.Key("escape");
		Assert.Equal("Carbine", Launch.Label("labelName"));
		Assert.False(Launch.Active("buttonBuy"));
		Host.Key("escape");
		// From the shop, back goes to the main screen and then to the first screen.
		Assert.True(Launch.Active("dialogFirst"));
		Host.Key("escape");
		Host.Key("escape");
		// Two more presses open the quit question and close it again; a third opens it, and Yes
		// ends the run.
		Assert.False(Launch.Active("dialogQuit"));
		Host.Key("escape");
		Host.Click("dialogQuit/buttonYes");
		Assert.True(Host.Done);
		Assert.Contains("flurryLogEvent(17001)", AndroidActivity.calls);
		// Quitting records an event call and schedules reminder 1.
		Assert.Contains(AndroidActivity.calls, c => c.StartsWith("internalSetNotification(1, 1,"));
	}

	[Fact]
	public void PopupsRefillEnergyForGemsAndLeadToTasksOrTheShopWhenCoinsOrGemsLack()
	{
		// A fresh save holds no coins, as its label shows.
		AtMain(("powerNum", 0), ("gem", 25));
		Assert.Equal("0", Launch.Label("labelMoney"));
		Host.Click("buttonTaskMode");
		Host.Click("buttonTaskPlay");
		// With no energy, Play brings Lack of energy and an offer of a refill for 20 gems.
		Assert.Equal("Lack of energy", Launch.Label("dialogWindows/labelName"));
		Assert.Equal("Cost 20 Gems to recover energy?", Launch.Label("dialogWindows/labelText"));
		Host.Click("buttonNo");
		Assert.False(Launch.Active("dialogWindows"));
		Host.Click("buttonTaskPlay");
		Host.Click("buttonYes");
		Assert.Equal(10, GameData.GetLifeNum());
		// Yes pays 20 of the 25 gems and fills energy to 10.
		Assert.Equal(5, Launch.Saved("gem"));
		Assert.Equal("5", Launch.Label("labelGem"));
		Host.Click("buttonBack");
		Host.Click("buttonShop");
		Host.Click("buttonGunRight");
		Host.Click("buttonBuy");
		// With no coins, the 2500-coin Scout Rifle brings Lack of coins. Its No button, labelled
		// Task, opens the Chapter 1 task list and buys nothing.
		Assert.Equal("Lack of coins", Launch.Label("dialogWindows/labelName"));
		Assert.Equal("Task", Launch.Label("buttonNo/Label"));
		Host.Click("buttonNo");
		Assert.Equal("Chapter 1", Launch.Label("labelName"));
		Assert.Equal(0, Launch.Saved("gun4"));
		Host.Click("buttonBack");
		Host.Click("buttonShop");
		Host.Click("buttonItem");
		Host.Click("ButtonItem1");
		Assert.Equal("Lack of gems", Launch.Label("dialogWindows/labelName"));
		Host.Click("buttonYes");
		// Yes on Lack of gems opens the money shop on its gem packs.
		Assert.Equal("Money Shop", Launch.Label("labelName"));
		Assert.Equal("40", Launch.Label("ButtonBuyMoney0/number"));
		Launch.NoErrors();
	}

	[Fact]
	public void GuidesShowOnceEachOnTheFirstPlayAndOnTask2()
	{
		Launch.Fresh();
		Launch.ToMain();
		// A fresh save shows the first guide as soon as the main screen opens.
		Assert.StartsWith("Soldier, we will begin", Launch.Label("dialogGuide/labelText"));
		// The guide holds the back key.
		Host.Key("escape");
		Assert.True(Launch.Active("ContainerMain"));
		Host.Click("buttonTaskMode");
		// The guides lead on step by step: the task list's guide, then the gun shop's guide after
		// Play.
		Assert.Equal("Pistol only in this level.", Launch.Label("dialogGuide/labelText"));
		Host.Click("buttonTaskPlay");
		Assert.Equal("You can buy or select guns here.", Launch.Label("dialogGuide/labelText"));
		// The first three guides are saved as seen, and guide3 is not yet.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { "guide0", "guide1", "guide2", "guide3" }.Select(Launch.Saved));
		AtMain(("levelNum", 2), ("money", 1000));
		// At levelNum 2 no guide shows on the main screen; Play on the task list brings the
		// upgrade guide.
		Assert.False(Launch.Active("dialogGuide"));
		Host.Click("buttonTaskMode");
		Host.Click("buttonTaskPlay");
		Assert.Equal("Let's upgrade the gun.", Launch.Label("dialogGuide/labelText"));
		Host.Click("buttonGunAdd1");
		Assert.Equal("Try the attack upgrade. ", Launch.Label("dialogGuide/labelText"));
		// Tapping the attack upgrade moves the guide on and saves guide3.
		Assert.Equal(1, Launch.Saved("guide3"));
		Launch.NoErrors();
	}

	[Fact]
	public void LeavingTheAppSchedulesRemindersAndComingBackCancelsThemAndEndsFreePlayAfter30Minutes()
	{
		// Free play with 600 left and 9 energy, one short of full.
		AtMain(("freeTime", 600f), ("powerNum", 9));
		// firstDate is set 31 minutes back, stored as a string of ticks, which is past the
		// 30-minute limit.
		PlayerPrefs.SetString("firstDate", DateTime.Now.AddMinutes(-31).Ticks.ToString());
		Host.Focus(false);
		Assert.Contains(AndroidActivity.calls, c => c.StartsWith("internalSetNotification(0, 1, 600,"));
		Assert.Contains(AndroidActivity.calls, c => c.StartsWith("internalSetNotification(1, 1,"));
		// Cleared so that only the calls made on return are checked.
		AndroidActivity.calls.Clear();
		Host.Focus(true);
		Assert.Equal(new[] { "internalCancelNotification(0)", "internalCancelNotification(1)" }, AndroidActivity.calls.Where(c => c.StartsWith("internalCancel")));
		// On return both reminders are cancelled, 0 first, and freeTime becomes -1, which ends
		// free play.
		Assert.Equal(-1f, PlayerPrefs.GetFloat("freeTime", 0f));
		Launch.NoErrors();
	}
}
