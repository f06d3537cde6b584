/*
 * Connects Unity IAP to realm unlocks. Start initializes purchasing once and registers every
 * product ID that MarketPlaceManager lists. The store answers through OnInitialized, which keeps
 * the controller and extension provider in static fields shared by all instances and fills the
 * price map. BuyRealm turns a realm into a product ID and starts a purchase. The result comes back
 * through ProcessPurchase, which unlocks the realm, shows a popup, raises PurchaseCompleted and
 * notifies RealmSelectManager. Until OnInitialized has run, buying and restoring only log and
 * return.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IapManager : CalletorSingleton<IapManager>, IStoreListener
{
	/// <summary>
	/// Static, so a controller obtained once stays usable from any later instance; only
	/// OnInitialized assigns it, and both Start and IsInitialized read it.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	private bool mIsRestoringPurchases = false;
	/// <summary>
	/// Raised from HandlePurchase with empty args after every recognized purchase, including ones
	/// the store delivers again during a restore.
	/// </summary>
	public System.EventHandler PurchaseCompleted;
	Dictionary<string, string> mPriceDictionary = new Dictionary<string, string>();
	/// <summary>
	/// Returns the current dictionary object; RefreshPriceDictionary swaps in a new one, so a
	/// reference kept from before a refresh does not see later prices.
	/// </summary>
	public Dictionary<string, string> PriceMapping
	{
		get
		{
			return mPriceDictionary;
		}
	}
	/// <summary>
	/// Outcome of the latest restore, written in the restore callback just before it is passed to
	/// the popup.
	/// </summary>
	private RestorePurchasesPopup.eRestorePurchaseState mRestorePurchaseState;
        
	// Use this for initialization
	void Start ()
	{
		// Skips initialization when a controller already exists from an earlier instance, since
		// the field is static.
		if (m_StoreController == null)
			InitializePurchasing();
	}

	public void InitializePurchasing ()
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		var productIds = new List<string>(CalletorSingleton<MarketPlaceManager>.Get.ProductsId());
		foreach (string productId in productIds)
		{
			// Every ID is registered as non-consumable, so the store keeps ownership on the
			// account and a restore can deliver it again.
			builder.AddProduct(productId, ProductType.NonConsumable);
		}
		// Initialization is asynchronous: the result comes back later through OnInitialized or
		// OnInitializeFailed, and until then IsInitialized stays false.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
		
	/// <summary>
	/// The realm's enum name must equal the Name of the first catalogue entry of some product,
	/// otherwise GetRealmId yields null.
	/// </summary>
	public void BuyRealm (RealmID realmID)
	{
		BuyProductID(CalletorSingleton<MarketPlaceManager>.Get.GetRealmId(realmID));
	}

	private void BuyProductID (string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);
			// A missing or unavailable product only logs; the caller gets no callback or return
			// value saying the purchase did not start.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// Returns at once; the outcome arrives later through ProcessPurchase or
				// OnPurchaseFailed.
				m_StoreController.InitiatePurchase (product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases ()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restoring is only attempted on iPhone and macOS players, through the Apple extension;
		// every other platform just logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			mIsRestoringPurchases = true;
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Restored products arrive one by one through ProcessPurchase; this callback only
			// reports whether the restore as a whole succeeded, and shows the restore popup with
			// that state.
			apple.RestoreTransactions(delegate (bool result) {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				if (result)
				{
					mRestorePurchaseState = RestorePurchasesPopup.eRestorePurchaseState.Success;
				}
				else
				{
					mRestorePurchaseState = RestorePurchasesPopup.eRestorePurchaseState.Fail;
				}

				var popup = CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().RestorePurchasesPopup;
				popup.UpdateText(mRestorePurchaseState);
				popup.Show();
			});
		}
		else
		{
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
        
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		RefreshPriceDictionary();
	}
        
        
	/// <summary>
	/// Failure is only logged; the static controller stays null, so a later Start on another
	/// instance tries again.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
        
        
	/// <summary>
	/// Compares the purchased ID ordinally against the product ID of each of three realms in turn;
	/// a match unlocks that realm in save data before HandlePurchase runs. Complete is returned in
	/// every case, unrecognized IDs included, so the store treats each delivery as finished.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
           
		var productId = args.purchasedProduct.definition.id;
		if (string.Equals(productId, CalletorSingleton<MarketPlaceManager>.Get.GetRealmId(RealmID.Belle), System.StringComparison.Ordinal))
		{
			CalletorSingleton<UserSaveDataManager>.Get.UnlockRealm(RealmID.Belle);
			HandlePurchase(productId, RealmID.Belle);
		}
		else if (string.Equals(args.purchasedProduct.definition.id, CalletorSingleton<MarketPlaceManager>.Get.GetRealmId(RealmID.Frozen), System.StringComparison.Ordinal))
		{
			CalletorSingleton<UserSaveDataManager>.Get.UnlockRealm(RealmID.Frozen);
			HandlePurchase(productId, RealmID.Frozen);
		}
		else if (string.Equals(args.purchasedProduct.definition.id, CalletorSingleton<MarketPlaceManager>.Get.GetRealmId(RealmID.WreckItRalph), System.StringComparison.Ordinal))
		{
			CalletorSingleton<UserSaveDataManager>.Get.UnlockRealm(RealmID.WreckItRalph);
			HandlePurchase(productId, RealmID.WreckItRalph);
		}
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Runs the follow-up for a recognized purchase; ProcessPurchase has already saved the unlock
	/// itself.
	/// </summary>
	void HandlePurchase(string purchaseID, RealmID realm)
	{
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", purchaseID));

		// If we are in parents corner, show the popup, if not its because we have just restored purchases
		if (CalletorSingleton<ParentsCornerManager>.Get != null && CalletorSingleton<GameContextManager>.Get.CurrentContextId == GameContextId.RealmSelect)
		{
			// Only two realms have an unlock popup; any other realm falls to the default branch
			// and only logs.
			switch (realm)
			{
			case RealmID.Belle:
				CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().BelleRealmUnlockedPopup.Show();
				break;
			case RealmID.Frozen:
				CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().FrozenRealmUnlockedPopup.Show();
				break;
			default:
				Debug.Log("RealmUnlockPopup - NotImplemented for realm + " + realm);
				break;
			}
		}

		// Null when nothing has subscribed, so the event is only raised when there is a handler.
		if (PurchaseCompleted != null)
		{
			PurchaseCompleted(this, System.EventArgs.Empty);
		}

		// You could be selecting the realm,  in the realm select menu
		if (CalletorSingleton<RealmSelectManager>.Get != null)
		{
			CalletorSingleton<RealmSelectManager>.Get.OnRealmPurchased();
		}
	}

	void HandleRestorePurchase()
	{
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
	}

	/// <summary>
	/// Rebuilds the ID-to-price map from the store's product list and keeps only products available
	/// to purchase, so a lookup for an unavailable ID finds no key. It reads m_StoreController
	/// directly, so it must run only after OnInitialized, which calls it.
	/// </summary>
	public void RefreshPriceDictionary()
	{
		mPriceDictionary = new Dictionary<string, string>();
		Debug.Log("The price dictionary lenght is " + mPriceDictionary.Count);
		foreach (Product product in m_StoreController.products.all)
		{
			if (product.availableToPurchase)
			{
				// Indexer assignment, so a repeated ID overwrites the earlier price instead of
				// throwing.
				mPriceDictionary[product.definition.id] = product.metadata.localizedPriceString;
				Debug.Log("the item " + product.definition.id + "is available to purchase");
				Debug.Log("the localiced price is " + mPriceDictionary[product.definition.id]);
			}
		}
	}
}
