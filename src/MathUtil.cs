/*
 * Small helpers for weighted random picks, distances, quadratic Bézier points and gold text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class MathUtil
{
	// 가중치 비율로 인덱스 뽑기: {5, 1} 이면 0 이 5/6
	public static int GetRandomRate(List<int> _rateList)
	{
		int total = 0;
		for (int i = 0; i < _rateList.Count; i++)
			total += _rateList[i];

		// The int Range excludes its max. For {5, 1}, a draw of 0..4 gives 0 and a draw of 5 gives
		// 1.
		int rand = Random.Range(0, total);
		for (int i = 0; i < _rateList.Count; i++)
		{
			if (rand < _rateList[i])
				return i;
			rand -= _rateList[i];
		}
		// Reached when every weight is zero, since the draw is then 0. An empty list returns -1.
		return _rateList.Count - 1;
	}

	public static float GetDistance(Vector3 _a, Vector3 _b)
	{
		return Vector3.Distance(_a, _b);
	}

	// 2차 베지어: (1-t)^2 p0 + 2(1-t)t p1 + t^2 p2
	public static Vector3 GetBezier3(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
	{
		float u = 1f - _t;
		return _p0 * (u * u) + _p1 * (2f * u * _t) + _p2 * (_t * _t);
	}

	// 1234567 -> "1,234,567"
	public static string GetGoldString(long _gold)
	{
		return _gold.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
