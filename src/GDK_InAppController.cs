/*
 * Handles in-app purchases. It keeps inspector lists of consumable and non-consumable product
 * identifiers and asks the billing plugin for the configured products at startup. It then reacts
 * to the plugin's purchase and restore events. A verified purchase is matched by identifier
 * against both lists: non-consumables may trigger a permanent ad removal and show their message,
 * while consumables add their coin amount to the saved balance and save it. Restores handle
 * non-consumables only. The first instance persists across scenes, and UI code starts purchases
 * through BuyInAppProduct using an index into the settings product array.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using VoxelBusters.NativePlugins;

public class GDK_InAppController : MonoBehaviour
{
    /// <summary>
    /// Inspector entry for a product bought once; DisplayMessage is the alert body shown both when
    /// it is purchased and when it is restored.
    /// </summary>
    [System.Serializable]
    public class NonConsumeableItem
    {
        public string ItemIdentifier;
        [MultiLineProperty(3)]
        public string DisplayMessage;

        public NonConsumeableItem(string identifier)
        {
            ItemIdentifier = identifier;
        }
    }

    /// <summary>
    /// Inspector entry for a repeatable purchase; CoinsAmount is added to the saved coin balance
    /// each time a verified purchase matches ItemIdentifier.
    /// </summary>
    [System.Serializable]
    public class ConsumeableItem
    {
        public string ItemIdentifier;
        public int CoinsAmount;
        [MultiLineProperty(3)]
        public string DisplayMessage;

        public ConsumeableItem(string identifier)
        {
            ItemIdentifier = identifier;
        }
    }

    [VerticalGroup("InAppController", PaddingTop = 5)]
    [BoxGroup("InAppController/Non-Consumeable Items (Can be purchased only once)")]
    [SerializeField]
    private List<NonConsumeableItem> NonConsumeableItems = new List<NonConsumeableItem>();

    [BoxGroup("InAppController/Consumeable Items (Can be purchased multiple times)")]
    [SerializeField]
    private List<ConsumeableItem> ConsumeableItems = new List<ConsumeableItem>();

    public static GDK_InAppController Instance { get; private set; }

    /// <summary>
    /// Products read from the billing settings in Awake; BuyInAppProduct indexes this array, so an
    /// item id is a position in the settings product list, not in either inspector list.
    /// </summary>
    private BillingProduct[] m_products;
    /// <summary>
    /// Flips to true only on the first product reply that carries a non-null array.
    /// </summary>
    private bool m_productRequestFinished;

    /// <summary>
    /// Editor button that rebuilds both lists from the billing settings, splitting products by
    /// IsConsumable. The lists are cleared first, so any CoinsAmount or DisplayMessage already
    /// typed in is lost and must be entered again.
    /// </summary>
    [BoxGroup("InAppController/Get Identifiers", false)]
    [Button("Get Identifiers from NPSettings", ButtonSizes.Medium), GUIColor(0.133f, 0.655f, 0.941f, 1)]
    private void GetIdentifiers()
    {
        BillingProduct[] products = NPSettings.Billing.Products;

        if (NonConsumeableItems.Count > 0)
        {
            NonConsumeableItems.Clear();
            NonConsumeableItems.TrimExcess();
        }

        if (ConsumeableItems.Count > 0)
        {
            ConsumeableItems.Clear();
            ConsumeableItems.TrimExcess();
        }

        for (int i = 0; i < products.Length; i++)
        {
            if (products[i].IsConsumable)
            {
                ConsumeableItems.Add(new ConsumeableItem(products[i].ProductIdentifier));
            }
            else
            {
                NonConsumeableItems.Add(new NonConsumeableItem(products[i].ProductIdentifier));
            }
        }
    }

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later copy at once. The
    /// early return means only the surviving instance requests products from the store.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Preload current required data:
        m_products = NPSettings.Billing.Products;
        m_productRequestFinished = false;

        RequestBillingProducts(m_products);
    }

    /// <summary>
    /// Subscriptions follow the enabled state, so a disabled or destroyed controller stops
    /// receiving billing callbacks.
    /// </summary>
    void OnEnable()
    {
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishRequestForBillingProducts;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishProductPurchase;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }

    void OnDisable()
    {
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishRequestForBillingProducts;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishProductPurchase;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    /// <summary>
    /// The error string is ignored; a null product array leaves the flag false.
    /// </summary>
    private void OnDidFinishRequestForBillingProducts(BillingProduct[] _products, string _error)
    {
        if (_products != null && !m_productRequestFinished)
        {
            m_productRequestFinished = true;
        }
    }

    /// <summary>
    /// Only transactions whose verification succeeded are acted on; unverified ones are dropped
    /// without any alert.
    /// </summary>
    private void OnDidFinishProductPurchase(BillingTransaction _transaction)
    {
        if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
        {
            if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
            {
                // Unlock Non-Consumeables:
                if (NonConsumeableItems.Count > 0)
                {
                    for (int i = 0; i < NonConsumeableItems.Count; i++)
                    {
                        // Every list entry with a matching identifier is handled, so an identifier
                        // listed twice runs its effect and alert twice.
                        if (_transaction.ProductIdentifier.Equals(NonConsumeableItems[i].ItemIdentifier))
                        {
                            // The ad-removal product is the only non-consumable with a side effect
                            // here; any other match just shows its message and sound.
                            switch (NonConsumeableItems[i].ItemIdentifier)
                            {
                                case "ultimate_fortnite_battle_royale_removeads":
                                    AdsManager.PermenantRemoveAds();
                                    break;
                            }

                            NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", NonConsumeableItems[i].DisplayMessage, "Ok", null);

                            if (GameManager.Instance.IsSFXControllerAvailable())
                                GDK_SFXController.Instance.PlaySingleSFX(SoundType.CurrencyItemPurchase);
                        }
                    }
                }

                // Update player account with coins:
                if (ConsumeableItems.Count > 0)
                {
                    // Each match credits coins and saves immediately. For example, a balance of
                    // 1200 with a CoinsAmount of 500 becomes 1700 and is written before the alert
                    // shows.
                    for (int n = 0; n < ConsumeableItems.Count; n++)
                    {
                        if (_transaction.ProductIdentifier.Equals(ConsumeableItems[n].ItemIdentifier))
                        {
                            SaveData.Instance.Coins += ConsumeableItems[n].CoinsAmount;
                            GDK_SaveLoad.SaveProgress();
                            NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", ConsumeableItems[n].DisplayMessage, "Ok", null);

                            if (GameManager.Instance.IsSFXControllerAvailable())
                                GDK_SFXController.Instance.PlaySingleSFX(SoundType.CurrencyItemPurchase);
                        }
                    }
                }
            }
            else if (_transaction.TransactionState == eBillingTransactionState.FAILED)
            {
                // Only FAILED gets an alert; a verified transaction in any state other than
                // PURCHASED or FAILED produces no feedback.
                NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "Unable to purchase item at this time, please try again later.", "Ok", null);
            }
        }
    }

    /// <summary>
    /// Re-applies non-consumables after a restore. A non-null error shows nothing, and an empty
    /// list with no error tells the player nothing was purchased. Consumables are not credited
    /// again here, so coins are only granted on the original purchase.
    /// </summary>
    private void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        if (_error == null)
        {
            if (_transactions.Length > 0)
            {
                for (int i = 0; i < _transactions.Length; i++)
                {
                    // Unverified restored transactions are skipped, and each verified one is
                    // compared against every non-consumable entry.
                    if (_transactions[i].VerificationState == eBillingTransactionVerificationState.SUCCESS)
                    {
                        if (NonConsumeableItems.Count > 0)
                        {
                            for (int n = 0; n < NonConsumeableItems.Count; n++)
                            {
                                if (_transactions[i].ProductIdentifier.Equals(NonConsumeableItems[n].ItemIdentifier))
                                {
                                    switch (NonConsumeableItems[n].ItemIdentifier)
                                    {
                                        case "ultimate_fortnite_battle_royale_removeads":
                                            AdsManager.PermenantRemoveAds();
                                            break;
                                    }

                                    NPBinding.UI.ShowAlertDialogWithSingleButton("Item Restored", NonConsumeableItems[n].DisplayMessage, "Ok", null);

                                    if (GameManager.Instance.IsSFXControllerAvailable())
                                        GDK_SFXController.Instance.PlaySingleSFX(SoundType.CurrencyItemPurchase);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton("Restored Failed", "You have not purchased any items.", "Ok", null);
            }
        }
    }

    /// <summary>
    /// id must lie between 0 and m_products.Length - 1, because it indexes the settings array
    /// directly.
    /// </summary>
    private BillingProduct GetCurrentProduct(int id)
    {
        return m_products[id];
    }

    private void BuyProduct(BillingProduct _product)
    {
        NPBinding.Billing.BuyProduct(_product);
    }

    private void RequestBillingProducts(BillingProduct[] _products)
    {
        NPBinding.Billing.RequestForBillingProducts(_products);
    }

    private bool IsProductPurchased(BillingProduct _product)
    {
        return NPBinding.Billing.IsProductPurchased(_product);
    }

    /// <summary>
    /// Entry point for UI buttons. The result arrives later through OnDidFinishProductPurchase, not
    /// as a return value.
    /// </summary>
    public void BuyInAppProduct(int item_id)
    {
        BuyProduct(GetCurrentProduct(item_id));
    }

    /// <summary>
    /// Results arrive asynchronously through OnDidFinishRestoringPurchases.
    /// </summary>
    public void RestorePurchases()
    {
        NPBinding.Billing.RestorePurchases();
    }
}
