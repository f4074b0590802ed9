/*
 * Runs an Enemy's DEATH state. Enter restarts the death particle and clears the timer. Update then
 * acts by kind: gold keeps rising, a monster plays one of two hit sounds once after 0.1 s, and the
 * missile, key-inverse and speed pickups are hidden. Other kinds need nothing further here.
 */
using UnityEngine;

public class EnemyState_Death : FsmState<Enemy.eSTATE>
{
	private Enemy		m_enemy = null;
	
	public EnemyState_Death(Enemy _enemy)
		: base(Enemy.eSTATE.DEATH)
	{
		m_enemy = _enemy;
	}
	
	float m_time = 0f;
	bool m_action = false;
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);

		if(null != m_enemy.effect)
		{
			// Turning the effect off and on restarts it even if it is still active from an earlier
			// death.
			m_enemy.effect.SetActive(false);
			m_enemy.effect.SetActive(true);
		}

		m_time = 0f;
		m_action = false;
	}
	
	public override void Update()
	{
		base.Update();

		switch(m_enemy.kind)
		{
		case Enemy.eKIND.gold:
			m_enemy.transform.Translate(Vector3.up*Time.deltaTime* UIPlayDlg.instance.GetGoldUp_speed());
			break;
		case Enemy.eKIND.monster:
			if(!m_action)
			{
				m_time += Time.deltaTime;
				// m_action turns true after the sound plays, so the sound plays only once per
				// death.
				if(0.1f < m_time)
				{
					m_time = 0f;
                    SoundMgr.Instance.PlayEffectSound(Random.Range(0, 2) == 0 ? "Sound/Monster" : "Sound/Monster_2");
                    m_action = true;
				}
			}
			break;
		case Enemy.eKIND.item_missile:
		case Enemy.eKIND.item_keyinverse:
		case Enemy.eKIND.item_addspeed:
		case Enemy.eKIND.item_minspeed:
			m_enemy.gameObject.SetActive(false);
			break;
		}
		
	}
}
