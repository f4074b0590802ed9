/*
 * Shows one of three face images matching a state. SetState records the state and swaps the
 * visible image. While the state is fever, the face returns to idle on the first frame the play
 * dialog reports turbo off.
 */
using UnityEngine;

public class UIFaceLogic : MonoBehaviour
{
	public enum eSTATE
	{
		idle,
		debuff,
		fever,
	}
	
	public GameObject idle;
	public GameObject debuff;
	public GameObject fever;
	
	public eSTATE state;
	
	public eSTATE imgState;
	float m_time;
	float m_retainTime = 5.0f;
	
	public void SetState(eSTATE _state)
	{
		state = _state;
		m_retainTime = 3.0f;
		SetImage(state);
	}
	
	void SetImage(eSTATE _state)
	{
		imgState = _state;
		m_time = 0;
		idle.SetActive(false);
		debuff.SetActive(false);
		fever.SetActive(false);
		switch (state)
		{
		case eSTATE.idle:
			idle.SetActive(true);
			break;
		case eSTATE.fever:
			fever.SetActive(true);
			break;
		case eSTATE.debuff:
			debuff.SetActive(true);
			break;
		}
	}
	
	void Update()
	{
		switch (state)
		{
		case eSTATE.idle: break;
		case eSTATE.fever:
			m_time += Time.deltaTime;
			if (!UIPlayDlg.instance.isTurbo) SetState(eSTATE.idle);
			break;
		}
	}
}
