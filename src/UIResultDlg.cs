/*
 * Shows the end-of-round panel. Open fills its texts from the play dialog's round counters and the
 * saved data, raises the best score if beaten, adds the new kills and gold to the saved totals,
 * saves, and reports the result. The buttons lead to the main scene, a fresh round, the ad-removal
 * purchase, a rewarded ad, or a paid continue. Update keeps the continue button's interactable
 * state in step with the gold held. It also hides the ad-removal button once ads are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Round-end panel. Each Open call adds the kills and gold of this round not yet counted to the saved
/// totals, so a round's continues count each kill and coin once.
/// </summary>
public class UIResultDlg : MonoBehaviour {

    /// <summary>
    /// True while the panel's own GameObject is active, which Open and Close switch.
    /// </summary>
    public bool isOpen
    {
        get { return gameObject.activeSelf; }
    }
    public Button btnMain;
    public Button btnReStart;
    public Button btnAdDelete;
    public Text textBestScore;
    public Button btnShowAds;
    public Button btnConStart;
    public Text textGold;
    public Text totalGold;
    public Text killMonster;
    public Text score;
    public Text textConCost;
    /// <summary>
    /// Both counters start at zero for a new component, so the first Open adds the round's full
    /// counts. Later Opens add only the amount above these values.
    /// </summary>
    private int m_countedKillMonster;
    private int m_countedGold;

    public void Open()
    {
        gameObject.SetActive(true);

        // 스코어, 이번판 태운돈,킬 몬스터 수 
        textGold.text = MathUtil.GetGoldString(UIPlayDlg.instance.gold);
        totalGold.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.getGold);
        killMonster.text = MathUtil.GetGoldString(UIPlayDlg.instance.killMonster);
        score.text = string.Format("{0:0}m",UIPlayDlg.instance.score);
        // The continue price is restart_gold times playCount. If restart_gold were 100, playCount
        // 3 would give 300, and playCount 0 makes the continue free.
        textConCost.text = MathUtil.GetGoldString(Define.restart_gold * GameBaseMgr.Instance.playCount);

        // 이어 하기 가능 하냐?
        if(GameBaseMgr.Instance.playCount > Define.max_restart_count)
        {
            // Continue is hidden only once playCount is greater than max_restart_count, so a count
            // equal to the limit still offers it.
            btnConStart.gameObject.SetActive(false);
        }
        else
        {
            btnConStart.gameObject.SetActive(true);
        }

 
        // 최고 스코어 갱신 하냐?
        if (GameInfoMgr.Instance.gameData.getScore < UIPlayDlg.instance.score)
        {
            GameInfoMgr.Instance.gameData.SetScore(UIPlayDlg.instance.score);
        }

        // 최고스코어 보여 주기
        if (null != textBestScore)
        {
            textBestScore.text = string.Format("{0:0}m", GameInfoMgr.Instance.gameData.getScore);
        }

        // 유져 전체 파괴한 몬스터 
        GameInfoMgr.Instance.gameData.kill_monster += UIPlayDlg.instance.killMonster - m_countedKillMonster;
        // 유져 전체 긁어온 돈
        GameInfoMgr.Instance.gameData.collect_gold += UIPlayDlg.instance.gold - m_countedGold;
        m_countedKillMonster = UIPlayDlg.instance.killMonster;
        m_countedGold = UIPlayDlg.instance.gold;

        GameInfoMgr.Instance.gameData.Save();
        CloudMgr.Instance.GameResult();


        // Random.Range with int bounds returns 0 to 99, so values below 20 give a one-in-five
        // chance of the ad popup. The roll is skipped entirely when ads are hidden.
        if (!InappMgr.Instance.IsHideAds() && Random.Range(0, 100) < 20)
        {
            AdMgr.Instance.OpenPopup();
        }

        AnalyticsMgr.Instance.SendGamePlay();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnClick_Menu()
    {
        SoundMgr.Instance.PlayBtnSound();
        UIPlayDlg.instance.fade.Close(OnEvent_menu);
    }

    private void OnEvent_menu()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    private void OnClick_Start()
    {
        // The fresh round starts with playCount at zero, and the continue price is multiplied by
        // that count.
        GameBaseMgr.Instance.playCount = 0;

        SoundMgr.Instance.PlayBtnSound();
        UIPlayDlg.instance.fade.Close(OnEvent_Play);
    }

    private void OnEvent_Play()
    {
        GameBaseMgr.Instance.OpenPlayScene();
    }

    private void OnClick_addelete()
    {
        SoundMgr.Instance.PlayBtnSound();
        InappMgr.Instance.Purchase_ads();
    }

    private void OnClick_ShowAds()
    {
        // The button is hidden before the ad starts, and nothing in this class shows it again.
        btnShowAds.gameObject.SetActive(false);
        AdMgr.Instance.ShowAds();
    }

    private void OnClick_ConStart()
    {
        // This is the same price Open displays. With too little gold the click does nothing, which
        // Update also signals by disabling the button.
        long cost = Define.restart_gold * GameBaseMgr.Instance.playCount;
        if (GameInfoMgr.Instance.gameData.getGold< cost)
            return;

        // The round resumes first. The price is then taken from the saved gold and saved before
        // the panel closes.
        UIPlayDlg.instance.ReStart();
        GameInfoMgr.Instance.gameData.AddGold(-cost);
        GameInfoMgr.Instance.gameData.Save();

        Close();
    }

    void Awake()
    {
        btnMain.onClick.AddListener(OnClick_Menu);
        btnReStart.onClick.AddListener(OnClick_Start);
        btnAdDelete.onClick.AddListener(OnClick_addelete);
        btnShowAds.onClick.AddListener(OnClick_ShowAds);
        btnConStart.onClick.AddListener(OnClick_ConStart);
    }
	void Update ()
    {
        // Checking activeSelf first means the banner is closed and the button hidden only once
        // after ads become hidden.
        if(btnAdDelete.gameObject.activeSelf && InappMgr.Instance.IsHideAds())
        {
            AdMgr.Instance.CloseBanner();
            btnAdDelete.gameObject.SetActive(false);
        }

        // Each branch flips interactable only when the gold crosses the price, so the button
        // follows the gold held while the panel is up.
        if (!btnConStart.interactable)
        {
            long cost = Define.restart_gold * GameBaseMgr.Instance.playCount;
            if (GameInfoMgr.Instance.gameData.getGold >= cost)
            {
                btnConStart.interactable = true;
            }
        }
        else
        {
            long cost = Define.restart_gold * GameBaseMgr.Instance.playCount;
            if (GameInfoMgr.Instance.gameData.getGold < cost)
            {
                btnConStart.interactable = false;
            }
        }
    }
}
