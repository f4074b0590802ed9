/*
 * Checks a set of gameplay, UI and resource helpers by driving them directly or through the test
 * harness (Game, Engine) and asserting positions, rotations, texts and states after a set number
 * of frames or seconds. Most tests start with Game.Fresh so no state carries over from the test
 * before. Several end with Game.NoErrors so that logged errors also fail the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uTools;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Allows up to 0.01 units of float drift between positions or Euler angles, and prints both
	/// vectors on failure.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 0.01f, want + " / " + got); }

	/// <summary>
	/// Builds one table row whose language columns are the given text plus a column suffix, so
	/// Row(7, "a") gives "akr", "ajp", "aen" and "acn".
	/// </summary>
	static Dictionary<string, string> Row(int i, string s)
	{
		return new Dictionary<string, string> { { "index", "" + i }, { "KR", s + "kr" }, { "JP", s + "jp" }, { "EN", s + "en" }, { "CN", s + "cn" } };
	}

	/// <summary>
	/// Creates the GameObject with a RectTransform so UI components such as Image and Text can be
	/// added to it.
	/// </summary>
	static T Make<T>(Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name, typeof(RectTransform));
		go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	[Fact]
	public void StringTableRoundTripsPicksTheLanguageAndLabelsTheTutorial()
	{
		Game.Fresh();
		// Rows are written out of order and index 7 appears twice. The lookups below expect 7 to
		// resolve to "a", the first of the two rows with that index.
		new StringTable(new List<Dictionary<string, string>> { Row(8, "b"), Row(7, "a"), Row(7, "x") }).WriteTable("Table/TestTable");
		StringTable t = new StringTable("Table/TestTable");
		// Deletes the written asset right after it is read back, so the table stays loaded in
		// memory only.
		File.Delete(Path.Combine(Application.dataPath, "Resources", "Table", "TestTable.bytes"));
		// French has no column of its own and is expected to fall back to English. Both Chinese
		// variants are expected to use the CN column.
		var langs = new[] { (SystemLanguage.Korean, "kr"), (SystemLanguage.Japanese, "jp"), (SystemLanguage.Chinese, "cn"), (SystemLanguage.English, "en"), (SystemLanguage.French, "en"), (SystemLanguage.ChineseSimplified, "cn"), (SystemLanguage.ChineseTraditional, "cn") };
		foreach (var (lang, col) in langs)
		{
			t.SetCurLanguageType(lang);
			Assert.Equal("a" + col, t.GetText(7));
			Assert.Equal("b" + col, t.GetText(8));
		}
		// A missing index returns a message text instead of throwing.
		Assert.StartsWith("con't find", t.GetText(9));

		// The shipped table must have real text for indices 1 to 4 in every language. Indices 2
		// and 3 must keep a "{0}" placeholder for formatting.
		StringTable s = TableMgr.Instance.stringTable;
		foreach (var (lang, _) in langs.Take(4))
		{
			s.SetCurLanguageType(lang);
			for (int i = 1; i <= 4; i++)
				Assert.Matches("^(?!con't).", s.GetText(i));
			Assert.Contains("{0}", s.GetText(2));
			Assert.Contains("{0}", s.GetText(3));
		}
		// With Unknown set, the tutorial text checked below must still equal whatever index 4
		// resolves to.
		s.SetCurLanguageType(SystemLanguage.Unknown);
		Engine.LoadScene("PlayScene");
		Game.Wait(0.1f);
		Assert.True(UIPlayDlg.instance.tutorial.isOpen);
		Assert.Equal(s.GetText(4), Game.Find<UIShowText>().textDest.text);
		Game.NoErrors();
	}

	[Fact]
	public void MoversStepLandArcAndFollowThePath()
	{
		Game.Fresh();
		Engine.Frame();
		DirectionMover d = new DirectionMover();
		d.SetOrgMoveSpeed(60f);
		d.SetTarget(new Vector3(0f, 0f, 5f));
		d.Start();
		d.Update();
		// At speed 60 one Update is expected to move one unit, so ten updates reach z = 10 and
		// pass the target at z = 5 without stopping.
		Near(Vector3.forward, d.getPos);
		for (int i = 0; i < 9; i++)
			d.Update();
		Near(new Vector3(0f, 0f, 10f), d.getPos);
		Near(new Vector3(0f, 0f, 0f), d.getRot.eulerAngles);
		// Changing direction turns the mover on the next Update; the +X direction gives a yaw of
		// 90 degrees.
		d.SetDirection(new Vector3(1f, 0f, 0f));
		d.Update();
		Near(new Vector3(0f, 90f, 0f), d.getRot.eulerAngles);

		DirectionMover_2d d2 = new DirectionMover_2d();
		d2.SetOrgMoveSpeed(60f);
		d2.SetDirection(new Vector3(1f, 0f, 0f));
		d2.Start();
		d2.Update();
		Near(new Vector3(1f, 0f, 0f), d2.getPos);
		// The 2D mover moves along X but never changes its rotation.
		Assert.Equal(Quaternion.identity, d2.getRot);

		TargetMover m = new TargetMover();
		m.SetOrgMoveSpeed(60f);
		m.SetTarget(new Vector3(0f, 0f, 2.5f));
		m.Start();
		m.Update();
		m.Update();
		// Two one-unit steps reach z = 2. The third step would overshoot 2.5, so it must clamp
		// exactly onto the target and stop.
		Near(new Vector3(0f, 0f, 2f), m.getPos);
		m.Update();
		Assert.True(m.isStop);
		Assert.Equal(new Vector3(0f, 0f, 2.5f), m.getPos);

		TargetCurveMover c = new TargetCurveMover();
		c.SetOrgMoveSpeed(6f);
		c.SetTarget(new Vector3(4f, 0f, 0f));
		c.Start();
		float top = 0f;
		for (int i = 0; i < 200 && !c.isStop; i++)
		{
			c.Update();
			top = System.Math.Max(top, c.getPos.y);
		}
		Assert.True(c.isStop);
		// A 4-unit hop is expected to peak at a height of 1 and land exactly on the target.
		Assert.Equal(1f, top, 2);
		Assert.Equal(new Vector3(4f, 0f, 0f), c.getPos);
		// Restarting with a new target must send the mover back along a new arc.
		c.SetTarget(Vector3.zero);
		c.Start();
		for (int i = 0; i < 200 && !c.isStop; i++)
			c.Update();
		Assert.Equal(Vector3.zero, c.getPos);

		TargetNavPathMover n = new TargetNavPathMover();
		n.SetOrgMoveSpeed(60f);
		n.SetTarget(new Vector3(3f, 0f, 4f));
		n.Start();
		// The target is 5 units away (a 3-4-5 triangle), so four unit steps leave the mover short
		// of it. It must have stopped exactly on the target by the sixth update.
		for (int i = 0; i < 4; i++)
			n.Update();
		Assert.False(n.isStop);
		n.Update();
		n.Update();
		Assert.True(n.isStop);
		Assert.Equal(new Vector3(3f, 0f, 4f), n.getPos);
	}

	[Fact]
	public void RotationHelpersKeepTheirAxes()
	{
		Vector3 dir = new Vector3(1f, -1f, 1f);
		Quaternion q = Quaternion.Euler(10f, 20f, 30f);
		// dir (1, -1, 1) has yaw atan2(1, 1) = 45 degrees and downward pitch atan(1 / sqrt 2) ≈
		// 35.26 degrees. Each helper keeps only its own axes, whatever q held before.
		Near(new Vector3(35.26f, 0f, 0f), Mover.GetRotateX(q, dir, 10f).eulerAngles);
		Near(new Vector3(0f, 45f, 0f), Mover.GetRotateY(q, dir, 10f).eulerAngles);
		Near(new Vector3(35.26f, 45f, 0f), Mover.GetLookRotate(q, dir, 10f).eulerAngles);
		Near(new Vector3(0f, 45f, 0f), Mover.GetLookRotateY(Vector3.one, Vector3.one + dir).eulerAngles);
		// A zero horizontal offset must give identity, and a zero direction must leave q
		// unchanged.
		Assert.Equal(Quaternion.identity, Mover.GetLookRotateY(Vector3.zero, Vector3.up));
		Assert.Equal(q, Mover.GetRotateY(q, Vector3.zero, 10f));
	}

	[Fact]
	public void ResUtilLoadsAttachesFindsAndDestroys()
	{
		Game.Fresh();
		Assert.Equal("button", ResUtil.LoadAudioClip("sound/button").name);
		Assert.Null(ResUtil.LoadAudioClip(""));
		Assert.NotEmpty(ResUtil.LoadTextAsset("Table/StringTable").bytes);
		// Paths under Assets/Resources are expected to lose that prefix and become lower case.
		// Other paths give the bare name.
		Assert.Equal("ui/icons/btn", ResUtil.GetEditSelectResPath("Assets/Resources/UI/Icons", "btn"));
		Assert.Equal("btn", ResUtil.GetEditSelectResPath("Assets/UI", "btn"));

		Transform root = new GameObject("root").transform, a = new GameObject("a").transform, leaf = new GameObject("leaf").transform;
		root.position = new Vector3(1f, 2f, 3f);
		leaf.position = new Vector3(9f, 9f, 9f);
		leaf.localScale = Vector3.one * 3f;
		// Attaching is expected to reset local position and scale, so leaf ends up at root's
		// position with scale 1 despite its own values.
		ResUtil.SetAttach(a, root);
		ResUtil.SetAttach(leaf, a);
		Assert.Equal(root.position, leaf.position);
		Assert.Equal(Vector3.one, leaf.localScale);
		// FindName searches recursively and includes the root itself.
		Assert.Same(leaf, ResUtil.FindName(root, "leaf"));
		Assert.Same(root, ResUtil.FindName(root, "root"));
		Assert.Null(ResUtil.FindName(root, "none"));

		// Destruction is deferred: the child is still counted until the frame ends, and after that
		// the leaf reference compares equal to null.
		ResUtil.DestoryChild(root);
		Assert.Equal(1, root.childCount);
		Engine.Frame();
		Assert.Equal(0, root.childCount);
		Assert.True(leaf == null);
	}

	[Fact]
	public void AdsPanelMovesOnceAdsAreRemoved()
	{
		Game.Fresh();
		Game.Load("MainScene");
		RectTransform panel = (RectTransform)Game.Find<UIAds>().transform;
		// The panel sits at y = 100 until the ad-removal purchase is owned, then drops to 0 one
		// frame later.
		Assert.Equal(100f, panel.anchoredPosition.y);
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Add(new GooglePurchaseTemplate { SKU = "inapp_ads" });
		Engine.Frame();
		Assert.Equal(0f, panel.anchoredPosition.y);
		Game.NoErrors();
	}

	[Fact]
	public void SmallComponentsTimeOutSpinDragAndFade()
	{
		Game.Fresh();
		LifePanel life = Make<LifePanel>();
		life.icons = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
		// With a life count of 2, only the first two of the three icons stay active.
		life.UpdateLife(2);
		Assert.Equal(new[] { true, true, false }, life.icons.Select(i => i.activeSelf));

		RotateLogic spin = Make<RotateLogic>();
		uDragObject drag = Make<uDragObject>();
		drag.target = Make<Image>().GetComponent<RectTransform>();
		drag.target.localPosition = new Vector3(1f, 2f, 0f);
		// A drag moves the target by the pointer delta, from (1, 2) to (11, 7), and the dragging
		// object itself is expected to stay at the origin.
		drag.OnDrag(new PointerEventData { delta = new Vector2(10f, 5f) });
		ActionEffect effect = Make<ActionEffect>();
		effect.Open();
		UITalk talk = Make<UITalk>();
		talk.textTalk = Make<Text>(talk.transform);
		talk.Open("hi");
		UIFade fade = Make<UIFade>();
		fade.img = fade.gameObject.AddComponent<Image>();
		fade.Open();

		Game.Wait(0.25f);
		// After 0.25 s the spinner is expected at 90 degrees of yaw, and the fade image alpha at
		// 0.75.
		Near(new Vector3(0f, 90f, 0f), spin.transform.localRotation.eulerAngles);
		Near(new Vector3(11f, 7f, 0f), drag.target.localPosition);
		Near(Vector3.zero, drag.transform.localPosition);
		Assert.Equal(0.75f, fade.img.color.a, 2);
		// The fade closes itself within about a second. The effect and the talk bubble each hide
		// after their own longer delays.
		Game.Wait(0.8f);
		Assert.False(fade.isOpen);
		Assert.True(effect.gameObject.activeSelf);
		Game.Wait(1f);
		Assert.False(effect.gameObject.activeSelf);
		Assert.True(talk.isOpen);
		Assert.Equal("hi", talk.textTalk.text);
		Game.Wait(1f);
		Assert.False(talk.isOpen);

		int done = 0;
		// Closing fades back in: after 0.9 s the alpha is 0.9 and the callback has not run yet. It
		// runs exactly once at about 1 s.
		fade.Close(() => done++);
		Game.Wait(0.9f);
		Assert.Equal(0, done);
		Assert.Equal(0.9f, fade.img.color.a, 2);
		Game.Wait(0.2f);
		Assert.True(done == 1 && fade.isOpen);
		Game.NoErrors();
	}

	[Fact]
	public void EnemyStateChangesOnItsNextUpdate()
	{
		Game.Fresh();
		Vector3 car = Game.Play(track: false).car.transform.position;
		// While paused, the death state is queued as the next state, and the current state stays
		// IDLE until play resumes and a frame passes.
		Game.Click("btnPause");
		Enemy e = Game.Spawn("monster", car);
		Engine.Frame();
		Assert.Equal(Enemy.eSTATE.DEATH, e.getState.getNextFsmType);
		Assert.Equal(Enemy.eSTATE.IDLE, e.getState.getCurStateType);
		Game.Click("pauseDlg/btnPlay");
		Engine.Frame();
		Assert.Equal(Enemy.eSTATE.DEATH, e.getState.getCurStateType);
		// Init queues IDLE in the same way, so the switch only shows after the next frame.
		e.Init(new Vector3(2.1f, 0f, 50f));
		Assert.Equal(Enemy.eSTATE.DEATH, e.getState.getCurStateType);
		Engine.Frame();
		Assert.Equal(Enemy.eSTATE.IDLE, e.getState.getCurStateType);

		Enemy comet = Game.Spawn("monster_comet", UIPlayDlg.instance.car.transform.position + new Vector3(3f, 0f, 3f));
		// The comet is expected to use physics, and once its velocity is zeroed it must stay at
		// rest.
		Game.Wait(0.05f);
		Assert.False(comet.m_rigidbody.isKinematic);
		comet.m_rigidbody.velocity = Vector3.zero;
		Game.Wait(0.05f);
		Assert.Equal(Vector3.zero, comet.m_rigidbody.velocity);
		Game.NoErrors();
	}

	[Fact]
	public void StageLogicDrawsByWeight()
	{
		Game.Fresh();
		GameObject seg = new GameObject("seg");
		seg.SetActive(false);
		StageLogic stage = seg.AddComponent<StageLogic>();
		stage.prefabList = new[] { "a", "b", "c" }.Select(n => { GameObject p = new GameObject(n); Engine.MakePrefab(p); return p; }).ToArray();
		// With weights 0 and 3, prefab "a" must never be drawn. The 130 to 170 range allows for
		// random spread around 150 of the 200 points going to "b", and "c" takes the rest.
		stage.spawnRate = new[] { 0, 3 };
		stage.enemyList = Enumerable.Range(0, 200).Select(i => Make<EnemyPont>(seg.transform)).ToArray();
		stage.Init(Vector3.zero);
		Engine.Frame();
		var drawn = stage.enemyList.GroupBy(p => p.transform.GetChild(0).name).ToDictionary(g => g.Key, g => g.Count());
		Assert.False(drawn.ContainsKey("a(Clone)"));
		Assert.InRange(drawn["b(Clone)"], 130, 170);
		Assert.Equal(200, drawn["b(Clone)"] + drawn["c(Clone)"]);
		Game.NoErrors();
	}
}
