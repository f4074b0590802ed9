/*
 * Each frame while the state is none or off, sets this RectTransform's anchored y to on when
 * InappMgr reports ads as hidden and to off otherwise. The on state skips the check, and the state
 * starts at none.
 */
using UnityEngine;

public class UIAds : MonoBehaviour
{
    //! 컨트롤 state 타입
    public enum eSTATE
    {
        none = 0,       // 디폴트
        on = 1,         // 켜짐
        off = 2         // 꺼짐
    };

    /// <summary>
    /// Anchored y positions used by Check for the ads-hidden and ads-shown cases.
    /// </summary>
    public float on;
    public float off;

    eSTATE m_state = eSTATE.none;

    void Check()
    {
        if (InappMgr.Instance.IsHideAds() == true)
        {
            // 보여주기
            Vector2 pos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            // Only y changes; the current x is kept.
            pos.y = on;
            gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
        }
        else
        {
            // 보여주기
            Vector2 pos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            pos.y = off;
            gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
        }

    }

    void Update()
    {
        // 현재 패널 상태
        switch (m_state)
        {
            case eSTATE.none:
                {
                    Check();
                }
                break;
            case eSTATE.off:
                {
                    Check();
                }
                break;
            case eSTATE.on:
                {
                }
                break;
        }
    }
}
