/*
 * Shows one icon per remaining life: with life 2 and four icons, icons 0 and 1 are shown and icons
 * 2 and 3 are hidden.
 */
using UnityEngine;

public class LifePanel : MonoBehaviour {

    public GameObject[] icons;

  public  void UpdateLife(int life)
    {
        for (int i = 0; i < icons.Length; ++i)
        {
            if (i < life)
            {
                icons[i].SetActive(true);
            }
            else
            {
                icons[i].SetActive(false);
            }
        }
    }
}
