/*
 * A trigger that destroys any object with an Enemy component while it stays inside, provided the
 * player is alive and a car exists.
 */
using UnityEngine;

public class DestoryMonster : MonoBehaviour
{

    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerStay(Collider other)
    {
        if(UIPlayDlg.instance.isDeath){
            return;
        }
        CarLogic car = UIPlayDlg.instance.car;
        if(car==null){
            return;
        }
        if( null == other.gameObject.GetComponent<Enemy>()){
            return;
        }
        //몬스터 삭제 ; 
        Destroy(other.gameObject);
    }
}
