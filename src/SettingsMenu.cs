/*
 * Stores the player's settings in PlayerPrefs and applies them to the UI and to the game. On the
 * first run, Awake writes default values. It then loads the stored values into the widgets and
 * applies the sound setting. It also subscribes to the iOS and Android store managers and loads
 * both stores. Widget callbacks write each change back and save it at once. Purchase callbacks set
 * IsAdsDisabled to 1. Start shows the first-launch message once and reconnects to GP if an earlier
 * session recorded a connection.
 */
using UnityEngine;
using System;

public class SettingsMenu : MonoBehaviour
{
	public UIToggle soundToggle;
	public UIToggle everyplayToggle;
	public AudioListener listener;
	public UILabel controlsLabel;
	public UILabel qualityLabel;
	public UIPopupList controlsPopupList;
	public UIPopupList qualityPopupList;
	public TweenAlpha firstLaunchTweener;
	public CameraFilterPack_TV_ARCADE cameraFilter;

	/// <summary>
	/// These are the keys used in PlayerPrefs, and Awake assigns them. The tutorial scripts read
	/// the IsSwipesEnabled key directly as a literal, so renaming it here breaks them.
	/// </summary>
	private string firstLaunchPref;
	private string soundPref;
	private string everyplayPref;
	private string controlsPref;
	private string qualityPref;

	void Awake()
	{
		firstLaunchPref = "IsFirstLaunch";
		soundPref = "SoundVolume";
		everyplayPref = "IsEveryplayEnabled";
		controlsPref = "IsSwipesEnabled";
		qualityPref = "IsHighQuality";
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install lands here. It seeds
		// the defaults: sound on, everyplay off, swipe controls and low quality.
		if (PlayerPrefs.GetInt(firstLaunchPref) == 0) {
			PlayerPrefs.SetInt(firstLaunchPref, 1);
			PlayerPrefs.SetInt(soundPref, 1);
			PlayerPrefs.SetInt(everyplayPref, 0);
			PlayerPrefs.SetInt(controlsPref, 1);
			PlayerPrefs.SetInt(qualityPref, 0);
		}
		// CheckToggles must run before ToggleSound and ToggleEveryplay. Those two read the widgets
		// and write the values back to PlayerPrefs, so in the other order the inspector's toggle
		// states would overwrite the saved ones.
		CheckToggles();
		ToggleSound();
		ToggleEveryplay();

		// The handlers are attached before loadStore is called, so an init result raised during
		// loading still reaches this object.
		IOSInAppPurchaseManager.instance.OnStoreKitInitComplete += OnStoreKitInitComplete; 
		IOSInAppPurchaseManager.instance.OnTransactionComplete += OnTransactionComplete; 
		IOSInAppPurchaseManager.instance.loadStore();

		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("remove_ads");  
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
	}

	void Start()
	{
		// WasFirstMessageShowedUp makes the first-launch fade-in play only once per install.
		if (PlayerPrefs.GetInt("WasFirstMessageShowedUp") == 0) {
			firstLaunchTweener.PlayForward();
			PlayerPrefs.SetInt("WasFirstMessageShowedUp", 1);
		}

		// A reconnect is attempted only when WasConnectedToGP was stored as 1, and only from the
		// INITIALISED or DISCONNECTED states.
		if (PlayerPrefs.GetInt("WasConnectedToGP") == 1) {
			if (GooglePlayConnection.state == GPConnectionState.STATE_INITIALISED || GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED) {
				StartCoroutine(GPconnector.instance.ConncetButtonPress());
			}
		}
	}

