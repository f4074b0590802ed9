/*
 * Moves along an upward arc to a target. SetTarget samples ten points on a curve, and Update walks
 * them in order while turning to face each step.
 */
using UnityEngine;

[System.Serializable]
public class TargetCurveMover : Mover
{
	Vector3[]	m_path;
	int		m_iPathIndex;

	public override void SetTarget( Vector3 _target )
	{
		m_target = _target;
		m_path = new Vector3[ 10 ];
		var center = Vector3.zero;
		center = (getPos + m_target) * 0.5f;
		var dist = MathUtil.GetDistance( getPos, m_target ) * 0.5f;
		// Lifts the control point by half the distance. For example, from (0,0,0) to (10,0,0) the
		// center becomes (5,5,0).
		center += Vector3.up * dist;
		
		for( int i=0; i < 10; i++ )
			m_path[ i ] = MathUtil.GetBezier3( getPos, center, m_target, (i+1) * 0.1f );
		m_target = m_path[ 0 ];
		m_iPathIndex = 0;
	}
	
	public override void Update()
	{
		if( isStop )
			return;

		float fMovedist = getMoveSpeed * Time.deltaTime;
		var dir = m_target - getPos;
		// When this frame's step reaches the current point, the mover snaps to it and aims at the
		// next one. Leftover distance is dropped, and the mover stops after the tenth point.
		if( fMovedist < dir.magnitude )
		{
			m_delta = dir.normalized * fMovedist;
			m_rot = GetLookRotate( getRot, (getPos + m_delta - getPos).normalized, 10f  );
			SetPos( getPos + m_delta );
		}
		else
		{
			m_delta = dir;
			m_rot = GetLookRotate( getRot, (getPos + m_delta - getPos).normalized, 10f  );
			SetPos( getPos + m_delta );
			m_iPathIndex ++;

			if( m_path.Length > m_iPathIndex )
			{
				m_target = m_path[ m_iPathIndex ];
			}
			else
			{
				Stop();
			}
		}
	}

	public override void OnDrawGizmos()
	{
		if( m_path == null )
			return;
		
		foreach( var pos in m_path )
		{
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere( pos, 0.1f );
		}
	}
}
