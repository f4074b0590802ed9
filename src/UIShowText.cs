/*
 * Fills a Text once at Start with the string table entry at textIdx, using this object's own Text
 * when none is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowText : MonoBehaviour {

    public Text textDest;
    public int textIdx;

    void Awake()
    {
        if (null == textDest)
            textDest = gameObject.GetComponent<Text>();
    }

    void Start () {
        textDest.text = TableMgr.Instance.stringTable.GetText(textIdx);
    }
	void Update () {
	
	}
}