	public void ToggleSound()
	{
		// Sound is all or nothing. The global listener volume is set to 1 or 0, and the same
		// choice is stored as 1 or 0.
		AudioListener.volume = (soundToggle.value) ? 1f : 0f;
		PlayerPrefs.SetInt(soundPref, (soundToggle.value) ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void ToggleEveryplay()
	{
		PlayerPrefs.SetInt(everyplayPref, (everyplayToggle.value) ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void CheckToggles()
	{
		if (PlayerPrefs.GetInt(soundPref) == 0) {
			soundToggle.value = false;
		} else {
			soundToggle.value = true;
		}

		if (PlayerPrefs.GetInt(everyplayPref) == 0) {
			everyplayToggle.value = false;
		} else {
			everyplayToggle.value = true;
		}

		if (PlayerPrefs.GetInt(controlsPref) == 0) {
			controlsPopupList.value = "BUTTONS";
		} else {
			controlsPopupList.value = "SWIPES";
		}

		if (PlayerPrefs.GetInt(qualityPref) == 0) {
			qualityPopupList.value = "LOW";
		} else {
			qualityPopupList.value = "HIGH";
		}
	}

	public void ControlsChanged()
	{
		// Only the exact label texts BUTTONS and SWIPES are stored, as 0 and 1. Any other text
		// leaves the stored value unchanged.
		if (controlsLabel.text == "BUTTONS") {
			PlayerPrefs.SetInt(controlsPref, 0);
			PlayerPrefs.Save();
		}
		else if (controlsLabel.text == "SWIPES") {
			PlayerPrefs.SetInt(controlsPref, 1);
			PlayerPrefs.Save();
		}
	}

	public void QualityChanged()
	{
		// Quality also switches the camera filter. LOW stores 0 and disables the filter, and HIGH
		// stores 1 and enables it; any other label text does nothing.
		if (qualityLabel.text == "LOW") {
			PlayerPrefs.SetInt(qualityPref, 0);
			PlayerPrefs.Save();
			cameraFilter.enabled = false;
			Debug.Log("Graphics quality set to LOW");
		}
		else if (qualityLabel.text == "HIGH") {
			PlayerPrefs.SetInt(qualityPref, 1);
			PlayerPrefs.Save();
			cameraFilter.enabled = true;
			Debug.Log("Graphics quality set to HIGH");
		}
	}

	public void ShowLeaderboardsUI()
	{
		// The connection coroutine is only started here. The show calls that follow do not wait
		// for it to finish.
		if (GooglePlayConnection.state == GPConnectionState.STATE_INITIALISED || GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED) {
			StartCoroutine(GPconnector.instance.ConncetButtonPress());
		}

		GameCenterManager.ShowLeaderboards();
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
	}

	public void ShowAchievmentsUI()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_INITIALISED || GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED) {
			StartCoroutine(GPconnector.instance.ConncetButtonPress());
		}

		GameCenterManager.ShowAchievements();
		SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
	}

	public void RemoveAds()
	{
		// The iOS purchase is attempted only once that store reports it has loaded, while the
		// Android purchase is always requested. The two stores use the product ids Remove_ads and
		// remove_ads.
		if (IOSInAppPurchaseManager.instance.IsStoreLoaded) {
			IOSInAppPurchaseManager.instance.buyProduct("Remove_ads");
		}

		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("remove_ads");
	}

	public void RestoreAds()
	{
		// Restoring goes only through the iOS store, and only after it has loaded.
		if (IOSInAppPurchaseManager.instance.IsStoreLoaded) {
			IOSInAppPurchaseManager.instance.restorePurchases();
		}
	}

	private void OnStoreKitInitComplete(ISN_Result result) {
		// The handler unsubscribes itself first, so it runs once for the subscription made in
		// Awake.
		IOSInAppPurchaseManager.instance.OnStoreKitInitComplete -= OnStoreKitInitComplete; 
		if(result.IsSucceeded) {
			Debug.Log("Inited successfully, Avaliable products cound: " + IOSInAppPurchaseManager.instance.products.Count);
		} else {
			Debug.Log("StoreKit Init Failed.  Error code: " + result.error.code + "\n" + "Error description:" + result.error.description);
		}
	}

	private void OnTransactionComplete(IOSStoreKitResponse obj) {
		// A fresh purchase and a restored one of Remove_ads both set IsAdsDisabled to 1. Other
		// products and other states are ignored.
		if (obj.productIdentifier == "Remove_ads" && (obj.state == InAppPurchaseState.Purchased || obj.state == InAppPurchaseState.Restored)) {
			Debug.Log("Ads purchased");
			PlayerPrefs.SetInt("IsAdsDisabled", 1);
			PlayerPrefs.Save();
		} 
	}

	private static void OnProductPurchased(BillingResult result) {
		// Any result that is not a successful remove_ads purchase shows the failure dialog with
		// the response and message. This includes a successful purchase of another SKU.
		if(result.isSuccess && result.purchase.SKU == "remove_ads") {
			Debug.Log("Ads purchased");
			PlayerPrefs.SetInt("IsAdsDisabled", 1);
			PlayerPrefs.Save();
		} else {
			AndroidMessage.Create("Product Purchase Failed", result.response + " " + result.message);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}
}
