/*
 * Timed effects that the car keeps in a list: Open starts or restarts a timer, Updata advances it
 * by frame time, and OnEndEvent runs once the timer passes its maximum and disables the buff.
 * Subclasses add UI toggles and face changes on open and end, or, for the missile kind, repeated
 * shots while active.
 */
using UnityEngine;

/// <summary>
/// 버프 정보
/// </summary>
public class BuffBase
{
    /// <summary>
    /// 버프 아이템 
    /// </summary>
    public enum eKIND
    {
        MISSILE,        // 미사일 
        ADD_SPEED, // 속도 증가 
        MIN_SPEED, // 감속 
        KEY_INVERSE,     // 조작 방향키 뒤집힘

    }
    /// <summary>
    /// Seconds elapsed since the last Open, compared against m_maxTime on every Updata.
    /// </summary>
    protected float m_time;
    protected float m_maxTime;
    protected bool m_isEnable;
    public eKIND kind;
    public BuffBase()
    {

    }
    public virtual void Open(float _maxTime)
    {
        m_time = 0f;
        m_maxTime = _maxTime;
        m_isEnable = true;
    }
    public virtual void Updata()
    {
        // A buff that was never opened or has already ended does nothing, so OnEndEvent fires once
        // per Open.
        if(!m_isEnable){
            return;
        }
        m_time+=Time.deltaTime;
        // The comparison is strict: with a maximum of 2.0, the end runs on the first frame where
        // accumulated time exceeds 2.0.
        if(m_time>m_maxTime){
            OnEndEvent();
        }
    }

    public virtual void OnEndEvent()
    {
        m_isEnable = false;
    }
}

public class Buff_AddSpeed : BuffBase
{
        
    public Buff_AddSpeed():base()
    {
        kind = BuffBase.eKIND.ADD_SPEED;
    }

    public override void Open(float _maxTime)
    {
        base.Open(_maxTime);
        UIPlayDlg.instance.OpenAddSpeed();
    }

    public override void OnEndEvent()
    {
        base.OnEndEvent();
        UIPlayDlg.instance.CloseAddSpeed();
    }
}

public class Buff_KeyInverse : BuffBase
{
        
    public Buff_KeyInverse():base()
    {
        kind = BuffBase.eKIND.KEY_INVERSE;
    }

    public override void Open(float _maxTime)
    {
        base.Open(_maxTime);
        UIPlayDlg.instance.OpenKeyInverse();
        UIPlayDlg.instance.curFace.SetState(UIFaceLogic.eSTATE.debuff);
    }

    public override void OnEndEvent()
    {
        base.OnEndEvent();
        UIPlayDlg.instance.CloseKeyInverse();
        UIPlayDlg.instance.curFace.SetState(UIFaceLogic.eSTATE.idle);
    }
}

public class Buff_MinSpeed : BuffBase
{
        
    public Buff_MinSpeed():base()
    {
        kind = BuffBase.eKIND.MIN_SPEED;
    }

    public override void Open(float _maxTime)
    {
        base.Open(_maxTime);
        UIPlayDlg.instance.OpenMinSpeed();
        UIPlayDlg.instance.curFace.SetState(UIFaceLogic.eSTATE.debuff);
    }

    public override void OnEndEvent()
    {
        base.OnEndEvent();
        UIPlayDlg.instance.CloseMinSpeed();
        UIPlayDlg.instance.curFace.SetState(UIFaceLogic.eSTATE.idle);
    }
}

public  class Buff_missile:BuffBase
{
    protected float m_actionTime;
    public Buff_missile():base()
    {
        kind = BuffBase.eKIND.MISSILE;
    }

    public override void Updata()
    {
        // The base timer runs first, so no shot is fired on the frame the buff expires.
        base.Updata();
        if(!m_isEnable){
            return;
        }
        m_actionTime+=Time.deltaTime;
        // Fires at most once per 0.2 s of accumulated frame time, so a 2-second buff gives roughly
        // ten shots.
        if(m_actionTime<0.2f){
            return;
        }
        // 연속 발사 ; 
        m_actionTime=0.0f;
        UIPlayDlg.instance.car.Missile();
    }

}
