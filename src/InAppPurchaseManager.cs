/*
 * Sets up in-app billing when the component starts and subscribes its handlers to the billing
 * manager's events. Five seconds later it queries the store for every id in allSkus. The query
 * result saves each product's price in PlayerPrefs under its product id and consumes any purchases
 * still owned. A successful purchase grants the no-ads reward or an unlock directly, and other
 * products are consumed; coins are added only after consumption succeeds. Static fields expose the
 * product list and prices to other code.
 */
using UnityEngine;

using System.Collections.Generic;

public class InAppPurchaseManager : MonoBehaviour
{

    /// <summary>
    /// Set by the last successful inventory query and null until then.
    /// </summary>
    public static List<GoogleSkuInfo> storeProducts;
    public static string pricesArrayKey = "pricesArrayKey";

    /// <summary>
    /// Order matters: entries 0 to 4 are the coin packs that consumePurchaseSucceededEvent maps by
    /// index to 1000, 5000, 10000, 20000 and 50000 coins. The whole array is passed to each
    /// inventory query.
    /// </summary>
    public static string[] allSkus = new string[] { "com.timuzsolutions.traintransportsimulator.1000", "com.timuzsolutions.traintransportsimulator.5000", "com.timuzsolutions.traintransportsimulator.10000", "com.timuzsolutions.traintransportsimulator.20000", "com.timuzsolutions.traintransportsimulator.50000", "com.timuzsolutions.traintransportsimulator.unlockalllevels", "com.timuzsolutions.traintransportsimulator.unlockalltrain", "com.timuzsolutions.traintransportsimulator.unlockalllevels", "com.timuzsolutions.traintransportsimulator.unlockalltrains", "com.timuzsolutions.trainsimulator2016.unlockalllevelstrains" , "com.integer.themissionsniper.unlockalllevelsofshagrocks"}; 

    public static List<string> prices = new List<string>();
    public static string noAdsSku = "com.timuzsolutions.trainsimulator2016.noads";

    void Start()
    {
        string[] defaultPrices = new string[3];
        defaultPrices[0] = "1";
        defaultPrices[1] = "2";
        defaultPrices[2] = "3";

        // Runs on every Start, so the stored prices array is reset to "1", "2", "3" each time the
        // component starts.
        PlayerPrefsX.SetStringArray(pricesArrayKey, defaultPrices);


        string publicKey = "your public key from the Android developer portal here";

        GoogleIAB.init(publicKey);
        // Listen to all events for illustration purposes
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

        // Invoke finds the method by its name string, so renaming initQueryInventory breaks this
        // call without a compile error.
        Invoke("initQueryInventory", 5f);
       

    }

    void initQueryInventory()
    {
        GoogleIAB.queryInventory(allSkus);
        

    }
    void billingSupportedEvent()
    {

        Debug.Log("IAP billingSupportedEvent");



    }
    void billingNotSupportedEvent(string error)
    {
        Debug.Log("IAP billingNotSupportedEvent: " + error);
    }
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("IAP purchased Item=" + purchase.productId);

        // The checks are separate ifs, and the else below pairs only with the unlock-all-train
        // check. Every other product id, including the no-ads and unlock-all-levels ids, is
        // therefore consumed as well.
        if (purchase.productId == noAdsSku)
        {
            AdManger_Int.myScript.InApp1_Succes();
          
        }
        if (purchase.productId == "com.timuzsolutions.traintransportsimulator.unlockalllevels")
        {
            // Sets the unlocked level count to the full level total.
            PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iTotalLevels);
        }
        if (purchase.productId == "com.timuzsolutions.traintransportsimulator.unlockalltrain")
        {
            PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
        }

        else
            GoogleIAB.consumeProduct(purchase.productId);


    }
    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
        // Re-queries the inventory so that any purchase still owned gets consumed by
        // queryInventorySucceededEvent.
        GoogleIAB.queryInventory(allSkus);
    }
    void queryInventoryFailedEvent(string error)
    {

    }
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {

        storeProducts = skus;
        Debug.Log(string.Format("queryInventorySucceededEvent.=="));
        foreach (var purchase in purchases)
        {

            Debug.Log("IAP found owned Item Warning..###" + purchase.productId);
            // Consuming every owned item means an unconsumed coin pack from an earlier session is
            // credited later through consumePurchaseSucceededEvent.
            GoogleIAB.consumeProduct(purchase.productId);
  

        }
        foreach (var sku in skus)
        {
            // Stores the price string keyed by product id, so other code can look up a pack's
            // price text by its id.
            PlayerPrefs.SetString(sku.productId, sku.price);
            Debug.Log("-- Found items prices " + PlayerPrefs.GetString(sku.productId) + " " + sku.productId);

        }
        
   

    }
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
       
        // Ids outside indexes 0 to 4 fall through every branch and add no coins.
        if (purchase.productId == allSkus[0])
        {
            MenuPageHandler.Addcoins(1000);
        }
        else if (purchase.productId == allSkus[1])
        {
            MenuPageHandler.Addcoins(5000);
        }
        else if (purchase.productId == allSkus[2])
        {
            MenuPageHandler.Addcoins(10000);
        }
        else if (purchase.productId == allSkus[3])
        {
            MenuPageHandler.Addcoins(20000);
        }
        else if (purchase.productId == allSkus[4])
        {
            MenuPageHandler.Addcoins(50000);
        }

    }
    void consumePurchaseFailedEvent(string error)
    {

        Debug.Log("consumePurchaseFailedEvent: " + error);
    }

}
