using System.Collections.Generic;

/// <summary>
/// State machine: SetState asks for a state, the next Update leaves the old one, enters the new
/// one and then updates it.
/// </summary>
public class FsmClass<T>
{
	private Dictionary<T, FsmState<T>>	m_stateList		= new Dictionary<T, FsmState<T>>();
	private FsmState<T>					m_curState		= null;
	private FsmState<T>					m_nextState		= null;

	public T getCurStateType	{ get { return null == m_curState ? default(T) : m_curState.getStateType; } }
	public T getNextFsmType		{ get { return null == m_nextState ? default(T) : m_nextState.getStateType; } }

	public void AddFsm(FsmState<T> _state)
	{
		m_stateList[_state.getStateType] = _state;
	}

	public void SetState(T _type)
	{
		m_nextState = m_stateList[_type];
	}

	public void Update()
	{
		if (null != m_nextState)
		{
			if (null != m_curState)
				m_curState.Exit();
			m_curState = m_nextState;
			m_nextState = null;
			m_curState.Enter(null);
		}

		if (null != m_curState)
			m_curState.Update();
	}
}
