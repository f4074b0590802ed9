/*
 * Moves straight toward m_target at the mover's speed. It snaps onto the target and stops once one
 * frame's step would reach or pass it.
 */
using UnityEngine;

public class TargetMover : Mover
{
	public bool isUseY = false;

	public override void SetTarget( Vector3 _target )
	{
		base.SetTarget( _target );
	}

	public override void Update()
	{
		if( isStop )
			return;

		float fMovedist = getMoveSpeed * Time.deltaTime;
		var pos = getPos;
		var dir = m_target - pos;
		

		if( fMovedist < dir.magnitude )
		{
			m_delta = dir.normalized * fMovedist;
			SetPos( pos + m_delta );
		}
		else
		{
			m_delta = dir;
			SetPos( pos + m_delta );
			Stop();
		}
	}
}
