using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a new install: the engine reset, nothing saved, owned or reported.
static class Game
{
	public static GameDataManagement data { get { return GameInfoMgr.Instance.gameData; } }

	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		TableMgr.Instance.CheckLoad();
		GameInfoMgr.Instance.CheckLoad();
		data.Init();
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
		AndroidInAppPurchaseManager.Client.PurchaseRequests.Clear();
		Social.scores.Clear();
		Social.achievements.Clear();
		Advertisement.shown.Clear();
		Analytics.events.Clear();
	}

	/// Loads the scene and runs its first frames (Start and the fade).
	public static void Load(string scene, float seconds = 1.2f)
	{
		Engine.LoadScene(scene);
		Wait(seconds);
	}

	static GameObject[] s_prefabs;

	/// The play scene with the tutorial already seen, driving; without the track nothing spawns.
	public static UIPlayDlg Play(bool track = true)
	{
		PlayerPrefs.SetInt("tutorial", 1);
		Engine.LoadScene("PlayScene");
		s_prefabs = Find<StageLogic>().prefabList;
		Find<StageMgr>().gameObject.SetActive(track);
		Wait(0.1f);
		return UIPlayDlg.instance;
	}

	public static void Wait(float seconds) { Program.Wait(seconds); }

	public static void Click(string name) { Assert.True(Program.Click(name), "no active button " + name); }

	public static void Key()
	{
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
	}

	public static T Find<T>() where T : Object { return Object.FindObjectsOfType<T>().First(); }

	/// A live copy of the track's prefab of that name, placed at pos.
	public static Enemy Spawn(string prefab, Vector3 pos)
	{
		GameObject original = s_prefabs.First(p => p.name == prefab);
		Enemy enemy = ((GameObject)Object.Instantiate(original, pos, Quaternion.identity)).GetComponent<Enemy>();
		enemy.Init(pos);
		return enemy;
	}

	public static void NoErrors() { Assert.Empty(Engine.errors); }
}
