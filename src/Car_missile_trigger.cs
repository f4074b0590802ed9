/*
 * While active for up to maxTime seconds, fires up to maxCount missiles from UIPlayDlg's car at
 * distinct enemies of kind car that stay in the trigger, then deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Car_missile_trigger : MonoBehaviour {
	private	int	m_count;
	private	float	m_time;
	public	int	maxCount = 3;
	public	float	maxTime = 3f;
	/// <summary>
	/// Enemies already targeted since the last Open, so each is shot at most once; Open clears it.
	/// </summary>
	private	List<Enemy_Collider>	colliderlist = new List<Enemy_Collider>();

	public	void	Open()
	{
		gameObject.SetActive(true);
		m_time = 0.0f;
		m_count = maxCount;
		colliderlist.Clear();
	}

	public	void	Close()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		m_time += Time.deltaTime;

		if(m_time >= maxTime)
			gameObject.SetActive(false);

		if(m_count <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
	}

	void OnTriggerStay(Collider col)
	{
		if(m_count <= 0)
		{
			gameObject.SetActive(false);
			return;
		}

		Enemy_Collider	collider = col.gameObject.GetComponent<Enemy_Collider>();
		if(null == collider)
			return;

		if(false != colliderlist.Contains(collider))
			return;

		// attack
		if(null == collider.enemy)
			return;

		if( collider.enemy.kind == Enemy.eKIND.car )
		{
			colliderlist.Add(collider);
			// Passes the remaining count minus one, e.g. 2, 1, 0 for maxCount 3.
			UIPlayDlg.instance.car.ShootMissile(m_count-1, collider.enemy.transform);

			m_count--;
		}
	}
}
