/*
 * Startup screen: loads data, starts the service managers and fades in, then fades out into the
 * main scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIIntroDlg : MonoBehaviour
{
	float m_time = 0;
	public UIFade fade;
	
	// Use this for initialization
	void Start () {
		TableMgr.Instance.CheckLoad();
		GameInfoMgr.Instance.CheckLoad();
		
		CloudMgr.Instance.Init();
		CloudMgr.Instance.Login();

		InappMgr.Instance.Init();
		AdMgr.Instance.Init();
		AnalyticsMgr.Instance.Init();
		
		fade.Open();
	}

	// Update is called once per frame
	void Update () {
		// Waits out the fade-in. Once Close(callback) reactivates the fade, this return also
		// blocks further Close calls, so the scene change is requested once.
		if (fade.isOpen) return;
		
		m_time += Time.deltaTime;
		if (m_time > 2.0f) {
			fade.Close(GameBaseMgr.Instance.OpenMainScene);
		}
	}
}
