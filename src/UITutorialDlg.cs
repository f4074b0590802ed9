/*
 * Tutorial dialog whose play button closes it and plays a button sound; closing stores a
 * "tutorial" flag of 1 in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialDlg : MonoBehaviour {
    public Button btnPlay;

    public bool isOpen
    {
        get { return gameObject.activeSelf; }
    }

    void Awake()
    {
        btnPlay.onClick.AddListener(Close);
        // SoundMgr.Instance is read once here, so it must already exist when this dialog wakes.
        btnPlay.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
    }
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("tutorial", 1);
        PlayerPrefs.Save();
    }

    void Start () {
	
	}
	
	void Update () {
	
	}
}
