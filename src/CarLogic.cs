/*
 * Drives the player car each frame. Update derives an effective speed from the base speed, turbo
 * and buff flags, moves the car forward along z, slides x toward the chosen lane and applies a
 * jump arc. It then turns the car to face its movement, raises base speed as the score grows and
 * ticks the buff list. SetMover picks a lane and the slide direction, and AddBuff creates or
 * refreshes buffs. Missile and ShootMissile spawn projectiles using real_speed, so they use the
 * speed from the most recent Update. Restart resets physics, buffs and placement for a new run,
 * and most state is read from or reported to the shared UIPlayDlg instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarLogic : MonoBehaviour
{
    /// <summary>
    /// Effective speed from the last Update, after turbo, buffs and the minimum floor; missiles
    /// take their speed from it.
    /// </summary>
    public float real_speed;
    public float speed = 1.0f;
    public float lineChangeSpeed = 8;
    public Rigidbody m_rigidbody;
    /// <summary>
    /// 0	1	2
    /// </summary>
    int m_index;     // 현재 라인 

    float m_target_x;
    /// <summary>
    /// Slide direction toward the target lane: true moves x up and false moves it down. It is set
    /// only in SetMover, from the position at that moment.
    /// </summary>
    bool m_add;
    List<BuffBase> m_buffList = new List<BuffBase>();
    /// <summary>
    /// Next score threshold for a base speed increase. It starts at addspeed_check_score and rises
    /// by the same step after each increase.
    /// </summary>
    long m_addSpeedScore;           // speed값 증가 기준 

    public GameObject missile_object;
    public GameObject missile_dummy;
    public GameObject effect_bonggo;
    public GameObject effect_bonggo_green;
    public GameObject effect_bonggo_red;
    public ActionEffect left;
    public ActionEffect right;
    public Transform[] missile_list;
    public Car_missile_trigger missile_check;
    public GameObject missile;
    public GameObject effect_shield;
    public GameObject[] car_objectlist;

    public void ShootMissile(int _index,Transform _target)
    {
        Transform dummy = null;

        // An index past the end of missile_list falls back to its last spawn point.
        if(missile_list.Length <= _index)
        {
            dummy = missile_list[missile_list.Length-1];
        }
        else
        {
            dummy = missile_list[_index];
        }

        // 발사 
        GameObject obj = Instantiate(missile, dummy.position, dummy.rotation) as GameObject;
        Enemy_missile em = obj.GetComponent<Enemy_missile>();

        em.target = _target;
        // Missile speed is twice real_speed: at 27 it flies at 54, with a torque of 13.5.
        em.velocity = this.real_speed + this.real_speed * 1.0f;
        em.torque = this.real_speed * 0.5f;
        SoundMgr.Instance.PlayEffectSound("Sound/missile_start");

    }

    public void ShootMissileEnter()
    {
        missile_check.Open();
    }
    void Awake()
    {
        // Starts in lane 1. SetMover reads only the transform and GameBaseMgr, so it does not need
        // the rigidbody to be fetched first.
        SetMover(1);
        m_rigidbody = this.gameObject.GetComponent<Rigidbody>();
        this.speed = Define.start_speed; // 초기 속도 

        effect_shield.SetActive(false);
        left.Close();
        right.Close();
    }

    public void Restart()
    {
        // Buffs are removed from the list directly, without running their end events.
        m_buffList.Clear();
        if(null != m_rigidbody)
        {
            m_rigidbody.isKinematic = true;
            m_rigidbody.velocity = Vector3.zero;
            m_rigidbody.angularVelocity = Vector3.zero;
        }
        // The z coordinate is set to the current score, so the car resumes at the distance already
        // reached.
        this.transform.position = new Vector3(-0.8f,0.05f,UIPlayDlg.instance.score);
        this.transform.rotation = Quaternion.identity;
        // Recomputes the slide direction from the new x of -0.8 toward lane 1.
        SetMover(1);
    }
    // Use this for initialization
    void Start()
    {
        m_addSpeedScore = Define.addspeed_check_score;
        SetBongogoEffect(true);

        for(int i=0;i<car_objectlist.Length;i++)
        {
            // Only the model at the saved carIndex is shown, and every other model is hidden.
            car_objectlist[i].SetActive(i == GameInfoMgr.Instance.gameData.carIndex );
        }
    }

    public void SetBongogoEffect(bool _isActive)
    {
        // All three effects are cleared first, so at most one stays on. Min speed takes priority
        // over key inverse, which takes priority over the plain effect.
        effect_bonggo.SetActive(false);
        effect_bonggo_green.SetActive(false);
        effect_bonggo_red.SetActive(false );

        if(UIPlayDlg.instance.isMinSpeed) // 감속
        {
            effect_bonggo_green.SetActive(_isActive);
        }
        else if(UIPlayDlg.instance.isKeyInverse )    // 조작 반대 
        {
            effect_bonggo_red.SetActive(_isActive );
        }
        else
        {
            effect_bonggo.SetActive(_isActive);
        }
    }
    // Update is called once per frame
    void Update()
    {
		// Nothing moves while the play dialog is missing, a pause, tutorial or result dialog is
		// open, or the player is dead. Buff timers stop during these states too.
		if(UIPlayDlg.instance == null) return;
        if(UIPlayDlg.instance.pauseDlg.isOpen){
            return;
        }
        if(UIPlayDlg.instance.tutorial.isOpen){
            return;
        }
        if(UIPlayDlg.instance.resultDlg.isOpen){
            return;
        }
        if(UIPlayDlg.instance.isDeath){
            return;
        }
        

        Vector3 pos = this.transform.position;
        float spd = this.speed;
        if(UIPlayDlg.instance.isTurbo)
        {
            // Turbo ignores the buff flags: a speed of 18 gives 18 × 1.6 = 28.8, which is raised
            // to the turbo minimum of 35.
            spd = this.speed*Define.turbo_mult_speed;
            if(spd<Define.turbo_min_speed)
            {
                spd = Define.turbo_min_speed;
            }
        }
        else
        {
            if(UIPlayDlg.instance.isAddSpeed)
            {
                // Both percentages apply to base speed, so the two buffs together cancel out: 18 +
                // 9 − 9 = 18. Min speed alone gives 9.
                spd += this.speed*Define.item_add_speed/100.0f;
            }
            if(UIPlayDlg.instance.isMinSpeed)
            {
                spd -= this.speed*Define.item_min_speed/100.0f;
            }
        }


        // This floor applies in every case, so movement never drops below min_move_speed.
        if(spd<Define.min_move_speed){
            spd = Define.min_move_speed;
        }
        real_speed = spd;

        pos.z += spd*Time.deltaTime;
        if(m_add)
        {
            pos.x += Time.deltaTime*this.lineChangeSpeed;
            // Clamping at the lane's x stops the slide exactly on the lane instead of overshooting
            // it.
            if(pos.x> GameBaseMgr.Instance.GetLine(m_index))
            {
                pos.x = GameBaseMgr.Instance.GetLine(m_index);
            }
        }
        else
        {
            pos.x -= Time.deltaTime*this.lineChangeSpeed;
            if(pos.x< GameBaseMgr.Instance.GetLine(m_index))
            {
                pos.x = GameBaseMgr.Instance.GetLine(m_index);
            }
        }
        if(m_isJump)
        {
            if(m_isJump_up)
            {
                // m_jump climbs from 0 to 1 in 0.5 s and falls back in another 0.5 s. Height is
                // sin(m_jump) × 1.5, which peaks near 1.26.
                m_jump +=Time.deltaTime*2.0f;
                if(m_jump>=1.0f)
                {
                    m_isJump_up = false;
                    m_jump = 1.0f;
                }
            }
            else
            {
                m_jump -=Time.deltaTime*2.0f;
                if(m_jump<=0.0f)
                {
                    m_jump = 0.0f;
                    m_isJump = false;
                }
            }
            pos.y = Mathf.Sin(m_jump)*1.5f;
        }
        else
        {
            pos.y = 0;
        }
        // Facing uses this frame's movement vector, so it must be computed before the new position
        // is written.
        this.transform.rotation = Mover.GetLookRotate(this.transform.rotation,(pos-this.transform.position).normalized,1.0f);
        this.transform.position = pos;

        // 스피드증가 
        if(this.speed < Define.addspeed_maxspeed && UIPlayDlg.instance.score > m_addSpeedScore)
        {
            // Each time the score passes the threshold, the threshold moves 250 further and base
            // speed grows by 0.3, up to 36. Going from 18 to 36 takes about 60 such steps.
            m_addSpeedScore += Define.addspeed_check_score;
            this.speed+= Define.addspeed_value;
            if(this.speed > Define.addspeed_maxspeed)
            {
                this.speed = Define.addspeed_maxspeed;
            }
            UIPlayDlg.instance.talk.Open(string.Format(TableMgr.Instance.stringTable.GetText(3),Define.addspeed_value));
        }
        //buff 업데이트 
        for(int i=0;i<m_buffList.Count;i++)
        {
            // Ended buffs stay in the list and are skipped by their own enabled check until
            // AddBuff reopens them.
            m_buffList[i].Updata();
        }
    }

    /// <summary>
    /// Add the buff.
    /// </summary>
    /// <param name="_kind">Kind.</param>
    public void AddBuff(BuffBase.eKIND _kind)
    {
        // A kind already in the list is reopened with a fresh timer rather than added again, so
        // the list holds at most one buff per kind.
        for(int i=0;i<m_buffList.Count;i++)
        {
            if(m_buffList[i].kind == _kind)
            {
                m_buffList[i].Open(Define.item_buff_time);
                return;
            }
        }
        BuffBase b = null;
        switch(_kind)
        {
            case BuffBase.eKIND.ADD_SPEED:
                b = new Buff_AddSpeed();
                break;
            case BuffBase.eKIND.MIN_SPEED:
                b = new Buff_MinSpeed();
                break;
            case BuffBase.eKIND.MISSILE:
                b = new Buff_missile();
                break;
            case BuffBase.eKIND.KEY_INVERSE:
                b = new Buff_KeyInverse();
                break;
        }
        // A kind without a case leaves b null, and nothing is added.
        if(b==null){
            return;
        }
        b.Open(Define.item_buff_time);
        m_buffList.Add(b);
    }

    /// <summary>
    /// missile shoot.
    /// </summary>
    public void Missile()
    {
        // 정면으로 나가는 미사일: 차 속도의 두 배
        GameObject obj = Instantiate(missile_object, missile_dummy.transform.position, missile_dummy.transform.rotation) as GameObject;
        // SetSpeed also fixes the missile's direction to the car's current facing.
        obj.GetComponent<CarMissile>().SetSpeed(this.real_speed * 2);
        SoundMgr.Instance.PlayEffectSound("Sound/missile_start");
    }
    bool m_isJump;
    bool m_isJump_up = true;
    float m_jump;
    public void SetJump()
    {
        // A second jump request while airborne is ignored.
        if(m_isJump)
        {
            return;
        }
        m_isJump = true;
        m_jump = 0.0f;
        m_isJump_up = true;
        SoundMgr.Instance.PlayEffectSound("Sound/jump");
    }

    public int getIndex
    {
        get{
            return this.m_index;
        }
    }
    /// <summary>
    /// 라인 이동
    /// </summary>
    /// <param name="_index">Index.</param>
    public void SetMover(int _index)
    {
        if(_index<0)
        {
            _index=0;
        }
        if(_index>=GameBaseMgr.Instance.getMaxLine)
        {
            _index = GameBaseMgr.Instance.getMaxLine-1;
        }
        m_index = _index;
        m_target_x = GameBaseMgr.Instance.GetLine(m_index);
        // Direction is fixed from the current x. Equal x picks false, and Update's clamp keeps the
        // car in place.
        if(this.transform.position.x < m_target_x)
        {
            m_add = true;
        }
        else
        {
            m_add = false;
        }
    }
}
