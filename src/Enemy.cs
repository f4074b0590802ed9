/*
 * A pooled obstacle or pickup on the track that reacts when the player's car touches it. Awake
 * registers the IDLE and DEATH states, picks up an Animator or Animation according to actiontype,
 * and attaches an Enemy_Collider to the first child collider so that collider's trigger calls
 * OnTriggerEnter_Event. Update steps the state machine only while no pause, result or tutorial
 * dialog is open. On contact, kind decides the outcome (coins, a kill, a buff, turbo, a jump, a
 * missile or game over) and the enemy then moves to DEATH. Init returns a reused object to IDLE.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public enum eSTATE
	{
		IDLE = 0,
		DEATH
	}

	public enum eKIND
	{
		monster = 0,
		gold,
		car,
		item_missile,
		item_keyinverse,
		item_addspeed,
		item_minspeed,
		jump,
		item_turbo,
	}

	public enum eACTION_TYPE
	{
		NO_MOVE = 0,
		MOVE, // 앞으로 이동
		RANDOM_ANI, // 앞으로 이동 & 모션 랜덤
		SHOOT, // 움직이다가 발사
	}

	// 종류
	public eKIND kind = eKIND.monster;

	public eACTION_TYPE actiontype = eACTION_TYPE.NO_MOVE;


	// 죽을때 출력하는 파티클
	public GameObject effect = null;


	/// <summary>
	/// Holds both state objects, each of which keeps a reference back to this Enemy; getState
	/// exposes it to Enemy_Attack.
	/// </summary>
	private FsmClass<eSTATE>			m_state		=	new FsmClass<eSTATE>();
	public FsmClass<eSTATE> getState	{get{return m_state;}}

	[HideInInspector]
	public Animator				m_animater	=	null;
	[HideInInspector]
	public Animation			m_animation	=	null;
	[HideInInspector]
	public Rigidbody			m_rigidbody	=	null;


	/// <summary>
	/// Reuses a pooled object, so it must undo the last death: state back to IDLE, death particle
	/// hidden, Animator on again, body kinematic with no leftover velocity.
	/// </summary>
	public void Init(Vector3 _pos)
	{
		gameObject.SetActive(true);
		transform.position = _pos;
		transform.rotation = Quaternion.identity;
		m_state.SetState(eSTATE.IDLE);
		
		if(null != effect)
		{
			effect.SetActive(false);
		}
		
		if(null != m_animater)
		{
			m_animater.enabled = true;
		}
		
		if(null != m_rigidbody)
		{
			m_rigidbody.isKinematic = true;
			m_rigidbody.velocity = Vector3.zero;
			m_rigidbody.angularVelocity = Vector3.zero;	
		}
	}

	void Awake()
	{
		// Both states must be registered before Init or Update calls SetState on them.
		m_state.AddFsm(new EnemyState_IDLE(this));
		m_state.AddFsm(new EnemyState_Death(this));

		// 애니메이션 초기화
		switch(actiontype)
		{
		case eACTION_TYPE.RANDOM_ANI:
			m_animater = gameObject.GetComponentInChildren<Animator>();
			break;
		case eACTION_TYPE.SHOOT:
			m_animation = gameObject.GetComponentInChildren<Animation>();
			break;
		}
	
		// Only the first collider found among the children is wired up; other colliders on the
		// prefab are not forwarded.
		Collider collider = gameObject.GetComponentInChildren<Collider>();
		if(null != collider)
		{
			Enemy_Collider collider_enemy = collider.gameObject.AddComponent<Enemy_Collider>();
			collider_enemy.event_enter = OnTriggerEnter_Event;
			collider_enemy.enemy = this;
	
			// The body is looked up from the collider's object downward, not from this object, and
			// is added there if missing.
			if(null == m_rigidbody)
			{
				m_rigidbody = collider_enemy.gameObject.GetComponentInChildren<Rigidbody>();
				if(null == m_rigidbody)
				{
					m_rigidbody = collider_enemy.gameObject.AddComponent<Rigidbody>();
				}
			}
			if(null != m_rigidbody)
			{
				// Kinematic keeps the enemy still until one of the Action methods or the SHOOT
				// state launches it.
				m_rigidbody.isKinematic = true;
			}
			// As a trigger the collider pushes nothing physically; contact only reaches
			// OnTriggerEnter_Event through Enemy_Collider.
			collider.isTrigger = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// 게임이 멈춤 상태
		if( null != UIPlayDlg.instance
			&& UIPlayDlg.instance.pauseDlg.isOpen )
		{
			return;
		}

		// 게임이 멈춤 상태
		if( null != UIPlayDlg.instance
			&& UIPlayDlg.instance.resultDlg.isOpen )
		{
			return;
		}

		// 지금은 튜토리얼 상태
		if(null != UIPlayDlg.instance && UIPlayDlg.instance.tutorial.isOpen)
		{
			return;
		}

		// Reached only when none of the three dialogs is open, so state timers and movement freeze
		// while any of them shows.
		m_state.Update();
	}

	void Action_monster()
	{// 기본 몹 발사
		// Horizontal push toward the car, capped above at 1; a faster car gives a smaller or even
		// negative value.
		float speed_ground = Define.addspeed_maxspeed - UIPlayDlg.instance.car.real_speed;
		if(1.0f < speed_ground){ speed_ground = 1.0f; }

		// Upward launch grows with car speed: real_speed 40 gives 60, and 80 would give 120,
		// clamped to 100.
		float speed_power = (UIPlayDlg.instance.car.real_speed * 1.5f);
		if(100f < speed_power){ speed_power = 100f; }
		
		m_rigidbody.isKinematic = false;
		// 줄인 x,z에 공중으로 날리는 y 적용
		m_rigidbody.velocity = (UIPlayDlg.instance.car.transform.position - transform.position).normalized*speed_ground
			+ Vector3.up*speed_power;
		// Spin about the local X axis so the body tumbles as it flies.
		m_rigidbody.angularVelocity = new Vector3(-45.0f, 0f, 0f);

		if(eACTION_TYPE.RANDOM_ANI == actiontype)
		{
			Animator animator = gameObject.GetComponentInChildren<Animator>();
			if(null != animator)
			{
				// Stops the Animator from driving the model while it flies; Init turns it back on.
				animator.enabled = false;
			}
		}
	}

	/// <summary>
	/// Public because Enemy_Attack also calls it to throw the car on a fatal hit.
	/// </summary>
	public void Action_car(CarLogic _car)
	{
		if(null == _car)
		{
			return;
		}

		// 자동차 날라가기!
		Rigidbody rigidbody_car = _car.m_rigidbody;

		rigidbody_car.isKinematic = false;
		
		// The direction is normalized, so the car gets 1 unit of horizontal speed toward the enemy
		// plus 5 upward.
		rigidbody_car.velocity = (transform.position - _car.transform.position).normalized
			+ Vector3.up*5f;
		rigidbody_car.angularVelocity = new Vector3(45.0f, 0f, 0f);

	}
	
	void Action_monster_car()
	{// 몬스터를 먹고 죽는 연출!
		m_rigidbody.isKinematic = false;
		// 줄인 x,z에 공중으로 날리는 y 적용
		
		m_rigidbody.velocity = (UIPlayDlg.instance.car.transform.position - transform.position).normalized*5f
			+ Vector3.up*10f;
		

		m_rigidbody.angularVelocity = new Vector3(-45.0f, 0f, 0f);

	}

	void OnTriggerEnter_Event(Collider other)
	{
		// A finished run ignores further contacts.
		if(UIPlayDlg.instance.isDeath) //죽었으면 pass
		{
			return;
		}

		CarLogic car = UIPlayDlg.instance.car;
		if(null == car)
		{
			return;
		}
		
		// An enemy already in DEATH, or headed there, is skipped so one contact is not handled
		// twice.
		if(m_state.getCurStateType == eSTATE.DEATH || m_state.getNextFsmType == eSTATE.DEATH)
		{
			return;
		}
		
		// Only the player's car triggers an effect; other objects entering the trigger are
		// ignored.
		if(other.gameObject != car.gameObject)
		{
			return;
		}

		// 무적 상태가 아니면 죽인다~
		switch(kind)
		{
		case eKIND.car:
			// During turbo a car obstacle is smashed like a monster and adds turbo; without turbo
			// it ends the run.
			if(UIPlayDlg.instance.isTurbo)
			{
				UIPlayDlg.instance.AddTurbo(1, false);
				Action_monster();
				SoundMgr.Instance.PlayEffectSound("Sound/monster_3");
				GameInfoMgr.Instance.gameData.kill_car++;
            }
			else
			{
				Action_car(car);
				Action_monster_car();
				car.SetBongogoEffect(false);
				UIPlayDlg.instance.SetDeath();
				UIPlayDlg.instance.SetEffect_gameover(other.transform.position);
                SoundMgr.Instance.PlayEffectSound("Sound/death");
            }
			break;
		case eKIND.gold:
			int gold = 1;
			// IsGold_2 is true only for car index 9, so that car earns 2 per coin instead of 1.
			if(GameInfoMgr.Instance.gameData.IsGold_2(GameInfoMgr.Instance.gameData.carIndex))
			{
				gold = 2;
			}
			GameInfoMgr.Instance.gameData.AddGold(gold);
			UIPlayDlg.instance.gold += gold;
			SoundMgr.Instance.PlayEffectSound("Sound/Coin");
			break;
		case eKIND.monster:
            UIPlayDlg.instance.SetEffect_crash(other.transform.position);
			UIPlayDlg.instance.killMonster++;
			UIPlayDlg.instance.AddTurbo(1, false);
			Action_monster();
			SoundMgr.Instance.PlayEffectSound("Sound/mob_hit");
			break;
		case eKIND.item_missile:
                SoundMgr.Instance.PlayEffectSound("Sound/item");
            UIPlayDlg.instance.SetEffect_star(other.transform.position);
			UIPlayDlg.instance.AddMissile();
			break;
		case eKIND.item_keyinverse:
			// Debuffs and the speed-up are skipped during turbo, but the item is still used up
			// below.
			if(!UIPlayDlg.instance.isTurbo)
			{
                SoundMgr.Instance.PlayEffectSound("Sound/item_debuff");
                UIPlayDlg.instance.SetEffect_red(other.transform.position);
				UIPlayDlg.instance.car.AddBuff(BuffBase.eKIND.KEY_INVERSE);
			}
			break;
		case eKIND.item_minspeed:
			if(!UIPlayDlg.instance.isTurbo)
			{
                SoundMgr.Instance.PlayEffectSound("Sound/item_debuff");
                UIPlayDlg.instance.SetEffect_green(other.transform.position);
                UIPlayDlg.instance.car.AddBuff(BuffBase.eKIND.MIN_SPEED);
			}
			break;
		case eKIND.item_addspeed:
			if(!UIPlayDlg.instance.isTurbo)
			{
                SoundMgr.Instance.PlayEffectSound("Sound/item");
                UIPlayDlg.instance.SetEffect_star(other.transform.position);
				UIPlayDlg.instance.car.AddBuff(BuffBase.eKIND.ADD_SPEED);
			}
			break;
		case eKIND.item_turbo:
            SoundMgr.Instance.PlayEffectSound("Sound/item");
            UIPlayDlg.instance.SetEffect_star(other.transform.position);
            UIPlayDlg.instance.AddTurbo(9, true);
			break;
		case eKIND.jump:
			UIPlayDlg.instance.car.SetJump();
			break;
		}

		// Every kind ends here, including skipped items, so each enemy reacts to at most one
		// contact until Init resets it.
		m_state.SetState(eSTATE.DEATH);
	}
}
