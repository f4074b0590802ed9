using UnityEngine;
using UnityEngine.Events;

public class UIFade : MonoBehaviour {
	public bool isOpen { get {return gameObject.activeSelf;} }
	public UnityEngine.UI.Image img;

	/// <summary>
	/// Starts fully opaque and fades out, then deactivates itself, which clears isOpen.
	/// </summary>
	public void Open() {
		gameObject.SetActive(true);
		m_isfadeOff = true;
		m_color.a = 1.0f;
	}
	
	/// <summary>
	/// Fades from clear to opaque and stays active; the callback runs once when alpha reaches 1.
	/// </summary>
	public void Close(UnityAction _event) {
		gameObject.SetActive(true);
		endEvent = _event;
		m_color.a = 0f;
		m_isfadeOff = false;
	}

	public void Close() {
		gameObject.SetActive(false);
	}

	public float speed = 1.0f;
	public Color m_color = Color.black;
	UnityAction endEvent;
	bool m_isfadeOff = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(m_isfadeOff) {
			// With speed 1, either fade takes about one second.
			m_color.a -= Time.deltaTime*speed;
			img.color = m_color;
			if(m_color.a <= 0f) {
				Close();
			}
		} else {
			m_color.a += Time.deltaTime*speed;
			img.color = m_color;
			if(m_color.a >= 1f && null != endEvent) {
				endEvent();
				endEvent = null;
			}
		}
	}

}
