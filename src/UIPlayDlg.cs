/*
 * Drives the in-game HUD of a lane-switching car run and holds the run's state: score, displayed
 * gold, turbo gauge, missile stock, death slow-motion and the timed debuff icons. Awake wires the
 * buttons and loads tables, Start resets every effect and dialog and picks the player face, and
 * Update then polls each frame. Update reads the car position for the score and counts down turbo.
 * After SetDeath it eases Time.timeScale down and back up, then opens the result dialog. Other
 * game code reports events through AddTurbo, AddMissile, the Open/Close pairs and the SetEffect_
 * methods, while IsPause lets it ask whether play is halted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using System.Text;

/// <summary>
/// uiplay
/// </summary>
public class UIPlayDlg : MonoSingletonBase<UIPlayDlg>
{
    // 버튼
    public Button btnMissile; // 미사일

    // 버튼
    public UIButton_Pressed left;
    public UIButton_Pressed right;
    public Button btnTutorial;
    public Button btnPause;

    public Text textScore;  // 점수
    public UIFade fade;
    public Text textGold;
    public Image imgTurbo;
    /// <summary>
    /// Seconds of turbo left; Update counts it down only while m_isturbo is set.
    /// </summary>
    private float m_turbo_time;

    public UIFaceLogic[] users;

    public GameObject uiTurboeffect;

    public UITutorialDlg tutorial;

    public GameObject[] missileList;
    public Image imgBtnMissile;
    public GameObject effectBtnMissile;
    
    private Sound m_turboSound;
    /// <summary>
    /// Gauge points collected toward Define.turbo_max_value; reset to 0 each time the gauge
    /// overflows.
    /// </summary>
    private int m_turbo;
    private bool m_isturbo = false;
    private int m_haveMissileCount;

    public void ResetMissile()
    {
        // Icon i is shown while the stock exceeds i, so a stock of 2 lights icons 0 and 1 and
        // hides the rest.
        for (int i=0;i<missileList.Length;++i)
        {
            missileList[i].SetActive(m_haveMissileCount>i);
        }

        btnMissile.interactable = (m_haveMissileCount > 0);
        imgBtnMissile.color = (m_haveMissileCount > 0) ? Color.white : Color.gray;
        effectBtnMissile.SetActive(m_haveMissileCount > 0);
    }

    private float m_deathTime;
    public bool isDeath=false;
    private float m_deathStartTime;
    /// <summary>
    /// Selects the death phase in Update: true while time is slowing toward 0.5, false while it
    /// recovers toward 1.
    /// </summary>
    private bool m_isDeathStartAction = true;
    public void SetDeath()
    {
        isDeath = true;
        // Real time is stored because Update measures the slow-motion steps with
        // realtimeSinceStartup, which timeScale does not affect.
        m_deathStartTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.9f;
        m_isDeathStartAction = true;
        UIPlayDlg.instance.curFace.SetState(UIFaceLogic.eSTATE.debuff);
    }

    public void ReStart()
    {
        GameBaseMgr.Instance.playCount += 1;

        // Goes through AddTurbo with _over set, so the nine points are added whether or not turbo
        // is already running.
        AddTurbo(9, true);
        isDeath = false;
        m_deathTime = 0f;  
        car.Restart();
        CloseKeyInverse();
        CloseMinSpeed();
        CloseAddSpeed();
    }

    public UIResultDlg resultDlg;
    public UIFaceLogic curFace;
    public UIPauseDlg pauseDlg;
    public CarLogic car;
    public UITalk talk;
    public GameObject effect_crash;
    public GameObject effect_gameover;
    public GameObject effect_green;
    public GameObject effect_red;
    public GameObject effect_star;
    public int gold ;
    public int killMonster ;

    public long score;

    // 키 상하반전
    public GameObject[] imgKeyInverse;
    public GameObject imgAddSpeed;
    public GameObject imgMinSpeed;
    public UIFeverTime feverTime;
    private bool m_isAddspeed = false;
    private bool m_isMinSpeed = false;
    private long m_showGold;

    public bool isAddSpeed
    {
        get { return m_isAddspeed; }
    }
    public bool isMinSpeed
    {
        get { return m_isMinSpeed; }
    }

    public void OpenAddSpeed()
    {
        m_isAddspeed = true;
        if (null != imgAddSpeed)
        {
            imgAddSpeed.SetActive(true);
        }
    }

	public void CloseAddSpeed()
	{
		m_isAddspeed = false;
		if (null != imgAddSpeed)
		{
			imgAddSpeed.SetActive(false);
		}
	}

	public void OpenMinSpeed()
	{
		m_isMinSpeed = true;
		if (null != imgMinSpeed)
		{
			imgMinSpeed.SetActive(true);
		}
		car.SetBongogoEffect(true);
	}

	public void CloseMinSpeed()
	{
		m_isMinSpeed = false;
		if (null != imgMinSpeed)
		{
			imgMinSpeed.SetActive(false);           
		}
		car.SetBongogoEffect(true);
	}

	bool m_isKeyInverse = false;
	public bool isKeyInverse
	{
		get { return m_isKeyInverse; }
	}

	public void OpenKeyInverse()
    {
		m_isKeyInverse = true;
        for (int i=0;i< imgKeyInverse.Length;++i)
        {
            imgKeyInverse[i].SetActive(true);
        }

		car.SetBongogoEffect(true);
	}

	public void CloseKeyInverse()
	{
		m_isKeyInverse = false;
		for (int i=0;i<imgKeyInverse.Length;++i)
		{
			imgKeyInverse[i].SetActive(false);
		}
		car.SetBongogoEffect(true);
	}

    public float GetGoldUp_speed()
    {
        // Headroom between the speed cap and the current speed, capped at 100: with a cap of 300,
        // a speed of 250 gives 50 and a speed of 150 gives 100.
        float s = Define.addspeed_maxspeed - car.real_speed;
		if (s > 100f)
		{
			s = 100f;
		}

        return s;
    }

    StringBuilder m_sb = new StringBuilder();

    /// <summary>
    /// 점수 알람
    //100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600 ...거리를 달성 할 시 모두 텍스트 및 보이스 출력
    /// </summary>
    long scorealarm = 100;
    public void UpdateScoreAlarm()
    {
        // No alarm fires until score has reached the stored getScore value.
        if (score < GameInfoMgr.Instance.gameData.getScore)
        {
            return;
        }

        if(score< scorealarm)
        {
            return;
        }

        // The threshold doubles after each alarm (100, 200, 400…). Only one step is taken per
        // call, so a score that jumps past several thresholds triggers one alarm per frame until
        // the threshold passes it.
        scorealarm *= 2;
        talk.Open(string.Format( TableMgr.Instance.stringTable.GetText(2), score));
    }

    public void SetEffect_crash(Vector3 _pos)
    {
        // Switching the object off and on restarts the effect even if it is still playing from an
        // earlier call.
        effect_crash.SetActive(false);
        effect_crash.SetActive(true);
        effect_crash.transform.position = _pos;
    }


    public void SetEffect_gameover(Vector3 _pos)
    {
        effect_gameover.SetActive(false);
        effect_gameover.SetActive(true);
        effect_gameover.transform.position = _pos;
    }

    public void SetEffect_green(Vector3 _pos)
    {
        effect_green.SetActive(false);
        effect_green.SetActive(true);
        effect_green.transform.position = _pos;
    }

    public void SetEffect_red(Vector3 _pos)
    {
        effect_red.SetActive(false);
        effect_red.SetActive(true);
        effect_red.transform.position = _pos;
    }

    public void SetEffect_star(Vector3 _pos)
    {
        effect_star.SetActive(false);
        effect_star.SetActive(true);
        effect_star.transform.position = _pos;
    }


    public bool isTurbo {
        get
        {
            return m_isturbo;
        }
    }
    public void AddTurbo(int _add,bool _over=false)
    {
        // While turbo is running, points count only when _over is set. An overflow then just
        // refills the timer to Define.maxTurboTime, without the car bonus, and replays the sound.
        if (m_isturbo)
        {
            if (_over)
            {
				m_turbo += _add;
				if (m_turbo > Define.turbo_max_value)
				{
					m_turbo = 0;

					if (null != m_turboSound)
					{
						m_turboSound.Stop();
					}
					m_turboSound = SoundMgr.Instance.PlayEffectSound("Sound/Turbo", 0.5f);

					m_turbo_time = Define.maxTurboTime;
					curFace.SetState(UIFaceLogic.eSTATE.fever);
				}
			}
            return;
        }

        // Example: with the gauge two points short of overflow, adding 9 exceeds the max. Turbo
        // starts, the gauge resets to 0 and the timer gets its full length, plus the bonus if the
        // selected car has it.
        m_turbo += _add;
        if (m_turbo > Define.turbo_max_value)
        {
            m_turbo_time = Define.maxTurboTime;
			if (GameInfoMgr.Instance.gameData.IsTurboTimeAdd(GameInfoMgr.Instance.gameData.carIndex))
			{
				m_turbo_time = Define.maxTurboTime + Define.maxTurboTimeAdd_car;
			}

			m_turbo = 0;
            m_isturbo = true;
            talk.Open(TableMgr.Instance.stringTable.GetText(1));
            car.effect_shield.SetActive(false);
            car.effect_shield.SetActive(true);
            uiTurboeffect.SetActive(false);
            uiTurboeffect.SetActive(true);

            // The previous turbo sound is stopped first, so a new activation does not layer a
            // second copy over it.
            if(null!= m_turboSound)
            {
                m_turboSound.Stop();
            }
            m_turboSound = SoundMgr.Instance.PlayEffectSound("Sound/Turbo",0.5f);
			feverTime.Open();

			curFace.SetState(UIFaceLogic.eSTATE.fever);
        }

        // The bar shows the gauge fraction only outside turbo; during turbo Update repurposes it
        // to show the time remaining.
        imgTurbo.fillAmount = (float)m_turbo / Define.turbo_max_value;
    }
    void OnClick_left()
    {
        SoundMgr.Instance.PlaySoundKey();
		// Key inversion swaps the index step, so the left button moves to the higher index while
		// inverted; OnClick_right mirrors this.
		if (!m_isKeyInverse)
		{
			car.SetMover(car.getIndex - 1);
		}
		else
		{
			car.SetMover(car.getIndex + 1);
		}
        car.left.Open();
    }

    void OnClick_right()
    {
        SoundMgr.Instance.PlaySoundKey();
		if (m_isKeyInverse)
		{
			car.SetMover(car.getIndex - 1);

		}
		else
		{
			car.SetMover(car.getIndex + 1);
		}
        car.right.Open();
    }

    void OnClick_Tutorial()
    {
        SoundMgr.Instance.PlayBtnSound();
        tutorial.Open();
    }
    void OnClick_Missile()
    {
        // The count is lowered before ResetMissile, which hides the spent icon and greys out the
        // button when the stock reaches zero.
        m_haveMissileCount--;
        car.ShootMissileEnter();
        ResetMissile();
    }

    public void AddMissile()
    {
        m_haveMissileCount++;
        // The stock is capped at three, so pickups beyond that are lost.
        if(m_haveMissileCount > 3)
        {
            m_haveMissileCount = 3;
        }
        ResetMissile();
    }

    public override void Awake()
    {
        base.Awake();

        // 테이블 불러오기
        TableMgr.Instance.CheckLoad();
        // Both loads run in Awake so the table text and gameData are ready before Start and Update
        // read them.
        GameInfoMgr.Instance.CheckLoad();

        left.downEvent = OnClick_left;
        right.downEvent = OnClick_right;
        btnPause.onClick.AddListener(OnClick_Pause);
        if (null != btnTutorial)
        {
            btnTutorial.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnTutorial.onClick.AddListener(OnClick_Tutorial);
        }

        if (null != btnMissile)
        {
            btnMissile.onClick.AddListener(OnClick_Missile);
        }

        effect_green.SetActive(false);
        effect_red.SetActive(false);
        effect_star.SetActive(false);
    }

    void OnClick_Pause()
    {
        if (isDeath)
        {
            return;
        }
        SoundMgr.Instance.PlayBtnSound();
        pauseDlg.Open();
    }

    void Start()
    { // 배경음 플레이는 여기서
        SoundMgr.Instance.StopBGM();
        SoundMgr.Instance.PlayBGM("Sound/bgm_play");
        effect_crash.SetActive(false);
        effect_gameover.SetActive(false);
        effect_green.SetActive(false);
        effect_red.SetActive(false);
        effect_star.SetActive(false);
        uiTurboeffect.SetActive(false);
        resultDlg.Close();
        pauseDlg.Close();
        talk.Close();

        fade.Open();

        imgTurbo.fillAmount = 0f;

		CloseKeyInverse();
		CloseMinSpeed();
		CloseAddSpeed();
		feverTime.Close();

        ResetMissile();

        // Only the face matching the saved userIndex stays active, and it becomes curFace for
        // later state changes.
        for(int i=0; i<users.Length; i++)
        {
            users[i].gameObject.SetActive(GameInfoMgr.Instance.gameData.userIndex==i);

            if (GameInfoMgr.Instance.gameData.userIndex == i)
            {
                curFace = users[i];
                curFace.SetState(UIFaceLogic.eSTATE.idle);
            }
        }

        // A missing "tutorial" key reads as 0, so the tutorial opens on a first run.
        if(PlayerPrefs.GetInt("tutorial",0)==0)
        {
            tutorial.Open();
        }
        else
        {
            tutorial.Close();
        }
    }

    public bool IsPause()
    {
        if (pauseDlg.isOpen) return true;
        if (resultDlg.isOpen) return true;
        if (null!= tutorial && tutorial.isOpen) return true;
        if (isDeath) return true;

        return false;
    }
    void Update()
    {
        // Runs before the early returns so the back key still works while a dialog is open.
        ExitUpdate();

        if (pauseDlg.isOpen) return;

        // While results are showing, gold is refreshed every frame and the rest of the loop is
        // skipped. This also stops the death branch from calling resultDlg.Open again.
        if (resultDlg.isOpen)
        {
            textGold.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.getGold);
            return;
        }
        if (null!= tutorial && tutorial.isOpen) return;

        if(isDeath)
        {
            if(m_isDeathStartAction)
            {
               // Each frame removes twice the real time elapsed: a 0.05 s frame lowers the scale
               // by 0.1, so 0.9 reaches the 0.5 floor in about 0.2 s of real time.
               float step = (Time.realtimeSinceStartup - m_deathStartTime) * 2f;
                m_deathStartTime = Time.realtimeSinceStartup;
                Time.timeScale -= step;
                if(Time.timeScale < 0.5f)
                {
                    Time.timeScale = 0.5f;
                    m_isDeathStartAction = false;
                }
            }
            else
            {
                // Recovery adds half the real time elapsed, so climbing from 0.5 back to 1 takes
                // about one second of real time.
                float step = (Time.realtimeSinceStartup - m_deathStartTime) * 0.5f;
                m_deathStartTime = Time.realtimeSinceStartup;
                if(Time.timeScale < 1f)
                {
                    Time.timeScale += step;
                    if (Time.timeScale > 1f)
                    {
                        Time.timeScale = 1f;
                    }
                }
            }

            // deltaTime is scaled, so the two-second wait before results runs in slowed game time.
            m_deathTime += Time.deltaTime;
            if (m_deathTime > 2)
            {
                // end game
                resultDlg.Open();
            }
            return;
        }

        // Score is the distance travelled along z, truncated to whole metres.
        score = (long)car.transform.position.z;

        // One builder is cleared and reused each frame instead of concatenating a new string.
        m_sb.Length = 0;
        m_sb.Append(score);
        m_sb.Append('m');
        textScore.text = m_sb.ToString();

        // The gold text is rebuilt only when the value changes, not on every frame.
        if (m_showGold != GameInfoMgr.Instance.gameData.getGold)
        {
            m_showGold = GameInfoMgr.Instance.gameData.getGold;
            textGold.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.getGold);
        }

        if(m_isturbo)
        {
            m_turbo_time -= Time.deltaTime;
            if(m_turbo_time <=0f)
            {
                m_turbo_time = 0f;
                m_isturbo = false;
                car.effect_shield.SetActive(false);
                uiTurboeffect.SetActive(false);
            }
            // If the car bonus made the timer longer than maxTurboTime, the ratio starts above 1,
            // and Image.fillAmount clamps it to a full bar.
            imgTurbo.fillAmount = m_turbo_time/Define.maxTurboTime;
        }

        UpdateScoreAlarm();
    }

    /// <summary>
    /// 백버튼,esc키 처리
    /// </summary>
    public void ExitUpdate()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        if(null!= tutorial && tutorial.isOpen)
        {
            tutorial.Close();
            return;
        }
        // The back key does nothing on the results screen or once the car has crashed; otherwise it
        // toggles the pause dialog.
        if (resultDlg.isOpen || isDeath) return;

        if (pauseDlg.isOpen) pauseDlg.Close();
        else pauseDlg.Open();
    }

    /// <summary>
    /// Unity calls this both when the app goes to the background and when it returns. The flag is
    /// not read, so either call opens the pause dialog if it is closed.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (null != tutorial && tutorial.isOpen) return;
        if (resultDlg.isOpen || isDeath) return;

        // When the app is sent to the background, the run pauses unless the tutorial or results
        // are showing or the car has crashed.
        if (false == pauseDlg.isOpen) pauseDlg.Open();
    }
}
