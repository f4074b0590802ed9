/*
 * Pause panel shown during play. The play button hides it, and the menu button fades the play
 * dialog's screen to opaque before the main scene opens.
 */
using UnityEngine;
using uTools;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPauseDlg : MonoBehaviour
{
	public UnityEngine.UI.Button btnMenu;
	public UnityEngine.UI.Button btnPlay;
	
	void OnClick_Menu() {
		SoundMgr.Instance.PlayBtnSound();
		// The scene change waits for the fade's one-shot callback at full opacity.
		UIPlayDlg.instance.fade.Close(OnEvent_menu);
	}
	
	void OnEvent_menu()
	{
		GameBaseMgr.Instance.OpenMainScene();
	}
		
	void Awake()
	{
		btnMenu.onClick.AddListener(OnClick_Menu);
		btnPlay.onClick.AddListener(Close);
		btnPlay.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
	}
	public void Open() {
		gameObject.SetActive(true);
	}	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	public bool isOpen { get {return gameObject.activeSelf;} }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
