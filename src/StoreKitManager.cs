/*
 * Receives store-kit callbacks for product loading, purchases and restores as named methods and
 * logs each one. Successful purchases and restores are passed to the InAppHandler object by
 * SendMessage, with the product identifier as the argument. DontDestroyOnLoad in Start keeps this
 * receiver alive across scene loads, so callbacks still reach it.
 */
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
    public StoreKitManager()
    {
    }

    public void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void productsLoadedSuccessEvent()
    {
        Debug.Log("productsLoadedSuccessEvent");
        Debug.Log("++ProductsAreBeingLoaded");
    }

    /// <summary>
    /// Only logs; no state changes and no other object is told about the failure.
    /// </summary>
    public void productsLoadingFailureEvent(string errorDescription)
    {
        Debug.Log("productsLoadingFailureEvent");
        Debug.Log(errorDescription);
    }

    public void productsPurchaseSuccessEvent(string productID)
    {
        Debug.Log("++productsPurchaseSuccessEvent");
        Debug.Log(productID);
        Debug.Log("Calling InAppHandler.purchaseSucessfulEvent");
        var gameObject = GameObject.Find("InAppHandler");
        // Needs an active object named InAppHandler, because Find returns null otherwise and this
        // line throws. That object's purchaseSuccessfulEvent_iOS method receives the raw
        // identifier.
        gameObject.SendMessage("purchaseSuccessfulEvent_iOS", productID);
    }

    public void productsPurchaseFailureEvent(string errorDescription)
    {
        Debug.Log("productsPurchaseFailureEvent");
        Debug.Log(errorDescription);
        print("errorDescription" + errorDescription);
    }

    public void productsRestoredEvent(string formatedListOfProductIDs)
    {
        Debug.Log("********productsRestoredEvent");
        Debug.Log(formatedListOfProductIDs);
        // Each check is a separate substring test on the whole list. A restore that contains
        // several products therefore sends one message per matching identifier, in the order of
        // these checks, and identifiers not listed here are ignored.
        if (formatedListOfProductIDs.Contains("sts.noad"))
        {
            var gameObject = GameObject.Find("InAppHandler");
            gameObject.SendMessage("purchaseSuccessfulEvent_iOS", "sts.noad");
        }
        if (formatedListOfProductIDs.Contains("costd.airstrike"))
        {
            var gameObject1 = GameObject.Find("InAppHandler");
            gameObject1.SendMessage("purchaseSuccessfulEvent_iOS", "costd.airstrike");
        }
        if (formatedListOfProductIDs.Contains("sts.25kcoins"))
        {
            var gameObject2 = GameObject.Find("InAppHandler");
            gameObject2.SendMessage("purchaseSuccessfulEvent_iOS", "sts.25kcoins");
        }
        if (formatedListOfProductIDs.Contains("sts.125kcoins"))
        {
            var gameObject3 = GameObject.Find("InAppHandler");
            gameObject3.SendMessage("purchaseSuccessfulEvent_iOS", "sts.125kcoins");
        }
        if (formatedListOfProductIDs.Contains("sts.250kcoins"))
        {
            var gameObject4 = GameObject.Find("InAppHandler");
            gameObject4.SendMessage("purchaseSuccessfulEvent_iOS", "sts.250kcoins");
        }
        if (formatedListOfProductIDs.Contains("sts.500kcoins"))
        {
            var gameObject5 = GameObject.Find("InAppHandler");
            gameObject5.SendMessage("purchaseSuccessfulEvent_iOS", "sts.500kcoins");
        }
        if (formatedListOfProductIDs.Contains("sts.1000kcoins"))
        {
            var gameObject6 = GameObject.Find("InAppHandler");
            gameObject6.SendMessage("purchaseSuccessfulEvent_iOS", "sts.1000kcoins");
        }
        if (formatedListOfProductIDs.Contains("sts.2000kcoins"))
        {
            var gameObject7 = GameObject.Find("InAppHandler");
            gameObject7.SendMessage("purchaseSuccessfulEvent_iOS", "sts.2000kcoins");
        }
        if (formatedListOfProductIDs.Contains("costd.bulletrefill"))
        {
            var gameObject8 = GameObject.Find("InAppHandler");
            gameObject8.SendMessage("purchaseSuccessfulEvent_iOS", "costd.bulletrefill");
        }
    }

    public void productsRestoreFailed(string errorDescription)
    {
        Debug.Log("productsRestoreFailedEvent");
        Debug.Log(errorDescription);
    }
}
