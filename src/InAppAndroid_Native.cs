/*
 * Links the game's store calls to the Android billing plugin's client and reacts to the plugin's
 * static events. Init registers each product id from InappMgr and then connects. A successful
 * connection requests product details, and the reply to that request ends a restore started by
 * ResetInapp. Purchases and consumption go through the client, and ownership and prices are read
 * from its inventory.
 */
using UnityEngine;

public class InAppAndroid_Native : InAppBase
{
    /*
	 * - In this example We listen for AndroidInAppPurchaseManager events, so we can get
	 *   notification on product puchased,  (Same can be used to listen for any other events)
	 *   see below OnProductPurchased, OnProductConsumed and OnEnable/OnDisable functions
	 */

    public static bool m_isRestore = false;

    /// <summary>
    /// The handlers hook the plugin's static events only while enabled and are removed in
    /// OnDisable, so a disabled component gets no callbacks.
    /// </summary>
    void OnEnable()
    {
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;

    }
    void OnDisable()
    {
        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;

        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
    }
    void OnBillingConnected(BillingResult result)
    {
        if (result.IsSuccess)
        {
            // Requests product details. Until the client has details for an id, GetCost returns
            // "$" for it.
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
    }
    void OnRetrieveProductsFinised(BillingResult result)
    {
        {
            if (result.IsSuccess)
            {
                // A failed reply leaves m_isRestore set, so the restore message appears after the
                // next successful retrieval.
                if (m_isRestore)
                {
                    m_isRestore = false;
                    AndroidMessage.Create(string.Empty, "YOUR PHRCHASES WERE SUCCESSFULLY RESTORED");
                }        
            }
            else
            {

            }

        }
    }
    void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            // The shop's in-app data is refreshed only when the main dialog and its shop exist and
            // the shop is open. Otherwise nothing is refreshed here.
            if (null != UIMainDlg.instance && null != UIMainDlg.instance.shopDlg && UIMainDlg.instance.shopDlg.isOpen)
            {
                UIMainDlg.instance.shopDlg.ResetInappData();
            }
        }
        else
        {

        }
    }
    void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess)
        {
        }
        else
        {
            AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
        }

    }
    public override bool IsHave(string _sku)
    {
        // Linear scan by SKU. string.Compare returns 0 only for equal strings, so a null _sku
        // never matches a non-null SKU.
        foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
        {
            if (0 == string.Compare(_sku, purchase.SKU))
            {
                return true;
            }

        }
        return false;
    }

    public override bool IsLogin()
    {
        return AndroidInAppPurchaseManager.Client.IsConnected;
    }

    //sku array
    public override void Init()
    {
        for (int i = 0; i < InappMgr.Instance.getInappList.Length; ++i)
            AndroidInAppPurchaseManager.Client.AddProduct(InappMgr.Instance.getInappList[i]);

        AndroidInAppPurchaseManager.Client.Connect();
    }
    public override string GetCost(string _id)
    {
        GoogleProductTemplate tmp = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(_id);
        // Returns "$" when the client has no details for this id.
        if(null == tmp)
        {
            return "$";
        }
        return tmp.LocalizedPrice;
    }

    //restore
    public override void ResetInapp()
    {
        base.ResetInapp();
        // The flag is set before the request, so OnRetrieveProductsFinised can show the restore
        // message when the reply arrives.
        m_isRestore = true;
        AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
    }

    public override void SuccsesPurchase(string _strSku)
    {
        if (null == _strSku)
        {
            return;
        }
        // The check string from InappMgr is passed as the purchase's second argument.
        AndroidInAppPurchaseManager.Client.Purchase(_strSku, InappMgr.Instance.getChecking);
    }

    public override void ConsumeProduct(string _cashConsume)
    {
        if (null == _cashConsume)
        {
            return;
        }
        // Only a product that the inventory marks as purchased is consumed. Otherwise a native
        // error dialog is shown and nothing is sent.
        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(_cashConsume))
        {
            AndroidInAppPurchaseManager.Client.Consume(_cashConsume);
        }
        else
        {
            AndroidMessage.Create("Error", "You do not own product to consume it ");
        }
    }
    
   
}
