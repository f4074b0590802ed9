/*
 * Spawns one section of the track. Init shows and places the section and has each EnemyPont spawn
 * point create an enemy from a prefab picked by weight. Find gathers the spawn points from the
 * children, and Awake resets the points that were assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageLogic : MonoBehaviour
{
	// 적 스폰 정보
	public EnemyPont[] enemyList;


	public GameObject[] prefabList;

	// 몬스터 발생확률
	public int[] spawnRate; 


	public void Init(Vector3 _pos)
	{
		gameObject.SetActive(true);
		transform.position = _pos;

		for(int i =0 ; i < enemyList.Length; i++)
		{
			enemyList[i].Create(GetRandomPrefab());
		}
	}

	public void Find()
	{
		enemyList = gameObject.GetComponentsInChildren<EnemyPont>();

		for(int i =0 ; i < enemyList.Length; i++)
		{
			enemyList[i].ResetPosition();
		}
	}

	GameObject GetRandomPrefab()
	{
		List<int> randList = new List<int>();

		for(int i = 0; i < prefabList.Length; i++)
		{
			// Prefabs without a matching spawnRate entry get weight 1: three prefabs with
			// spawnRate {5, 2} give weights {5, 2, 1}.
			if(spawnRate.Length <= i)
			{
				randList.Add(1);
			}
			else
			{
				randList.Add(spawnRate[i]);
			}
		}
		
		// MathUtil.GetRandomRate returns the index of the prefab to use.
		return prefabList[MathUtil.GetRandomRate(randList)];
	}

	void Awake()
	{
		for(int i =0 ; i < enemyList.Length; i++)
		{
			enemyList[i].ResetPosition();
		}
	}

}
