/// <summary>
/// One state of an FsmClass, known by its type.
/// </summary>
public class FsmState<T>
{
	private T m_stateType;

	public T getStateType { get { return m_stateType; } }

	public FsmState(T _stateType)
	{
		m_stateType = _stateType;
	}

	public virtual void Enter(MsgBase _msg)
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Exit()
	{
	}
}
