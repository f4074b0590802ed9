/*
 * Moves this object in x and z to keep the offset it had from target at Start, easing both axes
 * through TargetValue at the car's current real_speed from UIPlayDlg. The y position is never
 * changed.
 */
using UnityEngine;

public class SimpleFollow : MonoBehaviour
{
    private Vector3 diff;
    private TargetValue m_value_x = new TargetValue();
    private TargetValue m_value_z = new TargetValue();
    public GameObject target;
    public float followSpeed;
    void Start()
    {
        diff = target.transform.position - transform.position; //计算相机和物体的相对距离
        m_value_x.SetValue(transform.position.x);
        m_value_z.SetValue(transform.position.z);
    }

    void LateUpdate()
    {
       
        var pos = target.transform.position;
        // Target position minus the start offset gives the goal for this object; for example, a
        // target x of 10 and an offset of 4 gives 6.
        pos.x = pos.x - diff.x;
        pos.z = pos.z - diff.z;
        m_value_x.SetSpeed(UIPlayDlg.instance.car.real_speed);
        m_value_z.SetSpeed(UIPlayDlg.instance.car.real_speed);
        m_value_x.SetTarget(pos.x);
        m_value_z.SetTarget(pos.z);
        m_value_x.Update();
        m_value_z.Update();
        var t_pos = transform.position;
        t_pos.x = m_value_x.getValue;
        t_pos.z = m_value_z.getValue;
        transform.position = t_pos;
    }

}
