/*
 * Settings panel opened from the main menu. One sound toggle mutes or restores both music and
 * effects, and buttons open the credit dialog, open a web page, reset in-app purchase state or
 * close the panel.
 */
using UnityEngine;

public class UIOptionDlg : MonoBehaviour
{
	public bool isOpen { get {return gameObject.activeSelf;} }
	
	public UnityEngine.UI.Button btnCredit;
	public UnityEngine.UI.Button btnFacebook;
	public UnityEngine.UI.Toggle toggle_sound;
	public UnityEngine.UI.Button btnClose;
	public UnityEngine.UI.Button btnResetInapp;
	
	public void Open() {
		gameObject.SetActive(true);
		// The toggle shows on when music volume is above zero. Setting isOn raises onValueChanged
		// when the value changes, which runs OnClick_Sound and sets both volumes to full or zero.
		toggle_sound.isOn = SoundMgr.Instance.getVolume_bgm > 0 ? true : false;
	}
	
	public void Close() {
		gameObject.SetActive(false);
	}
	
	void OnClick_Credit() {
		UIMainDlg.instance.creditDlg.Open();
	}
	void OnClick_Sound(bool _isOn) {
		SoundMgr.Instance.SetVolume_bgm(_isOn ? 1f:0f,true);
		SoundMgr.Instance.SetVolume_effect(_isOn ? 1f:0f , true);
	}
	
	void OnClick_facebook() {
		Application.OpenURL("https://www.facebook.com/example-studio/");
	}
	
	void OnClick_ResetInapp()
	{
		InappMgr.Instance.ResetInapp();
		SoundMgr.Instance.PlayBtnSound();
	}
	
	void Awake()
	{
		btnCredit.onClick.AddListener(OnClick_Credit);
		btnClose.onClick.AddListener(Close);
		btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		toggle_sound.onValueChanged.AddListener(OnClick_Sound);
		btnFacebook.onClick.AddListener(OnClick_facebook);
		btnResetInapp.onClick.AddListener(OnClick_ResetInapp);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
