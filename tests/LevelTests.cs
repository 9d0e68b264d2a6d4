// Tests of the level: played from the menu as a player does, asserting on the screen and the save.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a level with Launch.Play, taking the level number and then any saved key/value
/// pairs. It plays only through Host input: drags, clicks, presses, keys and waits. It then checks
/// what is on screen, what is saved and what AndroidActivity.calls recorded, and ends with
/// Launch.NoErrors.
/// </summary>
public class LevelTests
{
	// Drags the view onto a point: a pixel of drag turns it by fieldOfView/Screen.height degrees.
	static void AimAt(float x, float y, float z)
	{
		// The view is aimed from the weapon object, which also holds the Camera whose fieldOfView
		// sets the drag scale below.
		Transform eye = Host.Find("weapon").transform;
		Vector3 d = new Vector3(x, y, z) - eye.position, f = eye.forward;
		// Atan2(x, z) is a heading about the vertical axis, and Repeat(diff + 180, 360) - 180
		// wraps the difference into [-180, 180) so the drag takes the short way. For example, a
		// target heading of 170° and a view heading of -170° give 340, plus 180 is 520, Repeat
		// gives 160 and minus 180 gives -20: a 20° turn, not 340°.
		float right = Mathf.Repeat((Mathf.Atan2(d.x, d.z) - Mathf.Atan2(f.x, f.z)) * Mathf.Rad2Deg + 180, 360) - 180;
		// Each elevation is Atan2 of height over horizontal length, so it lies within [-90, 90]
		// and the difference needs no wrapping.
		float up = (Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) - Mathf.Atan2(f.y, new Vector2(f.x, f.z).magnitude)) * Mathf.Rad2Deg;
		// k is degrees per pixel of drag; a 60° field of view on a screen 1080 high gives k ≈
		// 0.056, so a 10° turn becomes a drag of 180 pixels.
		float k = eye.GetComponent<Camera>().fieldOfView / Screen.height;
		Host.Drag(right / k, up / k);
	}

	// Aims at a standing target's head (1.6 above its feet) and taps fire once.
	static void HeadShot(float x, float z)
	{
		AimAt(x, 1.6f, z);
		// Click's result is asserted, so a missing fire button fails here rather than at a later
		// score check.
		Assert.True(Host.Click("buttonFire"));
	}

	static void WaitFor(string name, float seconds)
	{
		// Polls in half-second steps and stops as soon as the object is active, so an object
		// already shown costs no wait; 30 seconds allows at most 60 steps.
		for (float t = 0; t < seconds && !Launch.Active(name); t += 0.5f) {
			Host.Wait(0.5f);
		}
		// Checked again after the loop so that a timeout fails with the object's name in the
		// message.
		Assert.True(Launch.Active(name), name + " not shown");
	}

	/// <summary>
	/// The invariant culture makes a decimal point parse the same on any machine; float.Parse
	/// throws if the label holds anything but a number.
	/// </summary>
	static float TimeLeft() { return float.Parse(Launch.Label("timeBox/labelTime"), System.Globalization.CultureInfo.InvariantCulture); }

	static Target[] Targets() { return Object.FindObjectsOfType(typeof(Target)).Cast<Target>().ToArray(); }

	[Fact]
	public void LevelOpensWithItsTargetsGunAndPanelAfterTheGuide()
	{
		Launch.Play(1);
		// The first level's guide holds time until the back key closes it.
		Assert.True(Launch.Active("guideLevel1"));
		// Equal readings three seconds apart are how every hold on the countdown is checked in
		// this class.
		float held = TimeLeft();
		Host.Wait(3);
		Assert.Equal(held, TimeLeft());
		Host.Key("escape");
		Assert.False(Launch.Active("guideLevel1"));
		Host.Wait(3);
		Assert.True(Launch.Active("weapon/gun2(Clone)"));
		Assert.False(Launch.Active("buttonGlasses"));
		// Counts targets whose x Euler angle is under 1°: all three must start unturned about x.
		Assert.Equal(3, Targets().Count(t => t.transform.eulerAngles.x < 1));
		Assert.True(Launch.Active("wall"));
		Assert.Equal("8/8", Launch.Label("labelBullet"));
		Assert.Equal("000000", Launch.Label("labelScore"));
		// In Shows a label is written as its name then its quoted text, and a sprite as the
		// object's name then the sprite name in brackets.
		Assert.True(Launch.Shows("labelInfo: \"Shoot down the target,Achieve 200 score.\""));
		Assert.True(Launch.Shows("SpriteTask1 [neiyemian_0007_headshot]"));
		// Both goal counters start at zero, against goals of 1 and 5.
		Assert.Equal("0/1", Launch.Label("SpriteTask1/Label"));
		Assert.Equal("0/5", Launch.Label("SpriteTask2/Label"));
		Assert.True(Launch.Active("pricesPay0"));
		Launch.NoErrors();
	}

	[Fact]
	public void ShotsScoreWithComboAndHeadshotsSpreadTheCrosshairAndLeaveHoles()
	{
		Launch.Play(1);
		Host.Key("escape");
		Host.Wait(3);
		UISprite left = Host.Find("aimL").GetComponent<UISprite>();
		// The absolute offset of the crosshair's left anchor at rest, kept so the spread and the
		// settling can be measured.
		int rest = left.leftAnchor.absolute;
		// Holding fire on the first head: it falls to the first bullet, the rest fly on to the wall.
		AimAt(-4, 1.6f, 18);
		Host.Press("buttonFire");
		// While fire is held the offset drops below rest, which is how the spread shows.
		Assert.True(left.leftAnchor.absolute < rest);
		Host.Wait(1);
		Host.Release("buttonFire");
		Host.Wait(1);
		// One second after release the offset is back at exactly the rest value.
		Assert.Equal(rest, left.leftAnchor.absolute);
		Assert.Equal("000100", Launch.Label("labelScore"));
		Assert.Equal("1", Launch.Label("comb/Label"));
		// A hole is left under hscore on the target and another on the wall behind it.
		Assert.True(Launch.Active("hscore/hole(Clone)"));
		Assert.True(Launch.Active("wall/hole(Clone)"));
		// A second head within the combo time: combo 2, two headshot marks.
		HeadShot(0, 18);
		// labelAtk shows the points of the last hit alone, while labelScore adds them up.
		Assert.Equal("100", Launch.Label("labelAtk"));
		Assert.Equal("000200", Launch.Label("labelScore"));
		Assert.Equal("2", Launch.Label("comb/Label"));
		Assert.True(Launch.Active("headshot1") && !Launch.Active("headshot2"));
		// The headshot counter goes past its goal of 1 instead of stopping there.
		Assert.Equal("2/1", Launch.Label("SpriteTask1/Label"));
		Launch.NoErrors();
	}

	[Fact]
	public void ReloadRefillsTheClipAfterTheGunsReloadTime()
	{
		Launch.Play(5);
		// Aimed 20 high, above the targets, so the clip can be emptied without hitting anything.
		AimAt(0, 20, 18);
		Host.Press("buttonFire");
		Host.Wait(5);
		Host.Release("buttonFire");
		Assert.Equal("0/30", Launch.Label("labelBullet"));
		Assert.True(Launch.Active("hand"));
		// The empty clip also leads to a ShowReload call in AndroidActivity.calls.
		Assert.Contains(AndroidActivity.calls, c => c.Contains("ShowReload"));
		Assert.True(Host.Click("buttonReload"));
		Assert.Equal("30/30", Launch.Label("labelBullet"));
		Assert.False(Launch.Active("hand"));
		// Carbine reloads in 2.4 s: no shot leaves before that.
		Assert.True(Launch.Active("reloadShade"));
		Host.Click("buttonFire");
		// A tap while reloadShade shows fires nothing, so the count stays full.
		Assert.Equal("30/30", Launch.Label("labelBullet"));
		Host.Wait(0.5f);
		Assert.False(Launch.Active("reloadShade"));
		Host.Click("buttonFire");
		Assert.Equal("29/30", Launch.Label("labelBullet"));
		Launch.NoErrors();
	}

	[Fact]
	public void BoostersUseOwnedOnesFirstThenGemsThenOpenTheShop()
	{
		// The save starts with exactly 10 gems, the price of the double-score booster bought
		// below.
		Launch.Play(4, ("gem", 10));
		// The level 4 guide gives two unlimited-bullet boosters and holds time until one is used.
		Assert.True(Launch.Active("guideLevel4"));
		Assert.Equal("2", Launch.Label("buttonPay3/labelNum"));
		Assert.True(Host.Click("buttonPay3"));
		Assert.False(Launch.Active("guideLevel4"));
		// buttonPay3 spends an owned booster, so its saved count is propsNum4004.
		Assert.Equal(1, Launch.Saved("propsNum4004"));
		Assert.Equal("1", Launch.Label("buttonPay3/labelNum"));
		Assert.Equal("30", Launch.Label("buttonPay3/labelTime"));
		AimAt(0, 20, 18);
		Host.Press("buttonFire");
		Host.Release("buttonFire");
		// While unlimited bullets run, held fire leaves the clip full.
		Assert.Equal("30/30", Launch.Label("labelBullet"));
		// None owned: double score is bought with 10 gems.
		Assert.True(Host.Click("buttonPay1"));
		// buttonPay1 with none owned takes all 10 gems, and its effect runs for 15.
		Assert.Equal(0, Launch.Saved("gem"));
		Assert.Equal("15", Launch.Label("buttonPay1/labelTime"));
		// No gems left: the shop opens over a paused level, the back key closes it.
		Assert.True(Host.Click("buttonPay0"));
		Assert.True(Launch.Active("containerMoney"));
		float held = TimeLeft();
		Host.Wait(2);
		Assert.Equal(held, TimeLeft());
		Host.Key("escape");
		Assert.False(Launch.Active("containerMoney"));
		Host.Wait(1);
		// One second after the back key the countdown is lower, so the shop's hold ended when the
		// shop closed.
		Assert.True(TimeLeft() < held);
		Launch.NoErrors();
	}

	[Fact]
	public void ClearingAWaveWalksOnToTheNext()
	{
		Launch.Play(5);
		Host.Wait(3);
		foreach (float x in new[] { -4f, 0f, 4f }) {
			HeadShot(x, 18);
		}
		// The three heads at depth 18 score 100 each.
		Assert.Equal("000300", Launch.Label("labelScore"));
		Host.Wait(5);
		Transform player = Host.Find("wave").transform;
		// Five seconds after the wave is cleared, the object named wave stands within half a unit
		// of (0, 1.6, 20).
		Assert.True(Vector3.Distance(player.position, new Vector3(0, 1.6f, 20)) < 0.5f);
		Host.Wait(3);
		Target[] standing = Targets().Where(t => !t.isDead()).ToArray();
		Assert.Equal(3, standing.Length);
		// All three new targets stand at depth 38 to one decimal place; xUnit's precision argument
		// rounds both values before comparing.
		Assert.All(standing, t => Assert.Equal(38, t.transform.position.z, 1));
		HeadShot(-4, 38);
		Assert.Equal("000400", Launch.Label("labelScore"));
		Launch.NoErrors();
	}

	[Fact]
	public void PatrollingTargetWalksItsRouteAndBack()
	{
		Launch.Play(2);
		Host.Wait(2);
		// idnum 1 picks the patrolling target; Single throws if no target, or more than one, has
		// that id.
		Target walker = Targets().Single(t => t.idnum == 1);
		// 32 samples a quarter second apart cover eight seconds; ToArray runs the lazy Select, so
		// each wait happens before its position is read.
		float[] xs = Enumerable.Range(0, 32).Select(i => { Host.Wait(0.25f); return walker.transform.position.x; }).ToArray();
		// IndexOf gives the first sample at the largest x, the far end of the route.
		int far = System.Array.IndexOf(xs, xs.Max());
		Assert.True(xs[far] > -1.6f);
		// After that point the walker must return below -3.4, at least 1.8 units from the far end;
		// a far end at -1.5 needs a later sample at -3.5 or less.
		Assert.True(xs.Skip(far).Min() < -3.4f);
		Launch.NoErrors();
	}

	[Fact]
	public void HostageShotCostsPointsKidnapperShotFreesOne()
	{
		// Unlike the booster test, the save holds guidelevel4 = 1, and no guide is closed before
		// shooting.
		Launch.Play(4, ("guidelevel4", 1));
		Assert.True(Launch.Shows("labelInfo: \"Rescue 1 hostages.\""));
		Host.Wait(3);
		HeadShot(-3, 18);
		// The head at x -3 costs 200, yet the total stays at zero rather than going negative.
		Assert.Equal("-200", Launch.Label("labelAtk"));
		Assert.Equal("000000", Launch.Label("labelScore"));
		// The first goal counter reads one against a limit of 0.
		Assert.Equal("1/0", Launch.Label("SpriteTask1/Label"));
		HeadShot(0, 18);
		Assert.Equal("000100", Launch.Label("labelScore"));
		HeadShot(3, 18);
		WaitFor("dialogVictory", 30);
		// Three more seconds let the victory dialog fill in its goals and stars.
		Host.Wait(3);
		// Rescue goal met, headshot goal met, the hostage death goal missed: two stars.
		Assert.True(Launch.Shows("LabelName: \"People\""));
		Assert.True(Launch.Shows("task(Clone) [ui_shenglihuise_04]"));
		Assert.Equal(2, Launch.Saved("levelStar4"));
		Launch.NoErrors();
	}

	[Fact]
	public void ShotBoxBurstsIntoOneOfTheLevelsDrops()
	{
		Launch.Play(1);
		Host.Key("escape");
		Assert.True(Launch.Active("box"));
		// Aimed low and near right after the guide closes, with no wait.
		AimAt(6, 0.5f, 12);
		Host.Click("buttonFire");
		// Host.Find gives null once the box is gone.
		Assert.Null(Host.Find("box"));
		// Exactly one of the two booster counts rose to 1, whichever one the box dropped.
		Assert.Equal(1, Launch.Saved("propsNum4003") + Launch.Saved("propsNum4004"));
		Launch.NoErrors();
	}

	[Fact]
	public void BossesLastShotPlaysInBulletTimeThenWins()
	{
		Launch.Play(10);
		Host.Wait(3);
		AimAt(7, 1.6f, 22);
		// At most 8 taps, stopping as soon as butcamera shows, so the number of hits the boss
		// takes before its last one does not matter.
		for (int i = 0; i < 8 && !Launch.Active("butcamera"); i++) {
			Host.Click("buttonFire");
		}
		Assert.True(Launch.Active("butcamera"));
		Assert.False(Launch.Active("weapon"));
		// During the last shot time runs at under a tenth of its speed, and the weapon and HUD are
		// hidden.
		Assert.True(Time.timeScale < 0.1f);
		Assert.False(Launch.Active("labelScore") || Launch.Active("buttonReload") || Launch.Active("buttonPay0"));
		WaitFor("dialogVictory", 30);
		Host.Wait(3);
		// By the victory dialog, time is back at full speed.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Targets().Single(t => t.idnum == 1).isDead());
		// Head hits on the boss score its 450 hp in all: the killing hit scores what the others left.
		Assert.Equal("000450", Launch.Label("labelScore"));
		Assert.True(Launch.Saved("levelStar10") >= 1);
		Assert.True(Launch.Shows("Special mode has been unlocked."));
		Launch.NoErrors();
	}

	[Fact]
	public void VictoryShowsStarsGoalsAndRewardsSavesProgressAndSellsDoubleReward()
	{
		// 150 gems are enough for the 100-gem double reward bought later, which leaves 50.
		Launch.Play(1, ("gem", 150));
		Host.Key("escape");
		Host.Wait(3);
		foreach (float x in new[] { -4f, 0f, 4f }) {
			HeadShot(x, 18);
		}
		WaitFor("dialogVictory", 30);
		Host.Wait(5);
		// Score and both side goals met: three stars, 240 coins and the level's two boosters.
		Assert.True(Launch.Active("starSmall2"));
		Assert.True(Launch.Shows("LabelName: \"Score\""));
		Assert.True(Launch.Shows("LabelName: \"Headshot\""));
		Assert.True(Launch.Shows("LabelName: \"Miss Target\""));
		Assert.Equal("240", Launch.Label("dialogVictory/labelMoney"));
		Assert.Equal(240, Launch.Saved("money"));
		Assert.Equal(1, Launch.Saved("propsNum4001"));
		Assert.Equal(1, Launch.Saved("propsNum4002"));
		Assert.Equal(3, Launch.Saved("levelStar1"));
		// levelNum moves on to 2, which opens task 2 on the task list checked at the end.
		Assert.Equal(2, Launch.Saved("levelNum"));
		Assert.True(Launch.Shows("labelName: \"Rate\""));
		// The reward popup lists the boosters one tap at a time.
		Assert.True(Host.Click("dialogGet/buttonGet"));
		Assert.True(Launch.Shows("labelGet: \"energy : 1\""));
		// Each buttonGet tap shows the next booster, and the third tap closes the popup.
		Host.Click("dialogGet/buttonGet");
		Assert.True(Launch.Shows("labelGet: \"double : 1\""));
		Host.Click("dialogGet/buttonGet");
		Assert.False(Launch.Active("dialogGet"));
		// Double reward: 100 gems, the coins paid once more, and from now on always.
		Assert.True(Host.Click("buttonVictoryDouble"));
		Assert.True(Launch.Shows("labelName: \"double reward\""));
		Assert.True(Host.Click("buttonYes"));
		Assert.Equal(50, Launch.Saved("gem"));
		Assert.Equal(1, Launch.Saved("buyDouble"));
		// The 240 coins are paid once more (240 + 240 = 480), and gems fall from 150 to 50.
		Assert.Equal(480, Launch.Saved("money"));
		Assert.Equal("480", Launch.Label("dialogVictory/labelMoney"));
		Assert.False(Launch.Active("buttonVictoryDouble"));
		// Next: the task list, where task 2 is now open.
		Assert.True(Host.Click("buttonVictoryPlay"));
		Assert.Equal("menu", Application.loadedLevelName);
		// The suo child of buttonTask2 goes inactive once task 2 opens; buttonTask3 keeps its own.
		Assert.False(Launch.Active("buttonTask2/suo"));
		Assert.True(Launch.Active("buttonTask3/suo"));
		Launch.NoErrors();
	}

	[Fact]
	public void TargetsLeftToTimeOutCountAsMissedAndLoseTheLevel()
	{
		Launch.Play(5);
		// 23 seconds without firing, long enough for the whole wave to time out.
		Host.Wait(23);
		// Three timed-out targets count on the second goal's counter, out of 5.
		Assert.Equal("3/5", Launch.Label("SpriteTask2/Label"));
		Assert.True(Targets().All(t => t.isDead()));
		WaitFor("dialogDefeat", 40);
		Assert.True(Launch.Shows("labelDefeatInfo: \"Shoot down the armed men before time runs out.\""));
		Assert.True(Launch.Active("buttonDefeatRetry") && Launch.Active("buttonDefeatUpdate") && Launch.Active("buttonDefeatMenu"));
		// A loss keeps levelNum at 5 and saves no stars and no coins.
		Assert.Equal(5, Launch.Saved("levelNum"));
		Assert.Equal(0, Launch.Saved("levelStar5"));
		Assert.Equal(0, Launch.Saved("money"));
		// Retry plays the level again from the start.
		Assert.True(Host.Click("buttonDefeatRetry"));
		Assert.Equal("main0", Application.loadedLevelName);
		// After the retry more than 88 seconds are left, so the countdown starts full again.
		Assert.True(TimeLeft() > 88);
		Assert.Equal("0/5", Launch.Label("SpriteTask2/Label"));
		Launch.NoErrors();
	}

	[Fact]
	public void PauseHoldsTheLevelUntilResumedRestartedOrLeft()
	{
		Launch.Play(3);
		Assert.True(Host.Click("buttonPause"));
		Assert.True(Launch.Active("dialogPause"));
		float held = TimeLeft();
		Host.Wait(3);
		Assert.Equal(held, TimeLeft());
		Assert.True(Host.Click("buttonPauseResume"));
		Assert.False(Launch.Active("dialogPause"));
		Assert.True(TimeLeft() < held);
		// The back key pauses and resumes too.
		Host.Key("escape");
		Assert.True(Launch.Active("dialogPause"));
		Host.Key("escape");
		Assert.False(Launch.Active("dialogPause"));
		// After five seconds of play, Restart from the pause dialog reloads main0 with the
		// countdown refilled.
		Host.Wait(5);
		Host.Click("buttonPause");
		Assert.True(Host.Click("buttonPauseRestart"));
		Assert.Equal("main0", Application.loadedLevelName);
		Assert.True(TimeLeft() > 88);
		Host.Click("buttonPause");
		Assert.True(Host.Click("buttonPauseExit"));
		Assert.Equal("menu", Application.loadedLevelName);
		// Exit leaves for the menu scene, which opens on the Chapter 1 task list.
		Assert.True(Launch.Shows("labelName: \"Chapter 1\""));
		Launch.NoErrors();
	}

	[Fact]
	public void SniperLensZoomsInAndReloadTakesItOff()
	{
		// gunUseId 18 starts level 2 with gun18, the gun that has a lens.
		Launch.Play(2, ("gunUseId", 18));
		Camera eye = Host.Find("weapon").GetComponent<Camera>();
		Assert.True(Launch.Active("weapon/gun18(Clone)"));
		Assert.True(Host.Click("buttonGlasses"));
		Assert.True(Launch.Active("spriteGlasses"));
		// The lens sets the camera's fieldOfView to Globedata.cameraView and hides the gun model
		// and the aim.
		Assert.Equal(Globedata.cameraView, eye.fieldOfView);
		Assert.False(Launch.Active("weapon/gun18(Clone)") || Launch.Active("aim"));
		// A second tap restores fieldOfView 60 and shows the gun and the aim again.
		Assert.True(Host.Click("buttonGlasses"));
		Assert.False(Launch.Active("spriteGlasses"));
		Assert.Equal(60, eye.fieldOfView);
		Assert.True(Launch.Active("weapon/gun18(Clone)") && Launch.Active("aim"));
		Host.Click("buttonGlasses");
		// With the lens on, reload takes it off as well and brings the view back to 60.
		Assert.True(Host.Click("buttonReload"));
		Assert.False(Launch.Active("spriteGlasses"));
		Assert.Equal(60, eye.fieldOfView);
		Launch.NoErrors();
	}

	[Fact]
	public void CountdownShowsTheTimeLeftAndLosesAtZero()
	{
		Launch.Play(1);
		Host.Key("escape");
		Assert.InRange(TimeLeft(), 88.5f, 89.5f);
		Host.Wait(10);
		// Ten seconds later the label reads about ten less, one per second of play.
		Assert.InRange(TimeLeft(), 78.5f, 79.5f);
		Host.Wait(TimeLeft() - 0.5f);
		Assert.False(Launch.Active("dialogDefeat"));
		// At half a second before zero there is no defeat yet; one more second passes zero and
		// brings it.
		Host.Wait(1);
		Assert.True(Launch.Active("dialogDefeat"));
		Assert.Contains(AndroidActivity.calls, c => c.Contains("3001"));
		Launch.NoErrors();
	}
}
