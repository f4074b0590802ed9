/*
 * A homing projectile. In each physics step it moves forward at a constant speed and, once
 * tracking seconds have passed since Start, turns toward target. It destroys itself if target or
 * rig is missing. When it enters a collider carrying an Enemy_Collider whose enemy is of the car
 * kind, it spawns an explosion that lasts one second and destroys itself and that enemy.
 */
using UnityEngine;

public class Enemy_missile : MonoBehaviour
{
	//目标
	public Transform target = null;
	//爆炸时生成的特效
	public GameObject explosion = null;
	//尾随模式
	public float tracking = 0.5f;
	//速度
	public float velocity = 5f;
	//不能区分左右的陀螺旋转力
	public float torque = 5f;

	public Rigidbody rig = null;
	//发射时间
	float m_time = 0f;

	float m_lifetime = 0f;

	// Use this for initialization
	void Start ()
	{
		m_time = Time.time;
		m_lifetime = 0f;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		if(null == target || null == rig)
		{
			Destroy(gameObject);
			return;
		}


		//始终向前运动
		rig.velocity = transform.forward * velocity;
		// m_time is set in Start, so the missile flies straight for tracking seconds before it
		// begins to steer.
		if (Time.time - m_time >= tracking)
		{
			//转向目标
			Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
			// Turns at most torque degrees per physics step, so the turn rate depends on the fixed
			// timestep.
			rig.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, torque));
		}


	}


	void OnTriggerEnter(Collider col)
	{
		// Enemy_Collider sits on the enemy's collider object, and its enemy field leads back to
		// the Enemy.
		Enemy_Collider enemyCollider = col.gameObject.GetComponent<Enemy_Collider>();
		if(null == enemyCollider)
		{
			return;
		}

		if(null == enemyCollider.enemy)
		{
			return;
		}

		// Hits on any other kind are ignored, and the missile keeps flying.
		if(enemyCollider.enemy.kind == Enemy.eKIND.car)
		{
			//基于特效预制产生爆炸特效
			GameObject boom = (GameObject) Instantiate(explosion, transform.position, transform.rotation);
			//爆炸特效1秒后消失
			Destroy(boom, 1);
			//销毁自身
			Destroy(gameObject);
			Destroy(enemyCollider.enemy.gameObject);
            SoundMgr.Instance.PlayEffectSound("Sound/missile_bomb");
        }

	}
}
