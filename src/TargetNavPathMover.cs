/*
 * Follows a NavMesh path. Start computes corners from the current position to the target, and
 * Update walks them one by one and stops after the last.
 */
using UnityEngine;

public class TargetNavPathMover : Mover
{
	int							m_iPathIndex;
	protected NavMeshPath		m_NaviPath = new NavMeshPath();

	public override void Start()
	{
		base.Start();

		if( !NavMesh.CalculatePath( getPos, m_target, 1, m_NaviPath ) )
			return;
		// Corner 0 is the start point, so walking begins at index 1. With no path or only one
		// corner, m_target stays the set target and the mover goes straight to it.
		if( 1 >= m_NaviPath.corners.Length )
			return;
		m_iPathIndex = 1;

		m_target = m_NaviPath.corners[ m_iPathIndex ];
	}

	public override void SetTarget( Vector3 _target )
	{
		base.SetTarget( _target );
	}
	
	public override void Update()
	{
		if( isStop )
			return;

		float fMovedist = getMoveSpeed * Time.deltaTime;
		var dir = m_target - getPos;

		if( fMovedist < dir.magnitude )
		{
			m_delta = dir.normalized * fMovedist;
			SetPos( getPos + m_delta );
		}
		else
		{
			m_delta = dir;
			SetPos( getPos + dir );
			m_iPathIndex ++;

			if( m_NaviPath.corners.Length > m_iPathIndex )
			{
				m_target = m_NaviPath.corners[ m_iPathIndex ];
			}
			else
			{
				Stop();
			}
		}
	}

	public override void OnDrawGizmos()
	{
		base.OnDrawGizmos();

		foreach( var pos in m_NaviPath.corners )
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere( pos, 0.1f );
		}
	}
}
