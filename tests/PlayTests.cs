/*
 * Play-scene tests that place enemies in front of the car, run frames with Game.Wait, then check
 * the car, the play dialog, saved data and what the analytics, leaderboard and ad classes
 * recorded. Play starts a new install with a chosen car and play count and loads the scene with
 * the track switched off, so only what a test spawns can be hit. Hit puts a prefab 1.2 units ahead
 * and waits 0.05 s for the collision. Drive moves the car straight to a distance and runs a short
 * step, so distance-based events fire. Die crashes into a rival and waits 4 s, long enough for the
 * results dialog to open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class PlayTests
{
	static UIPlayDlg P { get { return UIPlayDlg.instance; } }
	static CarLogic Car { get { return P.car; } }
	static Vector3 Pos { get { return Car.transform.position; } }
	/// <summary>
	/// Looks up a string-table line by index and fills its placeholders, giving the exact text
	/// expected in the talk bubble.
	/// </summary>
	static string Txt(int i, params object[] a) { return string.Format(TableMgr.Instance.stringTable.GetText(i), a); }

	/// Spawns the prefab just ahead of the car (dx to its side) and runs the frames of the hit.
	static Enemy Hit(string name, float dx = 0f)
	{
		Enemy e = Game.Spawn(name, Pos + new Vector3(dx, 0f, 1.2f));
		Game.Wait(0.05f);
		return e;
	}

	static void Drive(float z)
	{
		// Keeps the lane (x) and resets the height to 0.
		Car.transform.position = new Vector3(Pos.x, 0f, z);
		Game.Wait(0.02f);
	}

	static void Die()
	{
		Hit("rival_car");
		Game.Wait(4f);
	}

	static UIPlayDlg Play(int car = 0, int plays = 0)
	{
		Game.Fresh();
		Game.data.carIndex = car;
		// The continue price shown later scales with this play count.
		GameBaseMgr.Instance.playCount = plays;
		return Game.Play(false);
	}

	[Fact]
	public void DrivingScoresSpeedsUpChangesLanesAndTheCameraFollows()
	{
		UIPlayDlg p = Play();
		// About 1.1 s after loading, the car is 18 to 20 units along, and the score trails the
		// position by less than one unit.
		Game.Wait(1f);
		Assert.InRange(Pos.z, 18f, 20f);
		Assert.Equal(p.score + "m", p.textScore.text);
		Assert.InRange(Pos.z - p.score, 0f, 1f);

		// The first left click shows the left indicator. Two lefts reach x = -2.1, and four rights
		// from there reach 2.1.
		Game.Click("left");
		Assert.True(Car.left.gameObject.activeSelf);
		Game.Click("left");
		Game.Wait(0.5f);
		Assert.Equal(-2.1f, Pos.x, 3);
		for (int i = 0; i < 4; i++)
			Game.Click("right");
		Assert.True(Car.right.gameObject.activeSelf);
		Game.Wait(1f);
		Assert.Equal(2.1f, Pos.x, 3);
		// With KEY_INVERSE the buttons swap: a right click lowers the lane index and a left click
		// raises it.
		Car.AddBuff(BuffBase.eKIND.KEY_INVERSE);
		Game.Click("right");
		Assert.Equal(2, Car.getIndex);
		Game.Click("left");
		Assert.Equal(3, Car.getIndex);
		Game.Wait(0.5f);
		// The camera sits about 0.7 to the side of the car and 8 behind it.
		Transform cam = Game.Find<SimpleFollow>().transform;
		Assert.Equal("Main Camera", cam.name);
		Assert.Equal(Pos.x + 0.7f, cam.position.x, 1);
		Assert.Equal(Pos.z - 8f, cam.position.z, 0);

		Drive(251f);
		Assert.Equal(18.3f, Car.speed, 3);
		Assert.Equal(Txt(3, 0.3f), p.talk.textTalk.text);
		Car.speed = 35.9f;
		Drive(501f);
		Drive(751f);
		Assert.Equal(36f, Car.speed);
		Game.NoErrors();
	}

	[Fact]
	public void TrackSpawnsByWeightAndReusesPassedSegmentsAhead()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("tutorial", 1);
		Engine.LoadScene("PlayScene");
		// The weights are set before the first frame, so each of the first three segments spawns
		// only one prefab: gold, rival car or jump.
		StageLogic[] segs = Game.Find<StageMgr>().segments;
		string[] only = { "gold", "rival_car", "jump" };
		for (int i = 0; i < 3; i++)
			segs[i].spawnRate = segs[i].prefabList.Select(g => g.name == only[i] ? 1 : 0).ToArray();
		Game.Wait(0.1f);
		for (int i = 0; i < 3; i++)
		{
			// Segments sit 50 apart starting at z = 50, and each enemy point's mob is placed on
			// the point.
			Assert.Equal(50f + 50f * i, segs[i].transform.position.z);
			foreach (EnemyPont pt in segs[i].enemyList)
			{
				Assert.Equal(only[i] + "(Clone)", pt.mob.name);
				Assert.Equal(pt.transform.position, pt.mob.transform.position);
			}
		}
		Enemy mob = segs[0].enemyList[0].mob;
		// Driving to 101 moves the passed first segment to 200, past the last one. It keeps the
		// same mob, which keeps its offset and is now at 210.
		Drive(101f);
		Assert.Equal(200f, segs[0].transform.position.z);
		Assert.Same(mob, segs[0].enemyList[0].mob);
		Assert.Equal(210f, mob.transform.position.z);
		Game.NoErrors();
	}

	[Fact]
	public void HitsScoreCollectBuffJumpAndKill()
	{
		// With car 9 each gold pickup gives 2, against 1 for car 0 in the buff test.
		UIPlayDlg p = Play(9);
		// One monster kill fills the turbo gauge by 1/8 and knocks the monster upward.
		Enemy m = Hit("monster");
		Assert.Equal(1, p.killMonster);
		Assert.Equal(1f / 8, p.imgTurbo.fillAmount);
		Assert.True(p.effect_crash.activeSelf);
		Hit("gold");
		Assert.Equal(2, Game.data.getGold);
		Assert.Equal(2, p.gold);
		Assert.True(m.transform.position.y > 1f);
		Hit("item_missile");
		Assert.True(p.btnMissile.interactable);
		Hit("item_addspeed");
		Hit("item_minspeed");
		Hit("item_keyinverse");
		Assert.True(p.isAddSpeed && p.isMinSpeed && p.isKeyInverse);
		// The jump lifts the car above 0.5 within 0.2 s.
		Hit("jump");
		Game.Wait(0.2f);
		Assert.True(Pos.y > 0.5f);
		Hit("item_turbo");
		Assert.True(p.isTurbo);
		// During turbo a rival car is knocked away and counted as a kill instead of ending the
		// run.
		Enemy r = Hit("rival_car");
		Game.Wait(0.2f);
		Assert.False(p.isDeath);
		Assert.Equal(1, Game.data.kill_car);
		Assert.True(r.transform.position.y > 3f);

		// After 5 s the turbo is over, so a rival 1.05 to the side still hits, ends the run and is
		// left IDLE.
		Game.Wait(5f);
		r = Hit("rival_car", 1.05f);
		Assert.True(p.isDeath);
		Assert.Equal(Enemy.eSTATE.IDLE, r.getState.getCurStateType);
		Game.NoErrors();
	}

	[Fact]
	public void BuffsLastTwoSecondsRenewShowIconsFaceAndColour()
	{
		UIPlayDlg p = Play();
		// While ADD_SPEED is on, gold 2.8 to the side is collected. After all buffs run out, the
		// same placement collects nothing, so the gold stays at 1.
		Hit("item_addspeed");
		Assert.True(p.imgAddSpeed.activeSelf);
		Game.Spawn("gold", Pos + new Vector3(2.8f, 0f, 6f));
		Game.Wait(1.2f);
		Assert.Equal(1, Game.data.getGold);
		// A second pickup about 1.25 s in restarts the two seconds: the icon is still on about
		// 1.55 s later and off by about 2.15 s.
		Hit("item_addspeed");
		Game.Wait(1.5f);
		Assert.True(p.imgAddSpeed.activeSelf);
		Game.Wait(0.6f);
		Assert.False(p.imgAddSpeed.activeSelf);

		// MIN_SPEED and KEY_INVERSE each show their icon, a coloured effect on the car and the
		// debuff face. After 2.1 s the face and effect return to idle.
		Hit("item_minspeed");
		Assert.True(p.imgMinSpeed.activeSelf);
		Assert.True(Car.effect_bonggo_green.activeSelf);
		Assert.True(p.curFace.debuff.activeSelf);
		Game.Wait(2.1f);
		Assert.False(p.imgMinSpeed.activeSelf);
		Assert.True(p.curFace.idle.activeSelf);
		Assert.True(Car.effect_bonggo.activeSelf);

		Hit("item_keyinverse");
		Assert.True(p.imgKeyInverse.All(i => i.activeSelf));
		Assert.True(Car.effect_bonggo_red.activeSelf);
		Assert.True(p.curFace.debuff.activeSelf);
		Game.Wait(2.1f);
		Assert.False(p.imgKeyInverse[0].activeSelf);
		Game.Spawn("gold", Pos + new Vector3(2.8f, 0f, 6f));
		Game.Wait(1f);
		Assert.Equal(1, Game.data.getGold);
		Game.NoErrors();
	}

	[Fact]
	public void SpeedAddsAndSlowsByHalfTurboMultipliesWithMinimumAndFloorIsFive()
	{
		Play();
		// From speed 30, ADD_SPEED gives 45 (+half), and adding MIN_SPEED brings it back to 30
		// (-half). From 8, MIN_SPEED would give 4 but the floor is 5. Turbo from 8 gives its
		// minimum of 35, and from 30 gives 48, or 1.6 times.
		Car.speed = 30f;
		Car.AddBuff(BuffBase.eKIND.ADD_SPEED);
		Game.Wait(0.02f);
		Assert.Equal(45f, Car.real_speed);
		Car.AddBuff(BuffBase.eKIND.MIN_SPEED);
		Game.Wait(0.02f);
		Assert.Equal(30f, Car.real_speed);
		Game.Wait(2.1f);
		Car.speed = 8f;
		Car.AddBuff(BuffBase.eKIND.MIN_SPEED);
		Game.Wait(0.02f);
		Assert.Equal(5f, Car.real_speed);
		Game.Wait(2.1f);
		Hit("item_turbo");
		Assert.Equal(35f, Car.real_speed);
		Car.speed = 30f;
		Game.Wait(0.02f);
		Assert.Equal(48f, Car.real_speed, 3);
	}

	[Fact]
	public void NineMonsterHitsStartAFiveSecondTurbo()
	{
		UIPlayDlg p = Play();
		for (int i = 0; i < 8; i++)
			Hit("monster");
		Assert.False(p.isTurbo);
		Assert.Equal(1f, p.imgTurbo.fillAmount);
		Hit("monster");
		Assert.True(p.isTurbo);
		Assert.True(p.feverTime.gameObject.activeSelf);
		Assert.True(Car.effect_shield.activeSelf);
		Assert.True(p.uiTurboeffect.activeSelf);
		Assert.True(p.curFace.fever.activeSelf);
		Assert.Equal(Txt(1), p.talk.textTalk.text);
		// Counting the 0.05 s inside Hit, the turbo is still on at 4.9 s and off by 5.1 s.
		Game.Wait(4.85f);
		Assert.True(p.isTurbo);
		Game.Wait(0.2f);
		Assert.False(p.isTurbo);
		Assert.False(Car.effect_shield.activeSelf);
		Assert.True(p.curFace.idle.activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void Car6TurboLastsSevenAndTheItemDuringTurboRestartsFlatFive()
	{
		UIPlayDlg p = Play(6);
		// Car 6's item turbo is still on at 6.85 s. A second item then restarts it for 5 s, not 7:
		// still on at 4.9 s and off at 5.1 s.
		Hit("item_turbo");
		Game.Wait(6.8f);
		Assert.True(p.isTurbo);
		Hit("item_turbo");
		Game.Wait(4.85f);
		Assert.True(p.isTurbo);
		Game.Wait(0.2f);
		Assert.False(p.isTurbo);
	}

	[Fact]
	public void MissilesHoldThreeHomeOnRivalsAndTheBuffFiresStraight()
	{
		UIPlayDlg p = Play();
		Assert.False(p.btnMissile.interactable);
		// Four pickups still fill only the three slots.
		for (int i = 0; i < 4; i++)
			Hit("item_missile");
		Assert.True(p.missileList.All(m => m.activeSelf));
		// Rivals in two other lanes 30 ahead: one press launches one homing missile per rival and
		// uses a single charge, the last slot.
		Enemy a = Game.Spawn("rival_car", Pos + new Vector3(-1.4f, 0f, 30f));
		Enemy b = Game.Spawn("rival_car", Pos + new Vector3(2.8f, 0f, 30f));
		Game.Click("btnMissile");
		Assert.True(Car.missile_check.gameObject.activeSelf);
		Assert.False(p.missileList[2].activeSelf);
		Assert.True(p.missileList[1].activeSelf);
		Game.Wait(0.1f);
		Assert.Equal(2, Object.FindObjectsOfType<Enemy_missile>().Length);
		// Within a second both rivals are destroyed and an explosion is left behind.
		Game.Wait(1f);
		Assert.True(a == null && b == null);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "explosion(Clone)");

		// The MISSILE buff fires CarMissile objects straight ahead. The monster they destroy is
		// not counted as a kill, and the missiles are gone 2.5 s later.
		Car.AddBuff(BuffBase.eKIND.MISSILE);
		Enemy m = Game.Spawn("monster", Pos + new Vector3(0f, 0f, 15f));
		Game.Wait(0.6f);
		Assert.True(m == null);
		Assert.Equal(0, p.killMonster);
		Assert.NotEmpty(Object.FindObjectsOfType<CarMissile>());
		Game.Wait(2.5f);
		Assert.Empty(Object.FindObjectsOfType<CarMissile>());
		Game.NoErrors();
	}

	[Fact]
	public void DeathSlowsTimeThenResultsShowSaveAndReportTheRun()
	{
		// A play count of 1 makes the continue cost 300.
		UIPlayDlg p = Play(0, 1);
		Game.Wait(1f);
		Hit("gold");
		Hit("monster");
		Hit("rival_car");
		Assert.True(p.isDeath);
		// Time slows at death, and the results open between about 2.1 s and 3.1 s after it.
		Assert.True(Time.timeScale < 1f);
		Assert.True(p.effect_gameover.activeSelf);
		Game.Wait(2.05f);
		Assert.False(p.resultDlg.isOpen);
		Game.Wait(1f);
		UIResultDlg r = p.resultDlg;
		Assert.True(r.isOpen);
		// With no saved best, the run's score is also the best, with one gold and one monster. The
		// run is saved, posted to the leaderboard and sent as a gameplay event with its score.
		Assert.Equal(p.score + "m", r.score.text);
		Assert.Equal(p.score + "m", r.textBestScore.text);
		Assert.Equal("1", r.textGold.text);
		Assert.Equal("1", r.totalGold.text);
		Assert.Equal("1", r.killMonster.text);
		Assert.Equal("300", r.textConCost.text);
		GameDataManagement saved = new GameDataManagement();
		saved.Load();
		Assert.Equal(p.score, saved.getScore);
		Assert.Equal(1, saved.kill_monster);
		Assert.Equal(1, saved.collect_gold);
		Assert.Equal(("leaderboard_score", p.score), Social.scores.Last());
		Assert.Equal("gameplay", Analytics.events.Last().name);
		Assert.Equal(p.score, Analytics.events.Last().data["score"]);
		// Escape on the results does not open pause.
		Game.Key();
		Assert.False(p.pauseDlg.isOpen);
		Game.NoErrors();
	}

	[Fact]
	public void ContinueCostsThreeHundredPerPlayAtMostThreeThenRestart()
	{
		// From play count 2 the first continue costs 600: 700 - 600 leaves 100, the play count
		// becomes 3 and the car restarts in turbo.
		UIPlayDlg p = Play(0, 2);
		Hit("gold");
		Hit("monster");
		Game.data.SetGold(700);
		UIResultDlg r = p.resultDlg;
		Die();
		Assert.Equal("600", r.textConCost.text);
		Game.Click("btnConStart");
		Assert.False(r.isOpen);
		Assert.False(p.isDeath);
		Assert.True(p.isTurbo);
		Assert.Equal(100, Game.data.getGold);
		Assert.Equal(3, GameBaseMgr.Instance.playCount);
		// After that turbo, the next death asks 900, while the run's totals stay at one monster
		// and one gold, saved once.
		Game.Wait(5.1f);
		Die();
		Assert.Equal("900", r.textConCost.text);
		Assert.Equal("1", r.killMonster.text);
		GameDataManagement saved = new GameDataManagement();
		saved.Load();
		Assert.Equal(new long[] { 1, 1 }, new long[] { saved.kill_monster, saved.collect_gold });
		// With 100 gold the 900 continue is disabled. 800 more makes 900, and the button works
		// after a frame. After this second continue, the next death hides the button.
		Assert.False(r.btnConStart.interactable);
		Game.data.AddGold(800);
		Game.Wait(0.02f);
		Game.Click("btnConStart");
		Game.Wait(5.1f);
		Die();
		Assert.False(r.btnConStart.gameObject.activeSelf);
		// Restarting builds a new play dialog and resets the play count to 1.
		Game.Click("btnReStart");
		Game.Wait(1.2f);
		Assert.NotSame(p, P);
		Assert.Equal("PlayScene", Engine.sceneName);
		Assert.Equal(1, GameBaseMgr.Instance.playCount);
		Game.NoErrors();
	}

	[Fact]
	public void ResultsRewardAdRemoveAdsAndMenu()
	{
		Game.Fresh();
		Game.Load("MainScene");
		Assert.True(Advertisement.Banner.isShowing);
		UIPlayDlg p = Game.Play(false);
		UIResultDlg r = p.resultDlg;
		// The results' reward ad saves 1000 and hides its button. Ad removal stays until the SKU
		// is owned; then its button and the banner go after a frame.
		Die();
		Game.Click("btnShowAds");
		Assert.False(r.btnShowAds.gameObject.activeSelf);
		GameDataManagement saved = new GameDataManagement();
		saved.Load();
		Assert.Equal(1000, saved.getGold);
		Game.Click("resultDlg/btnAdDelete");
		Assert.Equal("inapp_ads", AndroidInAppPurchaseManager.Client.PurchaseRequests.Last().sku);
		Game.Wait(0.1f);
		Assert.True(r.btnAdDelete.gameObject.activeSelf);
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = "inapp_ads" });
		Game.Wait(0.02f);
		Assert.False(r.btnAdDelete.gameObject.activeSelf);
		Assert.False(Advertisement.Banner.isShowing);
		// Going back to the menu resets the play count to 0.
		Game.Click("btnMain");
		Game.Wait(1.2f);
		Assert.Equal("MainScene", Engine.sceneName);
		Assert.Equal(0, GameBaseMgr.Instance.playCount);
		Game.NoErrors();
	}

	[Fact]
	public void ResultsPopupComesAboutOneInFiveUnlessAdsAreRemoved()
	{
		UIResultDlg r = Play().resultDlg;
		// 100 opens should show the "video" ad 10 to 30 times, a band wide enough for a chance
		// near one in five; once ads are owned, no more appear.
		for (int i = 0; i < 100; i++)
			r.Open();
		int popups = Advertisement.shown.Count(s => s == "video");
		Assert.InRange(popups, 10, 30);
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = "inapp_ads" });
		for (int i = 0; i < 100; i++)
			r.Open();
		Assert.Equal(popups, Advertisement.shown.Count(s => s == "video"));
		Game.NoErrors();
	}

	[Fact]
	public void PauseByButtonEscapeOrBackgroundFreezesTheCar()
	{
		UIPlayDlg p = Play();
		// While paused the car does not move for 0.5 s, and resuming moves it again. Escape
		// toggles the pause dialog, and sending the app to the background opens it.
		Game.Click("btnPause");
		Assert.True(p.pauseDlg.isOpen);
		float z = Pos.z;
		Game.Wait(0.5f);
		Assert.Equal(z, Pos.z);
		Game.Click("pauseDlg/btnPlay");
		Game.Wait(0.1f);
		Assert.False(p.pauseDlg.isOpen);
		Assert.True(Pos.z > z);
		Game.Key();
		Assert.True(p.pauseDlg.isOpen);
		Game.Key();
		Assert.False(p.pauseDlg.isOpen);
		Engine.PauseApp(true);
		Assert.True(p.pauseDlg.isOpen);
		Game.Click("btnMenu");
		Game.Wait(1.2f);
		Assert.Equal("MainScene", Engine.sceneName);
		p = Game.Play(false);
		// After death, neither Escape nor backgrounding opens pause.
		Hit("rival_car");
		Game.Key();
		Engine.PauseApp(true);
		Assert.False(p.pauseDlg.isOpen);
		Game.NoErrors();
	}

	[Fact]
	public void TutorialShowsUntilClosedReopensAndEscapeClosesIt()
	{
		// Without the tutorial flag, the scene starts with the tutorial open and the car at 0.
		Game.Fresh();
		Engine.LoadScene("PlayScene");
		Game.Wait(0.5f);
		UIPlayDlg p = P;
		Assert.True(p.tutorial.isOpen);
		Assert.Equal(0f, Pos.z);
		// Closing the tutorial saves the flag and the button reopens it. Escape closes it without
		// opening pause, and a reload then skips it.
		Game.Click("tutorial/btnPlay");
		Assert.False(p.tutorial.isOpen);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Game.Click("btnTutorial");
		Assert.True(p.tutorial.isOpen);
		Game.Key();
		Assert.False(p.tutorial.isOpen);
		Assert.False(p.pauseDlg.isOpen);
		Engine.LoadScene("PlayScene");
		Game.Wait(0.1f);
		Assert.False(P.tutorial.isOpen);
		Game.NoErrors();
	}

	[Fact]
	public void ScoreAlarmDoublesOnceTheBestScoreIsPassed()
	{
		Game.Fresh();
		// With a best of 150 there is no alarm at 120, and alarms come at 160 and 210. Drives to
		// 260.1 and 310.1 add none, so the speed line from passing 250 stays. The next alarm comes
		// at 410.
		Game.data.SetScore(150);
		UIPlayDlg p = Game.Play(false);
		Drive(120.1f);
		Assert.False(p.talk.isOpen);
		Drive(160.1f);
		Assert.Equal(Txt(2, 160), p.talk.textTalk.text);
		Drive(210.1f);
		Assert.Equal(Txt(2, 210), p.talk.textTalk.text);
		Drive(260.1f);
		Drive(310.1f);
		Assert.Equal(Txt(3, 0.3f), p.talk.textTalk.text);
		Drive(410.1f);
		Assert.Equal(Txt(2, 410), p.talk.textTalk.text);
		Game.NoErrors();
	}
}
