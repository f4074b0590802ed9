/*
 * Shows a banner that replays its position tween on Open and hides itself once maxTime seconds
 * have passed.
 */
using UnityEngine;
using uTools;

public class UIFeverTime : MonoBehaviour
{
	public uTweenPosition posTween;
	public void Open()
	{
		gameObject.SetActive(true);
		posTween.ResetPosition();
		m_time = 0;
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	public float maxTime = 3;
	float m_time;
	void Update()
	{
		m_time += Time.deltaTime;
		if (m_time > maxTime) Close();
	}
}
