/*
 * Lazily created singleton that persists across scenes, maps the game's integer product indices to
 * SKU strings and forwards them to a store backend. Creating it runs Awake, which attaches the
 * Android backend. Init must then be called to register the products and connect before prices or
 * ownership mean anything. Every method returns a neutral value or does nothing when no backend is
 * attached.
 */
using UnityEngine;

public class InappMgr : MonoBehaviour {

    private static InappMgr m_instance = null;

    public static InappMgr Instance
    {
        get
        {
            if (null == m_instance)
            {
                // AddComponent runs Awake at once, so the backend exists before Instance returns.
                // DontDestroyOnLoad keeps the object alive across scene loads.
                GameObject obj = new GameObject("InAppMgr");

                DontDestroyOnLoad(obj);

                m_instance = obj.AddComponent<InappMgr>();

            }


            return m_instance;
        }
    }
    private InAppBase m_inappBase = null;
    private string m_check = "kij";

    public string[] getInappList
    {  
        get
        {
            return m_inappList;
        }
    }

    /// <summary>
    /// Order matters. Index 0 is the product read by IsHideAds and bought by Purchase_ads, and
    /// indices 1 and 2 are the products PurchaseCar selects.
    /// </summary>
    private string[] m_inappList = new string[]
    {
        "inapp_ads",
        "inapp_car_1",
        "inapp_car_2"
    };
    


    public string getChecking
    {
        get
        {
            return m_check;
        }

    }

    public string GetCost(int _index)
    {
        if (null == m_inappBase)
        {
            return "$";
        }

        // An index at or past the end returns "error"; for example, index 3 with these three
        // entries.
        if (m_inappList.Length <= _index)
        {
            return "error";
        }


        return m_inappBase.GetCost(m_inappList[_index]);
    }

    public void Init()
    {
        if (null == m_inappBase)
        {
            return;
        }
        m_inappBase.Init();
    }

    public bool IsHideAds()
    {
        if (null == m_inappBase)
        {
            return false;
        }
        return m_inappBase.IsHave(m_inappList[0]);
    }

   
    public void ResetInapp()
    {
        if (null == m_inappBase)
        {
            return;
        }
        m_inappBase.ResetInapp();
    }
    public bool IsHave(int _index)
    {
        if (null == m_inappBase)
        {
            return false;
        }
        return m_inappBase.IsHave(m_inappList[_index]);
    }

    public void PurchaseCar(int _index)
    {
        if (null == m_inappBase)
        {
            return;
        }

        // Only _index 6 or 9 buys anything. 6 selects m_inappList[1], 9 selects m_inappList[2],
        // and any other value returns silently.
        int index = 0;

        if(6 == _index)
        {
            index = 1;
        }
        else if (9 == _index)
        {
            index = 2;
        }
        else
        {
            return;
        }

        m_inappBase.SuccsesPurchase(m_inappList[index]);
    }

    public void Purchase(int _index)
    {
        if (null == m_inappBase)
        {
            return;
        }

        m_inappBase.SuccsesPurchase(m_inappList[_index]);
    }

    public void Purchase_ads()
    {
        if (null == m_inappBase)
        {
            return;
        }
        
        m_inappBase.SuccsesPurchase(m_inappList[0]);
    }


    void Awake()
    {

        m_inappBase = gameObject.AddComponent<InAppAndroid_Native>();
 
    }
}
