using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the shop ("ShopCanvas"): hides what is already bought and shows the stored prices.
/// </summary>
public class ButtonVisibilityForShopAndChangeText : MonoBehaviour
{
	public GameObject _NoAdsButton, _UnlockAllLevelsButton, _UnlockAllTrainsButton;
	// the price texts of InAppPurchaseManager.allSkus[0..]
	public Text[] _PriceTexts;

	void Start()
	{
		CheckButtonVisibility();
	}

	public void CheckButtonVisibility()
	{
		if (_NoAdsButton && PlayerPrefs.GetString(gameConfigs.NoAdsDone) == "Success")
			_NoAdsButton.SetActive(false);
		if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= GlobalVariables.iTotalLevels)
			_UnlockAllLevelsButton.SetActive(false);
		if (PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable)
			_UnlockAllTrainsButton.SetActive(false);
		for (int i = 0; i < _PriceTexts.Length; i++)
			_PriceTexts[i].text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(i);
	}
}
