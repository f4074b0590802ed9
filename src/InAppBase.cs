/*
 * Default store backend: every action is a no-op, prices read "$", and ownership and login report
 * false. Platform classes override these virtuals.
 */
using UnityEngine;

public class InAppBase : MonoBehaviour {

    public virtual void Init()
    {

    }

    public virtual void SuccsesPurchase(string _strSku)
    {

    }

    public virtual void ConsumeProduct(string _cashConsume)
    {

    }
    public virtual void ResetInapp()
    {

    }

    public virtual string GetCost(string _id)
    {
        return "$";
    }
    public virtual bool IsHave(string _sku)
    {
        return false;
    }

    public virtual bool IsLogin(){
        return false;
    }

}
