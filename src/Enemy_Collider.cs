/*
 * Forwards trigger entries on a child collider to the delegate that Enemy's Awake assigns.
 */
using UnityEngine;

public class Enemy_Collider : MonoBehaviour
{
	public delegate void OnEvent_enter(Collider other);

	public OnEvent_enter event_enter		=	null;

	public Enemy enemy = null;

	void OnTriggerEnter(Collider other)
	{
		if(null != event_enter)
		{
			event_enter(other);
		}
	}
}
