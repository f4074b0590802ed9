using UnityEngine;

/// <summary>
/// A value that moves toward its target at a fixed speed per second.
/// </summary>
public class TargetValue
{
	private float m_value;
	private float m_target;
	private float m_speed;

	public float getValue	{ get { return m_value; } }
	public float getTarget	{ get { return m_target; } }

	public void SetValue(float _value)
	{
		m_value = _value;
	}

	public void SetTarget(float _target)
	{
		m_target = _target;
	}

	public void SetSpeed(float _speed)
	{
		m_speed = _speed;
	}

	// MoveTowards 는 목표를 넘지 않고 정확히 목표값에 멈춘다
	public void Update()
	{
		m_value = Mathf.MoveTowards(m_value, m_target, m_speed * Time.deltaTime);
	}
}
