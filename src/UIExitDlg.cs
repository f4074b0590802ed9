/*
 * Runs a quit-confirmation panel that opens and closes by toggling its own GameObject. The exit
 * button quits the application, the cancel and close buttons both just hide the panel, and every
 * wired button also plays the click sound.
 */
using UnityEngine;

public class UIExitDlg : MonoBehaviour
{
	public bool isOpen { get {return gameObject.activeSelf;} }
	
	void OnClick_Exit()
	{
		Application.Quit();
	}
	void OnClick_Cancel()
	{
		Close();
	}
	
	public UnityEngine.UI.Button btnExit;
	public UnityEngine.UI.Button btnCancel;
	public UnityEngine.UI.Button btnClose;
	
	
	public void Open() {
		gameObject.SetActive(true);
	}	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	void Awake()
	{
		// Each button is optional, and one that is not assigned is left unwired.
		if(null != btnExit) {
			btnExit.onClick.AddListener(OnClick_Exit);
			btnExit.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		}
		if(null != btnCancel) {
			btnCancel.onClick.AddListener(OnClick_Cancel);
			btnCancel.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		}
		if(null != btnClose) {
			btnClose.onClick.AddListener(OnClick_Cancel);
			btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
