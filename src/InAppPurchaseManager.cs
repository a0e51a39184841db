using System;
using UnityEngine;
using Prime31;

/// <summary>
/// The products on sale and their prices, and the listener for the billing service. A paid
/// purchase goes to AdsManager, which answers the game through ExternalInterfaceHandler.OnReturn;
/// a refused one is forgotten there.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
	#region Products
	/// <summary>
	/// Product ids; index i is the product of eBUTTON_CALL_STATE.MiniPack + i.
	/// </summary>
	public static string[] allSkus = new string[]
	{
		"com.example.skategame.minipack",
		"com.example.skategame.boosterpack",
		"com.example.skategame.superpack",
		"com.example.skategame.propack",
		"com.example.skategame.megapack",
		"com.example.skategame.ultrapack",
		"com.example.skategame.removeads",
		"com.example.skategame.unlockalllevels"
	};

	/// <summary>
	/// Price text of each product, parallel to allSkus.
	/// </summary>
	public static string[] allPrices = new string[]
	{
		"$0.99", "$1.99", "$2.99", "$4.99", "$9.99", "$19.99", "$1.99", "$2.99"
	};

	/// <summary>
	/// Coins each product gives, parallel to allSkus; RemoveAds and UnlockAllLevels give none.
	/// </summary>
	public static int[] allCoins = new int[]
	{
		GlobalVariables._iShop1, GlobalVariables._iShop2, GlobalVariables._iShop3,
		GlobalVariables._iShop4, GlobalVariables._iShop5, GlobalVariables._iShop6, 0, 0
	};

	const int _iUnlockAllLevelsIndex = 7;

	/// <summary>
	/// Index in allSkus of a purchase request.
	/// </summary>
	public static int GetSkuIndex(eBUTTON_CALL_STATE state)
	{
		return (int)state - (int)eBUTTON_CALL_STATE.MiniPack;
	}
	#endregion

	#region Unity lifecycle
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	#endregion

	#region Billing events
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		int _index = Array.IndexOf(allSkus, purchase.productId);
		if (_index == _iUnlockAllLevelsIndex)
		{
			AdsManager.myScript.UnlockAll_Levels();
		}
		else
		{
			AdsManager.myScript.InAppPacks_Succes(allCoins[_index]);
		}
	}

	/// <summary>
	/// A refused purchase gets no answer: its remembered call is dropped, so no later answer reaches it.
	/// </summary>
	void purchaseFailedEvent(string error, int response)
	{
		ExternalInterfaceHandler.Instance.ForgetCall();
	}
	#endregion
}
