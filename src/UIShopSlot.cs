/*
 * Shows one shop slot as locked or unlocked from the saved ownership, and scales it each frame by
 * its distance from the carousel's center.
 */
using UnityEngine;

public class UIShopSlot : MonoBehaviour {

    public GameObject imgLock;
    public int index;
    public UIShopDlg.eKIND kind;

    public void Open(UIShopDlg.eKIND _kind, int _index )
    {
        index = _index;
        kind = _kind;
        ResetData();
    }

    public void ResetData()
    {
        if (kind == UIShopDlg.eKIND.car)
        {
            imgLock.SetActive(!GameInfoMgr.Instance.gameData.IsHaveCar(index));
        }
        else if (kind == UIShopDlg.eKIND.user)
        {
            imgLock.SetActive(!GameInfoMgr.Instance.gameData.IsHaveUser(index));
        }
    }

    // Update is called once per frame
    void Update()
    {
        float scal = 0;
        
        if (kind == UIShopDlg.eKIND.car)
        {
            // This is the slot's distance from the center in units of dis. With dis 155 and chiled
            // at x -155, slot 1 gets scale 1 and slot 2 gets 0, which the clamp below raises to
            // 0.5.
            scal =  1 - Mathf.Abs(UIMainDlg.instance.shopDlg.chiled.localPosition.x + UIMainDlg.instance.shopDlg.dis * index) / UIMainDlg.instance.shopDlg.dis;
        }
        else
        {
            scal = 1 - Mathf.Abs(UIMainDlg.instance.userDlg.chiled.localPosition.x + UIMainDlg.instance.userDlg.dis * index) / UIMainDlg.instance.userDlg.dis;
        }
        if(scal < 0.5f)
        {
            scal = 0.5f;
        }

        if (scal > 1)
        {
            scal = 1;
        }

        transform.localScale = new Vector3(scal, scal, scal);
    }
}
