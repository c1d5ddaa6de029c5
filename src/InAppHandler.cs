using System;
using UnityEngine;

/// <summary>
/// In-app purchases, on the object named "InAppHandler". A purchase is only asked of StoreKit, and
/// only where StoreKitBinding.canMakePayments() says payments work (never off iOS); the product is
/// granted when StoreKit's callback arrives through StoreKitManager as purchaseSuccessfulEvent_iOS.
/// </summary>
public class InAppHandler : MonoBehaviour {

	public static event Action<bool> AdStatusRecieved;
	public static event Action<int> CashPurchased;
	public static event Action AirstrikePurchased;

	// Product ids as StoreKitManager sends them back.
	private const string CASH1 = "sts.25kcoins";
	private const string CASH2 = "sts.125kcoins";
	private const string CASH3 = "sts.250kcoins";
	private const string CASH4 = "sts.500kcoins";
	private const string CASH5 = "sts.1000kcoins";
	private const string CASH6 = "sts.2000kcoins";
	private const string AD_REMOVAL = "sts.noad";
	private const string AIRSTRIKE = "costd.airstrike";
	private const string BULLET_REFILL = "costd.bulletrefill";

	private static readonly string[] PRODUCTS = new string[] { CASH1, CASH2, CASH3, CASH4, CASH5, CASH6, AD_REMOVAL, AIRSTRIKE, BULLET_REFILL };

	/// <summary>
	/// Asks StoreKit for the product details when payments are possible.
	/// </summary>
	public static void initialize()
	{
		if (StoreKitBinding.canMakePayments())
		{
			StoreKitBinding.requestProductData(string.Join(",", PRODUCTS));
		}
	}

	private static void purchase(string productId)
	{
		if (StoreKitBinding.canMakePayments())
		{
			StoreKitBinding.purchaseProduct(productId);
		}
		else
		{
			Debug.Log("Payments are not available, " + productId + " not bought");
		}
	}

	public static void Purchase_Airstrike() { purchase(AIRSTRIKE); }

	public void Purchase_Cash1() { purchase(CASH1); }
	public void Purchase_Cash2() { purchase(CASH2); }
	public void Purchase_Cash3() { purchase(CASH3); }
	public void Purchase_Cash4() { purchase(CASH4); }
	public void Purchase_Cash5() { purchase(CASH5); }
	public void Purchase_Cash6() { purchase(CASH6); }
	public void Purchase_AdRemoval() { purchase(AD_REMOVAL); }
	public void Purchase_RestoreBullets() { purchase(BULLET_REFILL); }

	public void restorePurchase()
	{
		if (StoreKitBinding.canMakePayments())
		{
			StoreKitBinding.restoreCompletedTransactions();
		}
	}

	/// <summary>
	/// StoreKit's report of a completed purchase or restore: grants the product.
	/// </summary>
	public void purchaseSuccessfulEvent_iOS(string productId)
	{
		Debug.Log("Purchase completed: " + productId);
		switch (productId)
		{
		case CASH1: addPurchasedCoins(25000); break;
		case CASH2: addPurchasedCoins(125000); break;
		case CASH3: addPurchasedCoins(250000); break;
		case CASH4: addPurchasedCoins(500000); break;
		case CASH5: addPurchasedCoins(1000000); break;
		case CASH6: addPurchasedCoins(2000000); break;
		case AD_REMOVAL:
			PreferenceManager.SaveIsAdsRemoved();
			if (AdStatusRecieved != null)
			{
				AdStatusRecieved(true);
			}
			break;
		case AIRSTRIKE:
			if (AirstrikePurchased != null)
			{
				AirstrikePurchased();
			}
			break;
		case BULLET_REFILL:
			GameObject hud = GameObject.FindGameObjectWithTag("HUD");
			if (hud != null && hud.GetComponent<HUDScript>() != null)
			{
				hud.GetComponent<HUDScript>().refillBullets();
			}
			break;
		}
	}

	/// <summary>
	/// Bought coins go to the game coins and to the purchased total that a new game keeps; the
	/// event carries the amount bought.
	/// </summary>
	private void addPurchasedCoins(int coins)
	{
		PreferenceManager.addGameCoins(coins);
		PreferenceManager.setPurchasedCoins(PreferenceManager.GetPurchasedCoins() + coins);
		if (CashPurchased != null)
		{
			CashPurchased(coins);
		}
	}
}
