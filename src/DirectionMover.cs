/*
 * Steps a position along a stored direction at the mover's speed each frame and turns to face that
 * heading.
 */
using UnityEngine;

public class DirectionMover : Mover
{
	protected Vector3	m_direction;

	public override void SetTarget( Vector3 pos )
	{
		m_direction = (pos - getPos).normalized;
	}

    /// <summary>
    /// Unlike SetTarget, dir is not normalized, so a length-2 vector doubles the speed.
    /// </summary>
    public void SetDirection(Vector3 dir)
    {
        m_direction = dir;
    }

	public override void Update()
	{
		if( isStop )
			return;

		m_delta = m_direction * getMoveSpeed * Time.deltaTime;
		m_rot = GetLookRotate( getRot, (getPos + m_delta - getPos).normalized, 10f );
		SetPos( getPos + m_delta );
	}
}
