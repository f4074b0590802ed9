using UnityEngine;

/// <summary>
/// Car missile.
/// 차량 미사일 발사 
/// </summary>
public class CarMissile : MonoBehaviour
{
    float m_distance;
    float m_speed=1.0f;
    Vector3 m_direction = Vector3.forward;  // 날아가는 방향 
    public void SetSpeed(float _speed)
    {
        m_speed = _speed;
        // The direction is fixed from the car's rotation when SetSpeed is called; it does not
        // follow the car afterwards.
        m_direction = UIPlayDlg.instance.car.transform.rotation * Vector3.forward;
    }
    // Update is called once per frame
    void Update()
    {
        if(UIPlayDlg.instance.IsPause())
        {
            return;
        }
        // 20M 날아가면 제거 
        if(m_distance>20f)
        {
            Destroy(this.gameObject);
            return;
        }

        m_distance += m_speed*Time.deltaTime;
        // 위치변경 
        this.transform.position = this.transform.position + m_direction*m_speed*Time.deltaTime;
    }
}
