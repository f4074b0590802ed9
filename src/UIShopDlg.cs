/*
 * Runs a horizontal carousel shop for either cars or users, chosen by kind. Slot i sits at x = i *
 * dis under chiled, and showing slot n means moving chiled to x = -n * dis. That move happens at
 * once through SetPosIndex, or animated through SetMoveIndex and Update. SetIndex clamps the
 * index, enables the arrows, and chooses among the buy, start and in-app buttons from the saved
 * data. Buying with gold marks the item owned, takes the gold and refreshes every slot's lock.
 * Start stores the choice and fades to the play scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIShopDlg : MonoBehaviour
{
    public Button left;
    public Button right;
    public Button btnClose;
    public Button btnBuy;
    public Button btnStart;
    public Button btnInapp;
    public Text textGold;
    public Text textInappCost;
    /// <summary>
    /// This is the container the slots are placed in; only its local x is moved.
    /// </summary>
    public Transform chiled;

    public UIShopSlot[] shopslotlist;

    public enum eKIND
    {
        car,
        user,
    }

    public enum eSTATE
    {
        IDLE,
        MOVE,
    }

    public eKIND kind;
    /// <summary>
    /// This is MOVE while chiled is sliding, and SetIndex ignores calls until Update returns it to
    /// IDLE.
    /// </summary>
    eSTATE m_state;

    /// <summary>
    /// Distance between slot centers, used both for slot placement and for the container offset.
    /// </summary>
    public float dis = 155;
	public float movespeed = 450;

    int m_index;
    /// <summary>
    /// Holds the animated x of chiled from SetMoveIndex until the slide ends.
    /// </summary>
    TargetValue m_targetMove = new TargetValue();

    void OnClick_left()
    {
        SoundMgr.Instance.PlayBtnSound();
        SetMoveIndex(m_index - 1);
    }

    void OnClick_right()
    {
        SoundMgr.Instance.PlayBtnSound();
        SetMoveIndex(m_index + 1);
    }

    void OnClick_Inapp()
    {
        InappMgr.Instance.PurchaseCar(m_index);
    }

    void OnClick_Buy()
    {
        SoundMgr.Instance.PlayBtnSound();

        long needgold = 0;
        if (kind == eKIND.car)
        {
            // The price lookup depends on kind, so the same m_index reads either a car price or a
            // user price.
            needgold = GameInfoMgr.Instance.gameData.GetNeedGold_car(m_index);
        }
        else
        {
            needgold = GameInfoMgr.Instance.gameData.GetNeedGold_user(m_index);

        }
        

        // With too little gold, ownership and gold stay unchanged.
        if (GameInfoMgr.Instance.gameData.getGold < needgold)
        {
            return;
        }

        if (kind == eKIND.car)
        {
            GameInfoMgr.Instance.gameData.SetHaveCar(m_index);
        }
        else
        {
            GameInfoMgr.Instance.gameData.SetHaveUser(m_index);
        }
        GameInfoMgr.Instance.gameData.AddGold(-needgold);
        GameInfoMgr.Instance.gameData.Save();

        // Every slot refreshes, since each slot's lock image reads ownership on its own.
        for (int i = 0; i < shopslotlist.Length; i++)
        {
            shopslotlist[i].ResetData();
        }
        

        btnBuy.gameObject.SetActive(false);
        btnStart.gameObject.SetActive(true);
        CloudMgr.Instance.GameResult();
    }

    void OnClick_Start()
    {
        SoundMgr.Instance.PlayBtnSound();

        if (kind == eKIND.user)
            GameInfoMgr.Instance.gameData.userIndex = m_index;
        else
            GameInfoMgr.Instance.gameData.carIndex = m_index;


        // The play scene opens through the fade's callback rather than directly.
        UIMainDlg.instance.fade.Close(GameBaseMgr.Instance.OpenPlayScene);
    }

    public void SetIndex(int _index)
    {

        // While sliding, a new index is ignored, so m_index and the buttons keep matching the
        // slide target.
        if(m_state == eSTATE.MOVE)
        {
            return;
        }


        // Example with four slots: -1 becomes 0 with left disabled, 3 stays 3 with right disabled,
        // and 5 becomes 3. With a single slot both arrows are disabled.
        if (_index <= 0)
        {
            _index = 0;
                left.interactable = false;
        }else{
            left.interactable = true;
        }

       

        if (_index >= shopslotlist.Length -1)
        {
            _index = shopslotlist.Length - 1;
            right.interactable = false;
        }
        else
        {
            right.interactable = true;
        }

        m_index = _index;

        if (kind == eKIND.car)
        {
            if (GameInfoMgr.Instance.gameData.IsHaveCar(m_index))
            {
                btnBuy.gameObject.SetActive(false);
                btnStart.gameObject.SetActive(true);
                if (null != btnInapp)
                {
                    btnInapp.gameObject.SetActive(false);
                }
            }
            else
            {
                btnStart.gameObject.SetActive(false);
                btnBuy.gameObject.SetActive(false);
                if (null != btnInapp)
                {
                    btnInapp.gameObject.SetActive(false);
                }

                long needgold = GameInfoMgr.Instance.gameData.GetNeedGold_car(m_index);
                // A gold price of long.MaxValue means the in-app button and its price text are
                // shown instead of Buy.
                if (needgold != long.MaxValue)
                {
                    btnBuy.gameObject.SetActive(true);
                    textGold.text = MathUtil.GetGoldString(needgold);
                }
                else
                {
                    if (null != btnInapp)
                    {
                        btnInapp.gameObject.SetActive(true);
                    }

                    if (null != textInappCost)
                    {
                        textInappCost.text = GameInfoMgr.Instance.gameData.GetNeeInapp_car(m_index);
                    }
                }
            }
           

            
        }
        else
        {
            if (GameInfoMgr.Instance.gameData.IsHaveUser(m_index))
            {
                btnBuy.gameObject.SetActive(false);
                btnStart.gameObject.SetActive(true);
                if (null != btnInapp)
                {
                    btnInapp.gameObject.SetActive(false);
                }
            }
            else
            {
                // Users have no in-app path here, so an unowned user always shows Buy with its
                // gold price.
                btnBuy.gameObject.SetActive(true);
                btnStart.gameObject.SetActive(false);
                if (null != btnInapp)
                {
                    btnInapp.gameObject.SetActive(false);
                }
                textGold.text = MathUtil.GetGoldString(GameInfoMgr.Instance.gameData.GetNeedGold_user(m_index));
            }
        }
        
    }

    /// <summary>
    /// Refreshes the slot locks and, if the car at m_index is owned, swaps Buy for Start.
    /// </summary>
    public void ResetInappData()
    {
        for (int i = 0; i < shopslotlist.Length; i++)
        {
            shopslotlist[i].ResetData();
        }

        if (GameInfoMgr.Instance.gameData.IsHaveCar(m_index))
        {
            btnBuy.gameObject.SetActive(false);
            btnStart.gameObject.SetActive(true);
        }
    }

    public void SetMoveIndex(int _index)
    {
        // SetIndex runs first so m_index is clamped before the target is computed. For example,
        // dis 155 and index 2 give a target x of -310.
        SetIndex(_index);

        m_state = eSTATE.MOVE;

        m_targetMove.SetValue(chiled.localPosition.x);
        m_targetMove.SetTarget(m_index * -dis);
        m_targetMove.SetSpeed(movespeed);
    }

    public void SetPosIndex(int _index)
    {
        SetIndex(_index);

        // Places chiled at once, without animation.
        Vector3 temp= chiled.localPosition;
        temp.x = m_index * -dis;
        chiled.localPosition = temp;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // The state is reset before SetPosIndex, since SetIndex would ignore the call while a
        // leftover MOVE is set.
        m_state = eSTATE.IDLE;
        SetPosIndex(kind == eKIND.car ? GameInfoMgr.Instance.gameData.carIndex : GameInfoMgr.Instance.gameData.userIndex);
        for (int i = 0; i < shopslotlist.Length; i++)
        {
            // Every slot gets a y of 50. The slot's Open records kind and index and sets its lock.
            shopslotlist[i].transform.localPosition = new Vector3(i * dis, 50, 0);
            shopslotlist[i].Open(kind, i);
        }
    }

    public bool isOpen
    {
        get { return gameObject.activeSelf; }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        left.onClick.AddListener(OnClick_left);
        right.onClick.AddListener(OnClick_right);
        btnClose.onClick.AddListener(Close);
        btnBuy.onClick.AddListener(OnClick_Buy);
        btnStart.onClick.AddListener(OnClick_Start);

        if (null != btnInapp)
        {
            btnInapp.onClick.AddListener(OnClick_Inapp);
        }
    }
    void Start()
    {
    }
    void Update()
    {
        if (m_state == eSTATE.MOVE)
        {
            m_targetMove.Update();
            Vector3 temp = chiled.localPosition;
            temp.x = m_targetMove.getValue;
            chiled.localPosition = temp;

            // The slide ends only when the value exactly equals the target. Until then, each frame
            // copies the value into chiled's x.
            if (m_targetMove.getTarget == m_targetMove.getValue)
            {
                m_state = eSTATE.IDLE;
            }
        }
    }

   
} // class UIShopDlg
