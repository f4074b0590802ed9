/*
 * A separate trigger bound to an Enemy that applies the car crash or a debuff when the player's
 * car enters it, using its own actionType instead of enemy.kind. Unlike Enemy's handler, it throws
 * only the car, ignores turbo-time hits on car obstacles instead of smashing them, and never moves
 * the enemy to DEATH, so it can fire again.
 */
using UnityEngine;

public class Enemy_Attack : MonoBehaviour
{
	public Enemy.eKIND actionType;
	public Enemy enemy = null;

	void OnTriggerEnter(Collider other)
	{
		// Without a bound enemy there is no state to check, so the contact is ignored.
		if(null == enemy)
		{
			return;
		}
		
		if(UIPlayDlg.instance.isDeath) //죽었으면 pass
		{
			return;
		}
		
		CarLogic car = UIPlayDlg.instance.car;
		if(null == car)
		{
			return;
		}
		
		// Inactive once the bound enemy is dying or dead.
		if(enemy.getState.getCurStateType == Enemy.eSTATE.DEATH || enemy.getState.getNextFsmType == Enemy.eSTATE.DEATH)
		{
			return;
		}
		
		if(other.gameObject != car.gameObject)
		{
			return;
		}
		
		// 무적 상태가 아니면 죽인다~
		switch(actionType)
		{
		case Enemy.eKIND.car:
			// During turbo a car hit does nothing here.
			if(!UIPlayDlg.instance.isTurbo)
			{
				enemy.Action_car(car);
				car.SetBongogoEffect(false);
				UIPlayDlg.instance.SetDeath();
				UIPlayDlg.instance.SetEffect_gameover(other.transform.position);
                SoundMgr.Instance.PlayEffectSound("Sound/death");
            }
			break;
		case Enemy.eKIND.item_keyinverse:
			if(!UIPlayDlg.instance.isTurbo)
			{
                SoundMgr.Instance.PlayEffectSound("Sound/item_debuff");
                UIPlayDlg.instance.SetEffect_red(other.transform.position);
				UIPlayDlg.instance.car.AddBuff(BuffBase.eKIND.KEY_INVERSE);
			}
			break;
		case Enemy.eKIND.item_minspeed:
			if(!UIPlayDlg.instance.isTurbo)
			{
                SoundMgr.Instance.PlayEffectSound("Sound/item_debuff");
                UIPlayDlg.instance.SetEffect_green(other.transform.position);
                UIPlayDlg.instance.car.AddBuff(BuffBase.eKIND.MIN_SPEED);
			}
			break;
		}
	}
}
