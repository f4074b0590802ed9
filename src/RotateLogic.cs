/*
 * Spins the object about its local Y axis, one full turn each second.
 */
using UnityEngine;

public class RotateLogic : MonoBehaviour
{
	void Update()
	{
		Vector3 euler = transform.localRotation.eulerAngles;
		euler.y += Time.deltaTime*360.0f;
		transform.localRotation = Quaternion.Euler(euler.x, euler.y, euler.z);
	}
}
