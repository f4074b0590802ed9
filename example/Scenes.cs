// The scenes of the game, built in code as the engine's editor would have saved them: every object
// the scripts read, named after the field that holds it.
using UnityEngine;
using UnityEngine.UI;
using uTools;

public static class Scenes
{
	public static void Register()
	{
		// Program.Start loads IntroScene by this name, so the two names must match.
		Engine.RegisterScene("IntroScene", BuildIntro);
		Engine.RegisterScene("MainScene", BuildMain);
		Engine.RegisterScene("PlayScene", BuildPlay);
	}

	#region helpers
	/// <summary>
	/// A null parent leaves the object at the root. An object made inactive is not returned by
	/// FindObjectsOfType, so Program's show and click skip it.
	/// </summary>
	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (null != parent)
			go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Txt(string name, Transform parent) { return Add<Text>(name, parent); }
	static Button Btn(string name, Transform parent) { return Add<Button>(name, parent); }

	/// <summary>
	/// Names get an index suffix: Objs("missile", 3, ...) makes missile0, missile1 and missile2.
	/// </summary>
	static GameObject[] Objs(string name, int count, Transform parent, bool active = true)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
			list[i] = Obj(name + i, parent, active);
		return list;
	}

	/// <summary>
	/// The Image sits on the fade object itself and reaches UIFade through its img field.
	/// </summary>
	static UIFade Fade(Transform parent)
	{
		UIFade fade = Add<UIFade>("fade", parent);
		fade.img = fade.gameObject.AddComponent<Image>();
		return fade;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}
	#endregion

	static void BuildIntro()
	{
		UIIntroDlg intro = Add<UIIntroDlg>("UIIntroDlg", null);
		intro.fade = Fade(intro.transform);
	}

	static void BuildMain()
	{
		UIMainDlg main = Add<UIMainDlg>("UIMainDlg", null);
		Transform t = main.transform;
		main.fade = Fade(t);

		// The menu panel makes room for the banner while ads are shown.
		UIAds panel = new GameObject("menuPanel", typeof(RectTransform)).AddComponent<UIAds>();
		panel.transform.SetParent(t);
		panel.on = 0f;
		panel.off = 100f;
		Transform menu = panel.transform;
		// The menu widgets are children of the panel, so their paths read
		// UIMainDlg/menuPanel/btnStart and so on.
		main.btnStart = Btn("btnStart", menu);
		main.textGold = Txt("textGold", menu);
		main.textHightScore = Txt("textHightScore", menu);
		main.textCarCount = Txt("textCarCount", menu);
		main.textUserCount = Txt("textUserCount", menu);
		main.btnShop = Btn("btnShop", menu);
		main.btnUser = Btn("btnUser", menu);
		main.btnCredit = Btn("btnCredit", menu);
		main.btnRank = Btn("btnRank", menu);
		main.btnAchievement = Btn("btnAchievement", menu);
		main.btnAds = Btn("btnAds", menu);
		main.btnAdDelete = Btn("btnAdDelete", menu);

		// The car shop gets ten slots and the user shop five. Shop adds the in-app button and its
		// cost text only for the car shop.
		main.shopDlg = Shop("shopDlg", t, UIShopDlg.eKIND.car, 10);
		main.userDlg = Shop("userDlg", t, UIShopDlg.eKIND.user, 5);

		main.creditDlg = Add<UICreditDlg>("creditDlg", t);
		main.creditDlg.btnClose = Btn("btnClose", main.creditDlg.transform);

		// The credit, option and exit dialogs each hold a btnClose, so a click by path needs the
		// dialog name, as in optionDlg/btnClose.
		UIOptionDlg option = main.optionDlg = Add<UIOptionDlg>("optionDlg", t);
		option.btnCredit = Btn("btnCredit", option.transform);
		option.btnFacebook = Btn("btnFacebook", option.transform);
		option.toggle_sound = Add<Toggle>("toggle_sound", option.transform);
		option.btnResetInapp = Btn("btnResetInapp", option.transform);
		option.btnClose = Btn("btnClose", option.transform);

		UIExitDlg exit = main.exitDlg = Add<UIExitDlg>("exitDlg", t);
		exit.btnExit = Btn("btnExit", exit.transform);
		exit.btnCancel = Btn("btnCancel", exit.transform);
		exit.btnClose = Btn("btnClose", exit.transform);
	}

	static UIShopDlg Shop(string name, Transform parent, UIShopDlg.eKIND kind, int slots)
	{
		UIShopDlg shop = Add<UIShopDlg>(name, parent);
		Transform t = shop.transform;
		shop.kind = kind;
		shop.left = Btn("left", t);
		shop.right = Btn("right", t);
		shop.btnClose = Btn("btnClose", t);
		shop.btnBuy = Btn("btnBuy", t);
		// textGold is a child of btnBuy, giving the path UIMainDlg/shopDlg/btnBuy/textGold. The
		// shop keeps it on its textGold field.
		shop.textGold = Txt("textGold", shop.btnBuy.transform);
		shop.btnStart = Btn("btnStart", t);
		// Only cars are sold in-app.
		if (kind == UIShopDlg.eKIND.car)
		{
			shop.btnInapp = Btn("btnInapp", t);
			shop.textInappCost = Txt("textInappCost", shop.btnInapp.transform);
		}
		// The slots hang under chiled, not directly under the dialog, so their paths read
		// shopDlg/chiled/slot0.
		shop.chiled = Obj("chiled", t).transform;
		shop.shopslotlist = new UIShopSlot[slots];
		for (int i = 0; i < slots; i++)
		{
			UIShopSlot slot = shop.shopslotlist[i] = Add<UIShopSlot>("slot" + i, shop.chiled);
			// Each slot's lock is the GameObject of an Image named imgLock, stored as a GameObject
			// rather than an Image.
			slot.imgLock = Add<Image>("imgLock", slot.transform).gameObject;
		}
		return shop;
	}

	static void BuildPlay()
	{
		UIPlayDlg play = Add<UIPlayDlg>("UIPlayDlg", null);
		Transform ui = play.transform;
		play.fade = Fade(ui);
		play.textScore = Txt("textScore", ui);
		// These initial texts read 0m and 0 until something writes them.
		play.textScore.text = "0m";
		play.textGold = Txt("textGold", ui);
		play.textGold.text = "0";
		play.imgTurbo = Add<Image>("imgTurbo", ui);
		play.left = Add<UIButton_Pressed>("left", ui);
		play.right = Add<UIButton_Pressed>("right", ui);
		play.btnPause = Btn("btnPause", ui);
		play.btnTutorial = Btn("btnTutorial", ui);
		play.btnMissile = Btn("btnMissile", ui);
		// The missile button also carries an Image, kept as imgBtnMissile.
		play.imgBtnMissile = play.btnMissile.gameObject.AddComponent<Image>();
		play.effectBtnMissile = Obj("effectBtnMissile", play.btnMissile.transform);
		// Three missile icons, missile0 to missile2, the same count as the car's three launch
		// points.
		play.missileList = Objs("missile", 3, ui);
		play.imgKeyInverse = Objs("imgKeyInverse", 2, ui);
		play.imgAddSpeed = Obj("imgAddSpeed", ui);
		play.imgMinSpeed = Obj("imgMinSpeed", ui);
		play.uiTurboeffect = Obj("uiTurboeffect", ui);

		// Five faces, user0 to user4, each with idle, debuff and fever children.
		play.users = new UIFaceLogic[5];
		for (int i = 0; i < play.users.Length; i++)
		{
			UIFaceLogic face = play.users[i] = Add<UIFaceLogic>("user" + i, ui);
			face.idle = Obj("idle", face.transform);
			face.debuff = Obj("debuff", face.transform);
			face.fever = Obj("fever", face.transform);
		}

		play.feverTime = Add<UIFeverTime>("feverTime", ui);
		play.feverTime.posTween = play.feverTime.gameObject.AddComponent<uTweenPosition>();
		// The tween slides the fever object from x 600 to x 0 at height 200 over 0.3 seconds.
		play.feverTime.posTween.from = new Vector3(600f, 200f, 0f);
		play.feverTime.posTween.to = new Vector3(0f, 200f, 0f);
		play.feverTime.posTween.duration = 0.3f;
		Txt("textFever", play.feverTime.transform).text = "FEVER TIME";

		play.talk = Add<UITalk>("talk", ui);
		play.talk.textTalk = Txt("textTalk", play.talk.transform);

		play.tutorial = Add<UITutorialDlg>("tutorial", ui);
		play.tutorial.btnPlay = Btn("btnPlay", play.tutorial.transform);
		Txt("textTutorial", play.tutorial.transform).gameObject.AddComponent<UIShowText>().textIdx = 4;

		play.pauseDlg = Add<UIPauseDlg>("pauseDlg", ui);
		play.pauseDlg.btnPlay = Btn("btnPlay", play.pauseDlg.transform);
		play.pauseDlg.btnMenu = Btn("btnMenu", play.pauseDlg.transform);

		UIResultDlg result = play.resultDlg = Add<UIResultDlg>("resultDlg", ui);
		Transform r = result.transform;
		result.score = Txt("score", r);
		result.textBestScore = Txt("textBestScore", r);
		result.textGold = Txt("textGold", r);
		result.totalGold = Txt("totalGold", r);
		result.killMonster = Txt("killMonster", r);
		result.btnConStart = Btn("btnConStart", r);
		result.textConCost = Txt("textConCost", result.btnConStart.transform);
		result.btnReStart = Btn("btnReStart", r);
		result.btnMain = Btn("btnMain", r);
		result.btnShowAds = Btn("btnShowAds", r);
		result.btnAdDelete = Btn("btnAdDelete", r);

		// The effects sit under a root object of their own, outside UIPlayDlg, so their paths
		// start with effects/.
		Transform effects = Obj("effects", null).transform;
		play.effect_crash = Obj("effect_crash", effects);
		play.effect_gameover = Obj("effect_gameover", effects);
		play.effect_green = Obj("effect_green", effects);
		play.effect_red = Obj("effect_red", effects);
		play.effect_star = Obj("effect_star", effects);

		play.car = BuildCar();

		// The camera starts 5 above and 8 behind the origin and follows the car with a follow
		// speed of 10.
		SimpleFollow follow = Add<SimpleFollow>("Main Camera", null);
		follow.transform.position = new Vector3(0f, 5f, -8f);
		follow.target = play.car.gameObject;
		follow.followSpeed = 10f;

		// The prefabs are built once, and all three segments share the same array.
		GameObject[] prefabs = EnemyPrefabs();
		StageMgr stage = Add<StageMgr>("StageMgr", null);
		stage.segments = new StageLogic[3];
		for (int i = 0; i < stage.segments.Length; i++)
		{
			StageLogic seg = stage.segments[i] = Add<StageLogic>("stage" + i, stage.transform);
			// The spawnRate below has twelve weights, one per prefab of this array, in the same
			// order.
			seg.prefabList = prefabs;
			// gold, four monsters, rival car, then the items and the jump pad
			seg.spawnRate = new int[] { 30, 8, 5, 4, 3, 6, 3, 2, 2, 2, 2, 1 };
			// Two points a row on different lanes, so a row never closes the road.
			int[] lanes = { 0, 2, 1, 3, 3, 0 };
			seg.enemyList = new EnemyPont[lanes.Length];
			for (int p = 0; p < lanes.Length; p++)
			{
				EnemyPont point = seg.enemyList[p] = Add<EnemyPont>("point" + p, seg.transform);
				point.index = lanes[p];
				// p/2 is the row. Points 0 and 1 sit at z 10, 2 and 3 at z 25, and 4 and 5 at z
				// 40, on lanes 0 and 2, 1 and 3, then 3 and 0.
				point.transform.localPosition = new Vector3(0f, 0f, 10f + (p / 2) * 15f);
			}
		}
	}

	static CarLogic BuildCar()
	{
		CarLogic car = Add<CarLogic>("car", null);
		Transform t = car.transform;
		// The car starts 0.7 left of centre.
		t.position = new Vector3(-0.7f, 0f, 0f);
		// A kinematic Rigidbody is moved only by script. Unity needs a Rigidbody on one side of a
		// contact for trigger and collision messages.
		car.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// The solid body is 1 wide and 2 long, so its front is at local z 1.
		Box(car.gameObject, new Vector3(1f, 1f, 2f), false);

		car.car_objectlist = Objs("car", 10, t);
		car.effect_shield = Obj("effect_shield", t);
		car.effect_bonggo = Obj("effect_bonggo", t);
		car.effect_bonggo_green = Obj("effect_bonggo_green", t);
		car.effect_bonggo_red = Obj("effect_bonggo_red", t);
		car.left = Add<ActionEffect>("effect_left", t);
		car.right = Add<ActionEffect>("effect_right", t);
		car.missile_list = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			car.missile_list[i] = Obj("launch" + i, t).transform;
			// i - 1 places the launch points at x -1, 0 and 1, half a unit up.
			car.missile_list[i].localPosition = new Vector3(i - 1f, 0.5f, 0f);
		}
		car.missile_dummy = Obj("missile_dummy", t);
		// The dummy sits 0.5 ahead of the body's front.
		car.missile_dummy.transform.localPosition = new Vector3(0f, 0.5f, 1.5f);

		// The zone ahead in which rival cars are locked on.
		car.missile_check = Add<Car_missile_trigger>("missile_check", t);
		// The trigger is 9 wide, 3 high and 40 long, centred 20 ahead, so it spans local z 0 to 40
		// in front of the car.
		Box(car.missile_check.gameObject, new Vector3(9f, 3f, 40f), true).center = new Vector3(0f, 0f, 20f);
		// It starts inactive, and an inactive trigger receives no trigger events.
		car.missile_check.gameObject.SetActive(false);

		// The explosion is made first so the homing missile can hold it in its explosion field.
		GameObject explosion = Obj("explosion", null);
		Engine.MakePrefab(explosion);

		Enemy_missile homing = Add<Enemy_missile>("missile", null);
		homing.rig = homing.gameObject.AddComponent<Rigidbody>();
		homing.explosion = explosion;
		// The missile boxes are triggers, so they report contacts without pushing anything.
		Box(homing.gameObject, new Vector3(0.5f, 0.5f, 1f), true);
		Engine.MakePrefab(homing.gameObject);
		car.missile = homing.gameObject;

		GameObject straight = Obj("missile_object", null);
		straight.AddComponent<CarMissile>();
		straight.AddComponent<DestoryMonster>();
		Box(straight, new Vector3(1f, 1f, 1f), true);
		Engine.MakePrefab(straight);
		car.missile_object = straight;
		return car;
	}

	/// One prefab for each kind of track object, in the order of the segments' spawn rates.
	static GameObject[] EnemyPrefabs()
	{
		GameObject[] list = new GameObject[]
		{
			EnemyPrefab("gold", Enemy.eKIND.gold, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("monster", Enemy.eKIND.monster, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("monster_move", Enemy.eKIND.monster, Enemy.eACTION_TYPE.MOVE),
			EnemyPrefab("monster_mole", Enemy.eKIND.monster, Enemy.eACTION_TYPE.RANDOM_ANI),
			EnemyPrefab("monster_comet", Enemy.eKIND.monster, Enemy.eACTION_TYPE.SHOOT),
			EnemyPrefab("rival_car", Enemy.eKIND.car, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("item_missile", Enemy.eKIND.item_missile, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("item_keyinverse", Enemy.eKIND.item_keyinverse, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("item_addspeed", Enemy.eKIND.item_addspeed, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("item_minspeed", Enemy.eKIND.item_minspeed, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("jump", Enemy.eKIND.jump, Enemy.eACTION_TYPE.NO_MOVE),
			EnemyPrefab("item_turbo", Enemy.eKIND.item_turbo, Enemy.eACTION_TYPE.NO_MOVE),
		};
		foreach (GameObject go in list)
			Engine.MakePrefab(go);
		return list;
	}

	static GameObject EnemyPrefab(string name, Enemy.eKIND kind, Enemy.eACTION_TYPE action)
	{
		Enemy enemy = Add<Enemy>(name, null);
		enemy.kind = kind;
		enemy.actiontype = action;
		// Every track object gets a solid one-unit box.
		Box(enemy.gameObject, Vector3.one, false);
		enemy.effect = Obj("effect", enemy.transform, false);
		// Gold models spin through RotateLogic. Moles get an Animator and comets an Animation,
		// each on this model child, not on the root.
		GameObject model = Obj("model", enemy.transform);
		if (kind == Enemy.eKIND.gold)
			model.AddComponent<RotateLogic>();
		if (action == Enemy.eACTION_TYPE.RANDOM_ANI)
			model.AddComponent<Animator>();
		if (action == Enemy.eACTION_TYPE.SHOOT)
			model.AddComponent<Animation>();
		if (kind == Enemy.eKIND.car)
		{
			// The rival's hit zone, a little wider than its body.
			Enemy_Attack attack = Add<Enemy_Attack>("attack", enemy.transform);
			attack.actionType = Enemy.eKIND.car;
			attack.enemy = enemy;
			// The hit zone is 1.2 by 1 by 1.5 against the body's 1 by 1 by 1, so it is also half a
			// unit longer.
			Box(attack.gameObject, new Vector3(1.2f, 1f, 1.5f), true);
		}
		return enemy.gameObject;
	}
}
