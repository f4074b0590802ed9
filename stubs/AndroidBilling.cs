// Stand-in for the Android in-app billing plug-in (AndroidInAppPurchaseManager and its types): it
// connects and retrieves product details with success but knows no prices, and answers every
// purchase unpaid (a failed result, nothing owned). Each call prints one "[store]" line and is kept
// in the public lists below. Only a test that adds a GooglePurchaseTemplate to
// Client.Inventory.Purchases itself makes a product owned.
using System;
using System.Collections.Generic;

public class BillingResult
{
    public const int OK = 0;
    public const int USER_CANCELED = 1;

    public int Response;
    public string Message;

    public BillingResult(int response, string message)
    {
        Response = response;
        Message = message;
    }

    public bool IsSuccess { get { return Response == OK; } }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string LocalizedPrice;
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

    // The stand-in knows no prices.
    public GoogleProductTemplate GetProductDetails(string productId)
    {
        return null;
    }

    public bool IsProductPurchased(string productId)
    {
        return Purchases.Exists(p => p.SKU == productId);
    }
}

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public static AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

    public List<string> Products = new List<string>();
    public List<(string sku, string payload)> PurchaseRequests = new List<(string sku, string payload)>();
    public List<string> Consumed = new List<string>();
    public AndroidInventory Inventory = new AndroidInventory();
    public bool IsConnected;

    public void AddProduct(string sku)
    {
        Products.Add(sku);
        Console.WriteLine("[store] add product " + sku);
    }

    public void Connect()
    {
        IsConnected = true;
        Console.WriteLine("[store] connect: success");
        ActionBillingSetupFinished?.Invoke(new BillingResult(BillingResult.OK, "connected"));
    }

    public void RetrieveProducDetails()
    {
        Console.WriteLine("[store] retrieve product details: success");
        ActionRetrieveProducsFinished?.Invoke(new BillingResult(BillingResult.OK, "retrieved"));
    }

    public void Purchase(string sku, string payload)
    {
        PurchaseRequests.Add((sku, payload));
        Console.WriteLine("[store] purchase " + sku + ": not paid");
        ActionProductPurchased?.Invoke(new BillingResult(BillingResult.USER_CANCELED, "not paid"));
    }

    public void Consume(string sku)
    {
        Consumed.Add(sku);
        Inventory.Purchases.RemoveAll(p => p.SKU == sku);
        Console.WriteLine("[store] consume " + sku);
        ActionProductConsumed?.Invoke(new BillingResult(BillingResult.OK, "consumed"));
    }
}

public class AndroidMessage
{
    public static List<(string title, string message)> Messages = new List<(string title, string message)>();

    public static void Create(string title, string message)
    {
        Messages.Add((title, message));
        Console.WriteLine("[store] message: " + (title.Length > 0 ? title + ": " : "") + message);
    }
}
