/*
 * Exposes the component of type T whose Awake ran last through the static instance property.
 */
using UnityEngine;

public class MonoSingletonBase<T> : MonoBehaviour where T : class
{
	
	private static T singleTonObject;
	
	public virtual void Awake()
	{
		singleTonObject = this as T;
	}
	
	public static T instance
	{
		get
		{
			return singleTonObject;
		}
	}
}
