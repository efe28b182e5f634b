/*
 * Connects to the in-app purchase client and keeps shop prices and banner ads in step with what
 * has been bought. Start subscribes to the purchase, restore and connection events before calling
 * Connect. It then sets isStart so later scene loads re-run removeAdsControle. That method writes
 * each product's localized price into the shop text named after the product ID plus "PriceText".
 * It hides the banner when the remove-ads product is owned and shows it otherwise. The removal is
 * stored in PlayerPrefs, so it still applies when the store reports nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InApp : MonoBehaviour {
	public static InApp Instance;
	private bool isStart;

	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.Client.OnRestoreFinished +=  OnRestoreFinishedAction;
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
		UM_InAppPurchaseManager.Client.Connect();
		isStart = true;
	}

	/// <summary>
	/// Before Start has run, isStart is false and a scene load changes nothing.
	/// </summary>
	public void OnLevelWasLoaded(int levelIndex) {
		if(isStart) {
			removeAdsControle();
		}
	}

	public void productButton(string productID) {
		UM_InAppPurchaseManager.Client.Purchase(productID);
	}

	public void restoreButton() { 
		UM_InAppPurchaseManager.Client.RestorePurchases();
	}

	private void OnRestoreFinishedAction(UM_BaseResult result) {
		   removeAdsControle();
	}

	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		if(result.isSuccess) {
			Debug.Log("Product " + result.product.id + " purchase Success");
			switch (result.product.id) {
                case "remove_ads_yumyio":
					// Passing true forces removal without relying on IsProductPurchased or the
					// PlayerPrefs key.
					removeAdsControle(true);
					break;
			}
		} else {
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
    }

	void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {

        if(result.isSuccess) {
			Debug.Log("Connected");
        } else {
			Debug.Log("Failed to connect");
        }
		// Runs even when the connection fails, so the saved PlayerPrefs key can still hide the
		// banner.
		removeAdsControle();
	}
	 
	private void removeAdsControle(bool isDone=false) {
		foreach (var item in UM_InAppPurchaseManager.InAppProducts) {
			foreach (Text t in ShopMenu.Instance.priceTextArray) {
				if(t.name==item.id+"PriceText") {
					t.text = item.LocalizedPrice;
                    string sendMessage = item.id+" "+item.LocalizedPrice;
                    Debug.Log(sendMessage);
				}
			}
		}
		//remove ads
		if(isDone||UM_InAppPurchaseManager.Client.IsProductPurchased("remove_ads_yumyio")||PlayerPrefs.HasKey("remove_ads_yumyio")) {
			Debug.Log("remove_ads_yumyio Already purchased");
			removeAds();
		}
		else {
			AdMobBannerMe.Instance.ShowBanner();
			Debug.Log("remove_ads_yumyio Not yet purchased");
		}
	}

	private void removeAds() {
		PlayerPrefs.SetString("remove_ads_yumyio","remove_ads_yumyio");
		PlayerPrefs.Save();
		ShopMenu.Instance.removeadsButton.interactable = false;
		AdMobBannerMe.Instance.HideBanner();
	}
}
