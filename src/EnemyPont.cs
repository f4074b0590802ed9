/*
 * Keeps one Enemy per spawn point: Create re-initialises the stored mob, or on first use
 * instantiates the prefab a frame later as a child of this point and stores its Enemy component.
 * ResetPosition moves the point's x to the value GameBaseMgr gives for index.
 */
using UnityEngine;
using System.Collections;



public class EnemyPont : MonoBehaviour  {

    public int index;
    public Enemy mob;


    public void Create(GameObject _prefab)
    {
        if (null != mob)
        {
            mob.Init(transform.position);
        }
        else
        {
            StartCoroutine(CreateMonster(_prefab));
        }
    }

    IEnumerator CreateMonster(GameObject _prefab)
    {
        // The instance appears one frame after Create returns, so mob stays null until then.
        yield return null;
        GameObject go = (GameObject)Instantiate(_prefab, Vector3.zero, Quaternion.identity);
        // The scale is saved here because SetAttach forces localScale to one; it is put back
        // below.
        var _scale = go.transform.localScale;
        ResUtil.SetAttach(go.transform, transform);

        var _pos = transform.position;
        _pos.y = 0;
        go.transform.localScale = _scale;

        mob = go.GetComponent<Enemy>();
        if (null != mob)
        {
            mob.Init(_pos);
        }
    }

    public void ResetPosition()
    {
        Vector3 pos = transform.position;
        pos.x = GameBaseMgr.Instance.GetLine(index);
        transform.position = pos;

    }
   void OnDrawGizmos()
    {
        Vector3 pos = new Vector3(0, 0.5f, 0);
        Gizmos.color = new Color(1f, 0, 0, 0.5f);
        Gizmos.DrawSphere(this.transform.position + pos, 0.5f); 
    }
}
