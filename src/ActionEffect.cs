/*
 * Shows the object on Open and hides it after lifeTme seconds.
 */
using UnityEngine;

public class ActionEffect : MonoBehaviour {
	private	float	m_time;

	public	float	lifeTme = 2.0f;

	public	void	Open()
	{
		// Reset so that reopening restarts the full lifetime.
		m_time = 0.0f;
		gameObject.SetActive(true);
	}

	public	void	Close()
	{
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		m_time += Time.deltaTime;

		if(m_time > lifeTme)
			Close();
	}
}
