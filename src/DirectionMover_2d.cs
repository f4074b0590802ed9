/*
 * Steps a position along a stored direction at the mover's speed each frame and leaves rotation
 * unchanged.
 */
using UnityEngine;

public class DirectionMover_2d : Mover
{
	protected Vector3	m_direction;

	public override void SetTarget( Vector3 pos )
	{
		m_direction = (pos - getPos).normalized;
	}

    /// <summary>
    /// dir is used as given, so its length scales the speed.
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
		SetPos( getPos + m_delta );
	}
}
