/*
 * Drives an Enemy in IDLE each frame. During add-speed, gold within 10 units is drawn toward the
 * car. Then actiontype picks the behaviour: MOVE slides the enemy back along Z, RANDOM_ANI fires
 * the Animator's "action" trigger after random pauses, and SHOOT starts an animation when the car
 * comes close and then launches the body.
 */
using UnityEngine;

public class EnemyState_IDLE : FsmState<Enemy.eSTATE>
{
	private Enemy		m_enemy = null;
	
	public EnemyState_IDLE(Enemy _enemy)
		: base(Enemy.eSTATE.IDLE)
	{
		m_enemy = _enemy;
	}

	float m_time = 0f;
	bool m_isAction = false;
	
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);

		m_isAction = false;
		m_time = 0f;

		switch(m_enemy.actiontype)
		{
		case Enemy.eACTION_TYPE.RANDOM_ANI:
			// Each IDLE entry picks a new pause of 0 to 1 s before the first trigger.
			m_maxTime = Random.Range(0f, 1.0f);
			break;
		}
	}
	
	bool m_isUpMove = true;
	float m_maxTime = 5f;
	public override void Update()
	{
		base.Update();
		
		// 아이템이 플레이어에게 다가오는 연출
		if(m_enemy.kind == Enemy.eKIND.gold)
		{
			if(UIPlayDlg.instance.isAddSpeed)
			{
				Vector3 dir = UIPlayDlg.instance.car.transform.position - m_enemy.transform.position;
				// Flattening y keeps both the 10-unit range and the pull horizontal.
				dir.y = 0f;
				
				if(dir.magnitude < 10)
				{
					// The gold moves toward the car at the car's own real_speed.
					m_enemy.transform.position += dir.normalized*Time.deltaTime*UIPlayDlg.instance.car.real_speed*1.0f;
				}
			}
		}

		switch(m_enemy.actiontype)
		{
		case Enemy.eACTION_TYPE.MOVE:
			{
        		Vector3 mov = m_enemy.transform.position;
				mov = Vector3.back*Time.deltaTime*Define.enemy_move_speed;
				m_enemy.transform.position += mov;
			}
			break;
		case Enemy.eACTION_TYPE.RANDOM_ANI:
			{
				if(null != m_enemy.m_animater)
				{
					// The timer only runs while the Animator rests in "Mole_End_Idle", so a new
					// trigger waits until the last motion has finished.
					if(m_enemy.m_animater.GetCurrentAnimatorStateInfo(0).IsName("Mole_End_Idle"))
					{
						m_time += Time.deltaTime;
						if(m_time > m_maxTime)
						{
							m_maxTime = Random.Range(0f, 1.0f);
							m_time = 0f;
							m_enemy.m_animater.SetTrigger("action");
						}
					}
				}
			}
			break;
		case Enemy.eACTION_TYPE.SHOOT:
			if(null != m_enemy.m_animation)
			{
				if(!m_isAction)
				{
					float remainDist = Mathf.Abs(m_enemy.transform.position.z - UIPlayDlg.instance.car.gameObject.transform.position.z);
					
					// The shot starts when the Z gap falls below half the car's speed plus up to 1
					// unit of jitter: real_speed 20 fires at about 9 to 11 units.
					if(remainDist < UIPlayDlg.instance.car.real_speed*0.5f + Random.Range(-1f, 1f))
					{
						m_enemy.m_animation.Play("comet_start");
						m_isAction = true;
					}
					
				}
				else
				{
					// After the start animation ends the shot is launched once: the body stays
					// non-kinematic until Init reuses the object.
					if(!m_enemy.m_animation.isPlaying
						&& null != m_enemy && m_enemy.m_rigidbody.isKinematic)
					{
						m_enemy.effect.SetActive(false);
						m_enemy.effect.SetActive(true);
						
						m_enemy.m_rigidbody.isKinematic = false;
						
						// Launches 10 units up and 10 back along -Z, with a forward tumble.
						m_enemy.m_rigidbody.velocity = new Vector3(0f, 10f, -10f);
						m_enemy.m_rigidbody.angularVelocity = new Vector3(-45.0f, 0f, 0f);
					}
				}
			}
			break;
		}
	}
}
