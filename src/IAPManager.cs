/*
 * Handles real-money purchases through the Android and iOS billing plugins. The store starts once,
 * on the first Start or level load that happens while the world map is loaded, by binding plugin
 * callbacks and loading the store. Purchases started with TryRealPurchase come back through those
 * callbacks. On Android a purchase is consumed and the consume callback credits it; on iOS a
 * purchased or restored transaction is credited directly. Crediting goes through
 * ProcessTransaction, which grants currency and lives, updates the UI, saves the transaction and
 * sends analytics.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the last instance to wake is the one kept.
	/// </summary>
	public	static				IAPManager	Instance = null;
	protected	enum	StoreStatus { None, InitStarted, InitOk, InitFailed }
	/// <summary>
	/// Moves from None to InitStarted, then to InitOk or InitFailed; only None lets initialisation
	/// start, so later calls never restart it, even after a failure.
	/// </summary>
	protected	StoreStatus		__storeStatus = StoreStatus.None;
	
	//---------------------------------------------------------------------------------------------------
	// INITIALIZATION
	//---------------------------------------------------------------------------------------------------
	
	//---------------------------------
	private void Awake()
	{
		Instance = this;
	}
	
	//---------------------------------
	private void OnLevelWasLoaded()
	{
		// Called after each level load as well as from Start, because the store may only start
		// while the world map is loaded.
		InitializeStore();
	}
	
	//---------------------------------
	private void Start()
	{
		InitializeStore();
	}
	
	//---------------------------------
	protected void InitializeStore()
	{
		// Calls made outside the world map, or after the first start, are only logged.
		if (SceneManager.InWorldMap() &&
		    __storeStatus == StoreStatus.None)
		{
			Debug.Log("[IAPManager] INIT STORE: starting...");
			__storeStatus = StoreStatus.InitStarted;

			if (GameConfig.IsAndroid())
			{				
				//------------------------
				// LINKED WITH API
				//------------------------
				AndroidInAppPurchaseManager.ActionProductPurchased	= OnAndroidProductPurchased;
				// The consume handler is where Android purchases are credited, so it is bound
				// before the store loads and before startup consumes owned purchases.
				AndroidInAppPurchaseManager.ActionProductConsumed	= OnAndroidProductConsumed;
				AndroidInAppPurchaseManager.ActionBillingSetupFinished = OnAndroidInitComplete;

				//------------------------
				// Connect to the store
				//------------------------
				AndroidInAppPurchaseManager.instance.loadStore ("YOUR_GOOGLE_PLAY_LICENSE_KEY");
			}
			else if (GameConfig.IsIOS())
			{
				//------------------------
				// LINKED WITH API
				//------------------------
				IOSInAppPurchaseManager.instance.OnStoreKitInitComplete			= OnIOSInitComplete;
				// iOS binds only init and transaction-complete; there is no separate consume step.
				IOSInAppPurchaseManager.instance.OnTransactionComplete			= OnIOSProductPurchased;

				//------------------------
				// Connect to the store
				//------------------------
				IOSInAppPurchaseManager.instance.loadStore();
			}
			else
			{
				Debug.Log("[IAPManager] INIT STORE: failed: not Android or iOS!");
				// On other platforms init fails at once, and TryRealPurchase does nothing there.
				__storeStatus = StoreStatus.InitFailed;
			}
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: can't start => too early or already done!");
		}
	}
	
	//---------------------------------
	// PLATFORM SPECIFIC INIT
	//---------------------------------
	//---------------------------------
	protected void OnAndroidInitComplete(BillingResult _result)
	{
		//unbind the handler, since we don't want to call it ever again 
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnAndroidInitComplete;
		
		// On success, product details are requested next; their callback is where owned purchases
		// get consumed.
		if (_result.isSuccess)
		{	
			__storeStatus = StoreStatus.InitOk;

			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnAndroidRetrieveProductsFinished;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: failed: " + _result.response.ToString() + " / " + _result.message);
			__storeStatus = StoreStatus.InitFailed;
		}
	}
	
	//---------------------------------
	protected void OnAndroidRetrieveProductsFinished(BillingResult _result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnAndroidRetrieveProductsFinished;
		
		if (_result.isSuccess)
		{
			// Every purchase still owned in the inventory is consumed, which fires
			// OnAndroidProductConsumed and credits it, so purchases owned at startup are granted.
			foreach(GooglePurchaseTemplate _p in AndroidInAppPurchaseManager.instance.inventory.purchases)
			{
				AndroidInAppPurchaseManager.instance.consume(_p.SKU);
			}
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: Retrieve Products finished error: " + _result.response.ToString() + " / " + _result.message);
		}
	}
	
	//---------------------------------
	protected void OnIOSInitComplete(ISN_Result _result)
	{
		//unbind the handler, since we don't want to call it ever again 
		IOSInAppPurchaseManager.instance.OnStoreKitInitComplete		-= OnIOSInitComplete;
		
		if (_result.IsSucceeded)
		{
			__storeStatus = StoreStatus.InitOk;
			
			Debug.Log("[IAPManager] INIT STORE: OK, available products count: " + IOSInAppPurchaseManager.instance.products.Count);
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: failed: " + _result.error.code + " / " + _result.error.description);
			__storeStatus = StoreStatus.InitFailed;
		}
	}

	//---------------------------------


	//---------------------------------------------------------------------------------------------------
	// REAL MONEY PURCHASES (through ONLINE STORE)
	//---------------------------------------------------------------------------------------------------
	
	//---------------------------------
	// FOR ANDROID & IOS:
	//---------------------------------
	public void TryRealPurchase (string _productId)
	{
		if (GameConfig.IsAndroid())
			AndroidInAppPurchaseManager.instance.purchase(_productId);
		else if (GameConfig.IsIOS())
			IOSInAppPurchaseManager.instance.buyProduct(_productId);
	}
	
	//---------------------------------
	// PLATFORM SPECIFIC PROCESSING
	//---------------------------------
	//---------------------------------
	protected void OnAndroidProductPurchased(BillingResult _result)
	{
		// Buttons are unlocked before the result is checked, so they come back after both success
		// and failure.
		SB_BuyYRDPack.UnlockYRDPackButtons();

		if (_result.isSuccess)
		{	
			// Only consumes here; the reward is granted later in OnAndroidProductConsumed.
			AndroidInAppPurchaseManager.instance.consume(_result.purchase.SKU);
		}
		else
		{
			Debug.Log("[IAPManager] - Product Purchase Failed");
		}
	}

	//---------------------------------
	protected void OnAndroidProductConsumed(BillingResult _result)
	{	
		// Get product and transaction info
		string _productId = _result.purchase.SKU;
		float _totalPaid = 0;
		string _currency = string.Empty;
		
		GoogleProductTemplate _product = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(_productId);
		if (_product != null)
		{
			_currency = _product.priceCurrencyCode;

			// priceAmountMicros is in millionths: "990000" parses to 990000 and divides to 0.99. A
			// failed parse leaves 0, as does an unknown product, which also leaves the currency
			// empty.
			bool _succeeded = float.TryParse(_product.priceAmountMicros, out _totalPaid);
			if (_succeeded)
				_totalPaid /= 1000000.0f;
			else
				Debug.LogError("[IAPManager] Error parsing Price string to float");
		}

		// Android passes the purchase JSON, signature and token as the three extra parameters.
		ProcessTransaction(_productId, _totalPaid, _currency, _result.purchase.originalJson, _result.purchase.signature, _result.purchase.token);
	}

	//---------------------------------
	protected void OnIOSProductPurchased (IOSStoreKitResponse _result)
	{
		SB_BuyYRDPack.UnlockYRDPackButtons();

		Debug.Log("[IAPManager] OnTransactionComplete: " + _result.productIdentifier);
		Debug.Log("[IAPManager] OnTransactionComplete: state: " + _result.state);
		// found out if this had worked
		switch (_result.state)
		{
			// Restored transactions are credited the same way as new purchases; deferred ones are
			// left alone and failed ones are only logged.
			case InAppPurchaseState.Purchased :
			case InAppPurchaseState.Restored :
				OnIOSProductConsumed(_result);
				break;

			case InAppPurchaseState.Deferred :
				// see http://docs.unity3d.com/ScriptReference/iOS.StoreKitEventListener-transactionDeferredEvent.html
				break;

			case InAppPurchaseState.Failed :
				Debug.Log("[IAPManager] Transaction failed with error, code: " + _result.error.code);
				Debug.Log("[IAPManager] Transaction failed with error, description: " + _result.error.description);
				break;
		}
	}

	//---------------------------------
	protected void OnIOSProductConsumed(IOSStoreKitResponse _result)
	{	
		// Get product and transaction info
		string _productId = _result.productIdentifier;
		float _totalPaid = 0;
		float _localPaid = 0;
		string _currency = string.Empty;
		
		IOSProductTemplate _product = IOSInAppPurchaseManager.instance.GetProductById(_productId);
		if (_product != null)
		{
			_currency = _product.currencyCode;

			// The localizedPrice parse result is not checked; a failure leaves 0, which is then
			// sent as the first extra parameter.
			float.TryParse(_product.localizedPrice, out _localPaid);

			bool _succeeded = float.TryParse(_product.price, out _totalPaid);
			if (_succeeded == false)
				Debug.LogError("[IAPManager] Error parsing Price string to float");
		}

		// The iOS extra parameters are the localized price as text, the receipt, and an empty
		// third value.
		ProcessTransaction(_productId, _totalPaid, _currency, _localPaid.ToString(), _result.receipt, string.Empty);
	}

	//---------------------------------
	protected void ProcessTransaction (string _productId, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "")
	{
		// Get YRCs reward from IAP
		int _yrc_reward = GameConfig.IAPGetReward(_productId);
		// Reward and lives bonus both come from GameConfig for the product ID; lives are added
		// only when the bonus is above zero.
		int _lives_bonus = GameConfig.IAPGetLiveBonus(_productId);
		
		// Add YRCs to balance and add lives if bonus
		Singleton<GameManager>.Instance.UserProfile.AddYRCash(_yrc_reward, _productId);
		if (_lives_bonus > 0)
			Singleton<GameManager>.Instance.UserProfile.AddLives(_lives_bonus, true);
		
		// Show confirmation
		UIScreenPopup.ShowPopupInformation("popup_getmoreyrc_confirmation_title", "popup_getmoreyrc_confirmation_content", "common_main_btn_ok");
		Singleton<UIController>.Instance.HideLoadingIcon();
		
		// Refresh quiver if necessery
		if(QuiverManager.Instance != null)
		{
			// The quiver display is refreshed only when a QuiverManager exists in the loaded
			// scene.
			QuiverManager.Instance.RefreshQuiverDisplay();
		}
		
		// Save transaction
		SaveTransaction(_yrc_reward, _totalPaid, _currency, _moreParam1, _moreParam2, _moreParam3);

		// Persist with analytics
		AnalyticsManager.SendIAPEvent (_productId, _yrc_reward, _totalPaid, _currency, _moreParam1, _moreParam2, _moreParam3);
	}

	//---------------------------------
	public void SaveTransaction(int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "")
	{
		// Records the transaction under UserBalance.ObjectId; _reward is the currency amount
		// granted, not the product ID.
		Singleton<GameManager>.Instance.ISCommunity.SaveBankTransaction(UserBalance.ObjectId, _reward, _totalPaid, _currency, _moreParam1, _moreParam2, _moreParam3);
	}
}
