using UnityEngine;

/// <summary>
/// Lays the track segments one after another ahead of the car and moves each one in front of the
/// last once the car has passed it.
/// </summary>
public class StageMgr : MonoBehaviour
{
	public StageLogic[] segments;
	public float length = 50f;	// 구간 길이

	float m_nextZ;

	void Start()
	{
		m_nextZ = UIPlayDlg.instance.car.transform.position.z + length;
		for (int i = 0; i < segments.Length; i++)
		{
			segments[i].Init(new Vector3(0f, 0f, m_nextZ));
			m_nextZ += length;
		}
	}

	void Update()
	{
		float carZ = UIPlayDlg.instance.car.transform.position.z;
		for (int i = 0; i < segments.Length; i++)
		{
			// 지나간 구간은 맨 앞으로
			if (carZ > segments[i].transform.position.z + length)
			{
				segments[i].Init(new Vector3(0f, 0f, m_nextZ));
				m_nextZ += length;
			}
		}
	}
}
