/*
 * Serializable base for movers that track a position, a rotation and a per-frame delta without
 * touching a Transform. Subclasses set a target or direction and advance m_curPos in Update, which
 * callers must invoke each frame. Movement is gated by a stop flag that starts set, so nothing
 * moves until Start is called. Static helpers build rotations that face a direction.
 */
using UnityEngine;

[System.Serializable]
public abstract class Mover
{
	protected	float		m_fAddMoveSpeed;
	protected	float		m_fOrgMoveSpeed = 1.0f;
	protected	float		m_fRotSpeed = 10f;
	protected	bool		m_isStop = true;
	protected	Vector3		m_delta = Vector3.zero;

	protected	Quaternion	m_rot = Quaternion.identity;
	protected	Vector3		m_curPos;
	protected	Vector3		m_target;

	public float getRotSpeed{			get{ return m_fRotSpeed; }		}
	public float getOrgMoveSpeed{		get{ return m_fOrgMoveSpeed; }  }
    public void SetOrgMoveSpeed(float _fspeed)
    {
        m_fOrgMoveSpeed = _fspeed;
    }
    public float getAddMoveSpeed { get { return m_fAddMoveSpeed; } }
    public void SetAddMoveSpeed(float _fspeed)
    {
        m_fAddMoveSpeed = _fspeed;
    }
	public float getMoveSpeed{
		get{
            // The sum of base and added speed is clamped at zero. For example, base 1 with added
            // -1.5 gives 0, so the mover never goes backward.
            return m_fOrgMoveSpeed + m_fAddMoveSpeed < 0f ? 0f : m_fOrgMoveSpeed + m_fAddMoveSpeed;
            
		}
	}
	public void SetPos( Vector3 _curPos ){		m_curPos = _curPos; }
	public Quaternion getRot{	get{ return m_rot; }	}
	public Vector3 getPos{		get{ return m_curPos; }	}
	public Vector3 getDelta{	get{ return m_delta; }	}
	public void ResetDelta()
	{
		m_delta.x = 0.0f;
		// Resets the delta to one unit straight down, not to zero.
		m_delta.y = -1.0f;
		m_delta.z = 0.0f;
	}

	public void Stop(){		m_isStop = true;	}
	public virtual void Start() {		m_isStop = false;	}
	
	public bool isStop{	get{ return m_isStop; } }

	public Vector3 getTarget{	get{ return m_target; }	}
	
	public virtual void SetTarget( Vector3 pos )	{		m_target = pos; }

	public virtual void Update(){}

	public virtual void OnDrawGizmos(){}

	public static Quaternion GetRotateX( Quaternion curRot, Vector3 dir, float rotSpeed )
	{
		if( dir == Vector3.zero )
			return curRot;
		
		// Slerp clamps its t to 0..1, so a rotSpeed of 1 or more, such as 10, jumps straight to
		// the full look rotation.
		var res = Quaternion.Slerp( curRot, Quaternion.LookRotation( dir ), rotSpeed );
		var ea = res.eulerAngles;
		// Keeps only the pitch by zeroing yaw and roll.
		ea.y = 0f;
		ea.z = 0f;
		return Quaternion.Euler( ea );
	}

	public static Quaternion GetRotateY( Quaternion curRot, Vector3 dir, float rotSpeed )
	{
		if( dir == Vector3.zero )
			return curRot;
		
		var res = Quaternion.Slerp( curRot, Quaternion.LookRotation( dir ), rotSpeed );
		var ea = res.eulerAngles;
		ea.x = 0f;
		ea.z = 0f;
		return Quaternion.Euler( ea );
	}

	public static Quaternion GetLookRotateY( Vector3 curPos, Vector3 targetPos )
	{
		var dir = (targetPos - curPos).normalized;
		// A target straight above, straight below or at curPos has no horizontal direction, so
		// identity is returned instead.
		if( dir.x == 0f && dir.z == 0f )
			return Quaternion.identity;
		
		var res = Quaternion.LookRotation( (targetPos - curPos).normalized );
		var ea = res.eulerAngles;
		ea.x = 0f;
		ea.z = 0f;
		return Quaternion.Euler( ea );
	}
	
	public static Quaternion GetLookRotate( Quaternion curRot, Vector3 dir, float rotSpeed )
	{
		if( dir == Vector3.zero )
			return curRot;
		
		var res = Quaternion.Slerp( curRot, Quaternion.LookRotation( dir ), rotSpeed );
		var ea = res.eulerAngles;
		return Quaternion.Euler( ea );
	}
}
