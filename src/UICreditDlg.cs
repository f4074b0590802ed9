using UnityEngine;

public class UICreditDlg : MonoBehaviour
{
	/// <summary>
	/// Open state is the GameObject's active flag, so Close is all it takes to hide it.
	/// </summary>
	public bool isOpen { get {return gameObject.activeSelf;} }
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
		// Listeners run in the order added, so the dialog hides before the button sound plays.
		btnClose.onClick.AddListener(Close);
		btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
