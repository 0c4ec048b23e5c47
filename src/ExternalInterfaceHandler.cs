/*
 * Routes the game's button calls to the outside world: ads, billing, sharing, more games, the
 * promo code dialog and exit. A purchase stores its state, sku and callback, then asks Google
 * billing. purchaseSucceededEvent answers the callback with "Success" only when the bought product
 * id matches the stored sku. Both billing events clear the stored callback, so it is answered at
 * most once.
 */
using UnityEngine;

/// <summary>
/// The game's calls to the outside (ads, billing, sharing, more games, promo codes, exit),
/// kept across scenes. A purchase asked here answers its callback when it succeeds.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;
	public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _state, string _status);
	public CBMessages _CBMessages;

	eBUTTON_CALL_STATE _PurchaseState;
	string _PurchaseSku;
	ExternalInterfaceCallBack _PurchaseCallBack;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	/// <summary>
	/// States without a case here do nothing, and _data, _achState and _adsState are not read.
	/// </summary>
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _state, string _data = "", ExternalInterfaceCallBack _callBack = null, eACHIEVEMENTS_STATE _achState = eACHIEVEMENTS_STATE.None, eADS_STATE _adsState = eADS_STATE.None)
	{
		switch (_state)
		{
		case eBUTTON_CALL_STATE.MoreGames:
			GameConfigs2015.moreGames();
			break;
		case eBUTTON_CALL_STATE.ShowPopUpAds:
		case eBUTTON_CALL_STATE.ShowFullScreenAds:
			_CBMessages.showInterstitial();
			break;
		case eBUTTON_CALL_STATE.RemoveAds:
			Purchase(_state, InAppPurchaseManager.noAdsSku, _callBack);
			break;
		case eBUTTON_CALL_STATE.UnlockAllVehicles:
			Purchase(_state, InAppPurchaseManager.allSkus[6], _callBack);
			break;
		case eBUTTON_CALL_STATE.PromoCode:
			// the dialog answers GameConfigs2015.onPromoCode
			new AndroidJavaClass(gameConfigs.jarClass).CallStatic("promoCodeDialog");
			break;
		case eBUTTON_CALL_STATE.ShareIt:
			FBLoginButton.Obj.extClick("shareOnly");
			break;
		case eBUTTON_CALL_STATE.Exit:
			Application.Quit();
			break;
		}
	}

	/// <summary>
	/// These fields hold one pending purchase, and a later call replaces them before the first one
	/// answers.
	/// </summary>
	void Purchase(eBUTTON_CALL_STATE _state, string _sku, ExternalInterfaceCallBack _callBack)
	{
		_PurchaseState = _state;
		_PurchaseSku = _sku;
		_PurchaseCallBack = _callBack;
		GoogleIAB.purchaseProduct(_sku);
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		// The callback is taken and cleared before the sku check, so a success for a different sku
		// drops it too.
		ExternalInterfaceCallBack _callBack = _PurchaseCallBack;
		_PurchaseCallBack = null;
		if (purchase.productId == _PurchaseSku && _callBack != null)
			_callBack(_PurchaseState, "Success");
	}

	void purchaseFailedEvent(string error, int response)
	{
		// A failure only clears the callback, and the caller is not told.
		_PurchaseCallBack = null;
	}

	// the price InAppPurchaseManager stored for allSkus[i]
	public string getStringForBuyButtons(int i)
	{
		return PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i]);
	}
}
