/*
 * Menu-scene tests that press buttons by the names a player would use, then check dialog state,
 * saved data, store requests and what the Social, Advertisement and store classes have recorded.
 * Menu starts a new install, sets the gold and loads the main scene. Saved reads a second
 * GameDataManagement back from PlayerPrefs, so its asserts see only what was written out, not the
 * live object. Most tests end with Game.NoErrors, so anything left in Engine.errors fails them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
	static AndroidInAppPurchaseManager Store { get { return AndroidInAppPurchaseManager.Client; } }

	/// <summary>
	/// Gold is set after Fresh and before the scene loads, so the menu's first frames already show
	/// it.
	/// </summary>
	static UIMainDlg Menu(long gold = 0)
	{
		Game.Fresh();
		Game.data.SetGold(gold);
		Game.Load("MainScene");
		return UIMainDlg.instance;
	}

	/// <summary>
	/// Looping sources that are playing count as music; tests call Single() on the result to
	/// require exactly one such track.
	/// </summary>
	static AudioSource[] Music()
	{
		return SoundMgr.Instance.GetComponentsInChildren<AudioSource>().Where(a => a.loop && a.isPlaying).ToArray();
	}

	static GameDataManagement Saved()
	{
		GameDataManagement saved = new GameDataManagement();
		saved.Load();
		return saved;
	}

	/// <summary>
	/// Puts a purchase straight into the store client's inventory without any purchase request, so
	/// owning an item can be tested apart from asking for it.
	/// </summary>
	static void Own(string sku) { Store.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = sku }); }

	/// <summary>
	/// One flag per shop slot, true while the slot's lock image is shown; buying an item clears it.
	/// </summary>
	static bool[] Locks(UIShopDlg shop) { return shop.shopslotlist.Select(s => s.imgLock.activeSelf).ToArray(); }

	/// <summary>
	/// Waits 0.4 s after each click: the slide between slots is unfinished at 0.1 s but done by 0.4
	/// s, so each click starts from a resting strip.
	/// </summary>
	static void Browse(string arrow, int times)
	{
		for (int i = 0; i < times; i++)
		{
			Game.Click(arrow);
			Game.Wait(0.4f);
		}
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter so lines printed during the action, such as the [url]
	/// line from Application.OpenURL, can be asserted; the finally restores the console even if the
	/// action throws.
	/// </summary>
	static string Output(Action action)
	{
		StringWriter sw = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(sw);
		try { action(); }
		finally { Console.SetOut(old); }
		return sw.ToString();
	}

	[Fact]
	public void MenuShowsGoldScoreCountsMusicAndBanner()
	{
		Game.Fresh();
		Game.data.SetGold(12345);
		Game.data.SetScore(3000);
		Game.data.SetHaveCar(2);
		Game.data.SetHaveUser(1);
		Game.data.SetHaveUser(3);
		// Turned off first, so the later assert proves that loading the menu turns the banner on.
		Advertisement.Banner.isShowing = false;
		Game.Load("MainScene");
		UIMainDlg m = UIMainDlg.instance;
		// Gold and score use thousands separators. The car count is 2 because car 0 is owned from
		// the start (see ShopPricesOwnershipAndShortGold), plus car 2. The user count 3 is users
		// 0, 1 and 3.
		Assert.Equal("12,345", m.textGold.text);
		Assert.Equal("3,000", m.textHightScore.text);
		Assert.Equal("2", m.textCarCount.text);
		Assert.Equal("3", m.textUserCount.text);
		Assert.Equal("bgm_main", Music().Single().clip.name);
		Assert.True(Advertisement.Banner.isShowing);

		// Owning the ad-removal item and reloading must leave the banner off.
		Own("inapp_ads");
		Game.Load("MainScene");
		Assert.False(Advertisement.Banner.isShowing);
		Game.NoErrors();
	}

	[Fact]
	public void StartFadesThenLoadsThePlaySceneAndCountsThePlay()
	{
		Menu();
		Game.Click("btnStart");
		// Half a second in, the scene is unchanged and the fade image is about half opaque; by 1.1
		// s the play scene is loaded and one play is counted.
		Game.Wait(0.5f);
		Assert.Equal("MainScene", Engine.sceneName);
		Assert.InRange(UIMainDlg.instance.fade.img.color.a, 0.4f, 0.6f);
		Game.Wait(0.6f);
		Assert.Equal("PlayScene", Engine.sceneName);
		Assert.Equal(1, GameBaseMgr.Instance.playCount);
		Game.NoErrors();
	}

	[Fact]
	public void CarShopSlidesBuysForGoldAndStartsWithTheCar()
	{
		UIShopDlg shop = Menu(1500).shopDlg;
		Game.Click("btnShop");
		// At slot 0 the left arrow is disabled and, of the first three slots, only slot 0 is
		// unlocked.
		Assert.False(shop.left.interactable);
		Assert.Equal(new[] { false, true, true }, Locks(shop).Take(3));
		// One right click slides the strip by 155 units: partway, about -45, after 0.1 s and
		// settled at -155 by 0.4 s. The centred slot is then at full scale and its neighbour at
		// half, and the price shown is car 1's 1000.
		Game.Click("shopDlg/right");
		Game.Wait(0.1f);
		Assert.Equal(-45f, shop.chiled.localPosition.x, 2);
		Game.Wait(0.3f);
		Assert.Equal(-155f, shop.chiled.localPosition.x);
		Assert.Equal(0.5f, shop.shopslotlist[0].transform.localScale.x);
		Assert.Equal(1f, shop.shopslotlist[1].transform.localScale.x);
		Assert.True(shop.left.interactable);
		Assert.Equal("1,000", shop.textGold.text);

		// 1500 - 1000 leaves 500, and both the gold and the car read back from storage, so a
		// purchase is saved at once.
		Game.Click("shopDlg/btnBuy");
		Assert.Equal(500, Game.data.getGold);
		Assert.False(shop.shopslotlist[1].imgLock.activeSelf);
		Assert.True(Saved().IsHaveCar(1));
		Assert.Equal(500, Saved().getGold);

		// Eight more steps reach slot 9, at 9 × 155, where the right arrow is disabled; eight
		// steps left return to slot 1.
		Browse("shopDlg/right", 8);
		Assert.Equal(-9 * 155f, shop.chiled.localPosition.x);
		Assert.False(shop.right.interactable);
		Browse("shopDlg/left", 8);
		Assert.Equal(-155f, shop.chiled.localPosition.x);

		// Starting from the shop plays with the car on show, so exactly one car model, index 1, is
		// active in the play scene.
		Game.Click("shopDlg/btnStart");
		Game.Wait(1.2f);
		Assert.Equal("PlayScene", Engine.sceneName);
		Assert.Equal(1, Game.data.carIndex);
		Assert.Equal(1, Array.FindIndex(Game.Find<CarLogic>().car_objectlist, c => c.activeSelf));
		Assert.Equal(1, Game.Find<CarLogic>().car_objectlist.Count(c => c.activeSelf));
		Game.NoErrors();
	}

	[Fact]
	public void ShopPricesOwnershipAndShortGold()
	{
		UIShopDlg shop = Menu(999).shopDlg;
		GameDataManagement d = Game.data;
		// Car n costs 1000 + (n - 1) × 2000, so car 5 costs 9000. Cars 6 and 9 cost long.MaxValue,
		// so gold can never buy them. Character n costs 3000 × n.
		for (int n = 1; n < 10; n++)
			Assert.Equal(n == 6 || n == 9 ? long.MaxValue : 1000 + (n - 1) * 2000, d.GetNeedGold_car(n));
		for (int n = 1; n < 5; n++)
			Assert.Equal(3000 * n, d.GetNeedGold_user(n));
		Assert.True(d.IsHaveCar(0) && d.IsHaveUser(0));

		// With 999 gold, one short of car 1's 1000, the buy changes nothing: gold, ownership, the
		// buy button and the lock stay as they were, and nothing is written under "gamedata".
		Game.Click("btnShop");
		Browse("shopDlg/right", 1);
		Game.Click("shopDlg/btnBuy");
		Assert.Equal(999, d.getGold);
		Assert.False(d.IsHaveCar(1));
		Assert.True(shop.btnBuy.gameObject.activeSelf);
		Assert.True(shop.shopslotlist[1].imgLock.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("gamedata"));

		// Setting the same character twice counts it once: users 0 and 2 give 2.
		d.SetHaveUser(2);
		d.SetHaveUser(2);
		Assert.Equal(2, d.GetUserCount());
		Game.NoErrors();
	}

	[Fact]
	public void InAppCarsAskTheStoreAndUnlockOnlyWhenOwned()
	{
		Game.Fresh();
		// carIndex 6 makes the shop open on slot 6, an in-app car: the gold buy button is hidden
		// and the price reads "$".
		Game.data.carIndex = 6;
		Game.Load("MainScene");
		UIShopDlg shop = UIMainDlg.instance.shopDlg;
		Game.Click("btnShop");
		Assert.False(shop.btnBuy.gameObject.activeSelf);
		Assert.Equal("$", shop.textInappCost.text);
		// Slot 6 asks the store for inapp_car_1 and, three steps right, slot 9 asks for
		// inapp_car_2. The requests alone unlock nothing, and the start button stays hidden.
		Game.Click("shopDlg/btnInapp");
		Browse("shopDlg/right", 3);
		Assert.Equal("$", shop.textInappCost.text);
		Game.Click("shopDlg/btnInapp");
		Assert.Equal(new[] { ("inapp_car_1", "kij"), ("inapp_car_2", "kij") }, Store.PurchaseRequests);
		Assert.True(Locks(shop)[6] && Locks(shop)[9]);
		Assert.False(shop.btnStart.gameObject.activeSelf);

		// Only once the SKU is owned and ResetInappData rereads the store does slot 9 unlock and
		// show start; slot 6 stays locked.
		Own("inapp_car_2");
		shop.ResetInappData();
		Assert.True(shop.btnStart.gameObject.activeSelf);
		Assert.False(shop.btnBuy.gameObject.activeSelf);
		Assert.False(Locks(shop)[9]);
		Assert.True(Locks(shop)[6]);
		Game.NoErrors();
	}

	[Fact]
	public void CharacterShopBuysForGoldAndStartsWithTheFace()
	{
		// Two steps right is slot 2, at -310 (2 × 155), priced 6000; 7000 - 6000 leaves 1000
		// saved.
		UIShopDlg users = Menu(7000).userDlg;
		Game.Click("btnUser");
		Browse("userDlg/right", 2);
		Assert.Equal(-310f, users.chiled.localPosition.x);
		Assert.Equal("6,000", users.textGold.text);
		Game.Click("userDlg/btnBuy");
		Assert.Equal(1000, Saved().getGold);
		Assert.True(Saved().IsHaveUser(2));
		Assert.False(users.shopslotlist[2].imgLock.activeSelf);

		// Starting uses the chosen character: of the play dialog's faces, only index 2 is active,
		// in its idle state.
		Game.Click("userDlg/btnStart");
		Game.Wait(1.2f);
		Assert.Equal(2, Game.data.userIndex);
		UIFaceLogic[] faces = UIPlayDlg.instance.users;
		Assert.Equal(new[] { faces[2] }, faces.Where(f => f.gameObject.activeSelf));
		Assert.True(faces[2].idle.activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void OptionsSoundLinkRestoreAndCredits()
	{
		UIMainDlg m = Menu();
		// menuPanel/btnCredit opens the option dialog, not the credits; the credits come from
		// optionDlg/btnCredit further down.
		Game.Click("menuPanel/btnCredit");
		Assert.True(m.optionDlg.isOpen);
		// The toggle writes 0 to both bgm and sound and mutes the effects and the music; the -1
		// default makes the asserts fail if a key was never written. Toggling again restores 1.
		Game.Click("toggle_sound");
		Assert.Equal(0f, PlayerPrefs.GetFloat("bgm", -1f));
		Assert.Equal(0f, PlayerPrefs.GetFloat("sound", -1f));
		Assert.Equal(0f, SoundMgr.Instance.getVolume_effect);
		Assert.Equal(0f, Music().Single().volume);
		Game.Click("toggle_sound");
		Assert.Equal(1f, PlayerPrefs.GetFloat("bgm", -1f));
		Assert.Equal(1f, PlayerPrefs.GetFloat("sound", -1f));
		Assert.Equal(1f, Music().Single().volume);

		// Cleared so that Single() sees only the restore message.
		AndroidMessage.Messages.Clear();
		string output = Output(() => { Game.Click("btnFacebook"); Game.Click("btnResetInapp"); });
		Assert.Contains("[url] https://www.facebook.com/", output);
		Assert.Contains("[store] retrieve", output);
		Assert.Equal(("", "YOUR PHRCHASES WERE SUCCESSFULLY RESTORED"), AndroidMessage.Messages.Single());

		Game.Click("optionDlg/btnCredit");
		Assert.True(m.creditDlg.isOpen);
		Game.NoErrors();
	}

	[Fact]
	public void RankAchievementsAndReachedResults()
	{
		Menu();
		// Compared with the counts taken before the clicks, because Game.Fresh clears
		// Social.scores and Social.achievements but not these counters.
		int boards = Social.leaderboardShown, achievements = Social.achievementsShown;
		Game.Click("btnRank");
		Game.Click("btnAchievement");
		Assert.Equal(boards + 1, Social.leaderboardShown);
		Assert.Equal(achievements + 1, Social.achievementsShown);

		GameDataManagement d = Game.data;
		// Each stat sits at its threshold or one under: score and collected gold are one short,
		// and monster and car kills are equal. Cars run through achievement_buy_car while
		// characters stop one short. The expected unlocks are exactly monster kills, car purchase
		// and car kills, each at 100, and the score is still posted.
		d.SetScore(Define.achievement_score - 1);
		d.kill_monster = Define.achievement_kill_monster;
		d.collect_gold = Define.achievement_collect_gold - 1;
		d.kill_car = Define.achievement_kill_car;
		for (int i = 1; i <= Define.achievement_buy_car; i++)
			d.SetHaveCar(i);
		for (int i = 1; i < Define.achievement_buy_user; i++)
			d.SetHaveUser(i);
		CloudMgr.Instance.GameResult();
		Assert.Equal(("leaderboard_score", Define.achievement_score - 1), Social.scores.Single());
		Assert.Equal(new[] { CloudMgr.achievement_kill_monster, CloudMgr.achievement_buy_car, CloudMgr.achievement_kill_car },
			Social.achievements.Select(a => a.id));
		Assert.All(Social.achievements, a => Assert.Equal(100.0, a.progress));
		Game.NoErrors();
	}

	[Fact]
	public void RewardAdGivesGoldOnceAndHides()
	{
		UIMainDlg m = Menu();
		// The reward ad pays 1000 gold, saves it and hides its button before any frame passes; the
		// gold label updates only after a frame.
		Game.Click("btnAds");
		Assert.Equal("rewardedVideo", Advertisement.shown.Single());
		Assert.Equal(1000, Saved().getGold);
		Assert.False(m.btnAds.gameObject.activeSelf);
		Game.Wait(0.1f);
		Assert.Equal("1,000", m.textGold.text);
		Game.NoErrors();
	}

	[Fact]
	public void RemoveAdsAsksTheStoreAndHidesOnceOwned()
	{
		UIMainDlg m = Menu();
		// A request alone keeps the ads. IsHideAds turns true the moment the SKU is owned, while
		// the banner and button change on the following frames.
		Game.Click("btnAdDelete");
		Assert.Equal("inapp_ads", Store.PurchaseRequests.Single().sku);
		Game.Wait(0.1f);
		Assert.False(InappMgr.Instance.IsHideAds());
		Assert.True(Advertisement.Banner.isShowing);
		Assert.True(m.btnAdDelete.gameObject.activeSelf);

		Own("inapp_ads");
		Assert.True(InappMgr.Instance.IsHideAds());
		Game.Wait(0.1f);
		Assert.False(Advertisement.Banner.isShowing);
		Assert.False(m.btnAdDelete.gameObject.activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void EscapeClosesDialogsInOrderThenExits()
	{
		UIMainDlg m = Menu();
		// Escape with nothing open opens the exit dialog, and four more dialogs are opened on top.
		// Each Escape closes the newest, so the open set shrinks from the front of order, which
		// lists the dialogs newest first.
		Game.Key();
		Assert.True(m.exitDlg.isOpen);
		Game.Click("btnUser");
		Game.Click("menuPanel/btnCredit");
		Game.Click("optionDlg/btnCredit");
		Game.Click("btnShop");
		MonoBehaviour[] order = { m.shopDlg, m.creditDlg, m.optionDlg, m.userDlg, m.exitDlg };
		for (int i = 0; i < order.Length; i++)
		{
			Assert.Equal(order.Skip(i), order.Where(d => d.gameObject.activeSelf));
			Game.Key();
		}
		Assert.DoesNotContain(order, d => d.gameObject.activeSelf);

		// With every dialog closed, Escape reopens the exit dialog. Cancel closes it, and exit
		// ends the app through Application.Quit, which sets Engine.hasQuit.
		Game.Key();
		Game.Click("exitDlg/btnCancel");
		Assert.False(m.exitDlg.isOpen);
		Game.Key();
		Game.Click("exitDlg/btnExit");
		Assert.True(Engine.hasQuit);
		Game.NoErrors();
	}

	[Fact]
	public void SoundMusicPerScenePooledEffectsSavedVolumesAndGate()
	{
		Game.Fresh();
		// The volumes are saved before the menu loads, so the sound manager starts with them.
		PlayerPrefs.SetFloat("bgm", 0.25f);
		PlayerPrefs.SetFloat("sound", 0.5f);
		Game.Load("MainScene");
		SoundMgr sm = SoundMgr.Instance;
		Assert.Equal(0.5f, sm.getVolume_effect);
		Assert.Equal(0.25f, Music().Single().volume);
		Assert.Equal("bgm_main", Music().Single().clip.name);

		// Two plays of one clip at once use different sources. Once the first has finished and
		// gone inactive (by 0.3 s), the next play reuses it and adds no child.
		Sound a = sm.PlayEffectSound("Sound/Coin");
		Assert.NotSame(a, sm.PlayEffectSound("Sound/Coin"));
		Assert.Equal(0.5f, a.sound_audio.volume);
		Game.Wait(0.3f);
		Assert.False(a.gameObject.activeSelf);
		int count = sm.transform.childCount;
		Assert.Same(a, sm.PlayEffectSound("Sound/Coin"));
		Assert.Equal(count, sm.transform.childCount);

		// At zero effect volume nothing plays and no source is added.
		sm.SetVolume_effect(0f);
		Assert.Null(sm.PlayEffectSound("Sound/Coin"));
		Assert.Equal(count, sm.transform.childCount);

		// The play scene switches the music track but keeps the saved 0.25 volume.
		Game.Play();
		Assert.Equal("bgm_play", Music().Single().clip.name);
		Assert.Equal(0.25f, Music().Single().volume);
		Game.NoErrors();
	}

	[Fact]
	public void SavedGameRoundTripClampsDefaultsAndMissingEntries()
	{
		Game.Fresh();
		GameDataManagement d = Saved();
		Assert.Equal(0, d.getGold);
		Assert.Equal(1, d.GetCarCount());
		Assert.True(d.IsHaveCar(0) && !d.IsHaveCar(1) && d.IsHaveUser(0));

		// Negative amounts added to zero leave gold, score and cash at 0.
		d.AddGold(-5);
		d.AddScore(-5);
		d.AddCash(-5);
		Assert.Equal(new long[] { 0, 0, 0 }, new[] { d.getGold, d.getScore, d.getCash });

		d.SetGold(1234);
		d.SetCash(7);
		d.SetScore(99);
		d.carIndex = 3;
		d.userIndex = 2;
		d.kill_monster = 11;
		d.collect_gold = 22;
		d.kill_car = 33;
		d.SetHaveCar(3);
		d.SetHaveCar(5);
		d.SetHaveUser(4);
		// Everything set above survives Save and a new Load; cars 0, 3 and 5 give a count of 3.
		d.Save();
		GameDataManagement r = Saved();
		Assert.Equal(new long[] { 1234, 7, 99, 3, 2, 11, 22, 33 },
			new[] { r.getGold, r.getCash, r.getScore, r.carIndex, r.userIndex, r.kill_monster, r.collect_gold, r.kill_car });
		Assert.True(r.IsHaveCar(3) && r.IsHaveCar(5) && r.IsHaveUser(4));
		Assert.Equal(3, r.GetCarCount());

		// A hand-written record holding only gold, c_c and c_0: the fields it leaves out load as
		// 0, and the asserts expect car 4 owned and GetHaveCar to give 2.
		PlayerPrefs.SetString("gamedata", "{\"gold\":\"5\",\"c_c\":\"2\",\"c_0\":\"4\"}");
		r = Saved();
		Assert.Equal(new long[] { 5, 0, 0, 0 }, new[] { r.getGold, r.getScore, r.kill_monster, r.kill_car });
		Assert.True(r.IsHaveCar(4));
		Assert.Equal(2, r.GetHaveCar());
	}
}
