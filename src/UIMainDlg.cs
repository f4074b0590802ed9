/*
 * Drives the main menu. Awake loads data and wires the buttons. Start plays the menu music, hides
 * every sub-dialog and fades in. Update refreshes the counters and handles the back key each
 * frame. The static instance lets the option dialog reach the credit dialog held here.
 */
using UnityEngine;

public class UIMainDlg : MonoBehaviour
{
	public static UIMainDlg instance;
	
	public UIFade fade;
	
	public UnityEngine.UI.Button btnStart;
	public UnityEngine.UI.Text textGold;

	public UnityEngine.UI.Button btnCredit;
	public UnityEngine.UI.Text textHightScore;

	public UnityEngine.UI.Button btnRank;
	public UnityEngine.UI.Button btnAchievement;

	public UnityEngine.UI.Button btnShop;
	public UnityEngine.UI.Button btnUser;
	public UnityEngine.UI.Button btnAds;

	public UnityEngine.UI.Text textCarCount;
	public UnityEngine.UI.Text textUserCount;

	public UIShopDlg shopDlg;
	public UIShopDlg userDlg;
	public UICreditDlg creditDlg;
	public UIOptionDlg optionDlg;

	public UnityEngine.UI.Button btnAdDelete;
	public UIExitDlg exitDlg;
	
	void OnClick_addelete()
	{
		SoundMgr.Instance.PlayBtnSound();
		InappMgr.Instance.Purchase_ads();
	}
	
	void OnClick_Start()
	{
		SoundMgr.Instance.PlayBtnSound();
		// The play scene opens only when the fade reaches full opacity, through the fade's
		// one-shot callback.
		fade.Close(GameBaseMgr.Instance.OpenPlayScene);
	}
	void OnClick_Credit()
	{
		SoundMgr.Instance.PlayBtnSound();
		// This button opens the option dialog, and the credit dialog is reached from there.
		optionDlg.Open();
	}
	void OnClick_Rank()
	{
		CloudMgr.Instance.ShowRank();
		SoundMgr.Instance.PlayBtnSound();
	}
	void OnClick_Achievement()
	{
		CloudMgr.Instance.ShowAchievement();
		SoundMgr.Instance.PlayBtnSound();
	}
	void OnClick_Shop()
	{
		SoundMgr.Instance.PlayBtnSound();
		shopDlg.Open();
	}
	void OnClick_User()
	{
		SoundMgr.Instance.PlayBtnSound();
		userDlg.Open();
	}
	
	void OnClick_Ads()
	{
		AdMgr.Instance.ShowAds();
		// The ads button hides after one use and is not shown again while this menu is loaded.
		btnAds.gameObject.SetActive(false);
	}

	void Awake()
	{
		// Data must be loaded before Start reads the high score and Update reads the counts and
		// gold.
		TableMgr.Instance.CheckLoad();
		GameInfoMgr.Instance.CheckLoad();
		instance = this;
		btnStart.onClick.AddListener(OnClick_Start);
		
		btnCredit.onClick.AddListener(OnClick_Credit);
		
		btnRank.onClick.AddListener(OnClick_Rank);
		btnAchievement.onClick.AddListener(OnClick_Achievement);
		
		btnShop.onClick.AddListener(OnClick_Shop);
		btnUser.onClick.AddListener(OnClick_User);
		btnAds.onClick.AddListener(OnClick_Ads);
		btnAdDelete.onClick.AddListener(OnClick_addelete);
	}

	// Use this for initialization
	void Start () {
		SoundMgr.Instance.StopBGM();
		SoundMgr.Instance.PlayBGM("Sound/bgm_main");
		userDlg.Close();
		fade.Open();
		shopDlg.Close();
		creditDlg.Close();
		optionDlg.Close();
		exitDlg.Close();
		textHightScore.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.getScore);
		
		if (!InappMgr.Instance.IsHideAds()) {
			AdMgr.Instance.OpenBanner();
		} else {
			AdMgr.Instance.CloseBanner();
		}
	}

	// Update is called once per frame
	void Update () {
		textCarCount.text = GameInfoMgr.Instance.gameData.GetCarCount().ToString();
		textUserCount.text = GameInfoMgr.Instance.gameData.GetUserCount().ToString();
		textGold.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.getGold);
		
		// Checked every frame, so a purchase that removes ads closes the banner once it completes.
		// Hiding the button makes this run only once.
		if (btnAdDelete.gameObject.activeSelf && InappMgr.Instance.IsHideAds()) {
			AdMgr.Instance.CloseBanner();
			btnAdDelete.gameObject.SetActive(false);
		}
		ExitUpdate();
	}
	
	public void ExitUpdate()
	{
		// One back press closes only the first open dialog in this order, so a credit dialog
		// opened over the options closes before the options do. With none open it opens the exit
		// dialog, and a second press closes it.
		if (!Input.GetKeyDown(KeyCode.Escape)) return;
		
		if (shopDlg.isOpen) {
			shopDlg.Close();
			return;
		}
		if (creditDlg.isOpen) {
			creditDlg.Close();
			return;
		}
		if (optionDlg.isOpen) {
			optionDlg.Close();
			return;
		}
		if (userDlg.isOpen) {
			userDlg.Close();
			return;
		}
		if (exitDlg.isOpen) {
			exitDlg.Close();
			return;
		}
		exitDlg.Open();
	}
}
