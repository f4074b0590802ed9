/*
 * Displays a line of text and hides it once showTime seconds have passed since the last Open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITalk : MonoBehaviour {
    public Text textTalk;

    private float m_time;
    public float showTime = 3f;

    public bool isOpen
    {
        get { return gameObject.activeSelf; }
    }

    public void Open(string _text)
    {
        gameObject.SetActive(true);
        textTalk.text = _text;
        // Restarting the timer here gives each new text a full showTime, even if the bubble is
        // already open.
        m_time = 0f;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Start () {
	
	}
	
	void Update () {
        m_time += Time.deltaTime;
        if (m_time > showTime)
            Close();
	}
}
