/*
 * Runs a persistent in-game store that fills item buttons from two inspector lists and handles two
 * kinds of purchase. For items bought with in-game currency, a click checks the balance, records
 * the item in pending fields and shows a native confirmation dialog. Choosing "Purchase" then
 * deducts coins, plays a sound, saves progress and shows a confirmation. Real-money currency items
 * pass their product index to GDK_InAppController. An editor button rebuilds the currency list
 * from the consumable products in the Native Plugins billing settings. Opening the store can
 * freeze time, and closing it always sets the time scale back to 1.
 */
using NPSettings = VoxelBusters.NativePlugins.NPSettings;
using BillingProduct = VoxelBusters.NativePlugins.BillingProduct;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using UnityEngine.UI;
using UnityEngine;
using System;
using Sirenix.OdinInspector;

public class GDK_StoreManager: MonoBehaviour
{
    #region veriables
    [VerticalGroup("UI", PaddingTop = 5)]
    [FoldoutGroup("UI/UI Panels")] [SerializeField] GameObject StorePanel;
    [FoldoutGroup("UI/UI Panels")] [SerializeField] Text Coins;

    /// <summary>
    /// These fields carry one virtual purchase from the button click through the asynchronous
    /// dialog callback. QueuePurchaseVirtualItem sets pendingID, ShowItemPurchasePrompt sets the
    /// other two, and a null pendingIdentifier means nothing is waiting for confirmation.
    /// </summary>
    int pendingID;
    string pendingIdentifier;
    CurrencyTypes pendingCurrency;

    [System.Serializable]
    public class VirtualItem
    {
        public string Name;
        [MultiLineProperty(3)]
        public string Description;
        public string Identifier;
        public CurrencyTypes Currency;
        public int Price;
        public Sprite Icon;
        public Button ItemButton;
    }

    [VerticalGroup("StoreManager-Virtual", PaddingTop = 5)]
    [FoldoutGroup("StoreManager-Virtual/Virtual Items (Purchases with In-Game currency)")]
     [SerializeField] List<VirtualItem> VirtualItems = new List<VirtualItem>();

    [System.Serializable]
    public class CurrencyItem
    {
        public string Name;
        /// <summary>
        /// Position in NPSettings.Billing.Products, not in CurrencyItems. Non-consumables are
        /// skipped, so the two can differ: with products [non-consumable A, consumable B], B gets
        /// Index 1 but sits at list position 0.
        /// </summary>
        [ReadOnly]
        public int Index;
        [MultiLineProperty(3)]
        public string Description;
        public string Identifier;
        public string Price;
        public CurrencyTypes CurrencyType;
        public int AmountToGive;
        public Sprite Icon;
        public Button ItemButton;

        public CurrencyItem(string name, int index, string description, string identifier)
        {
            Name = name;
            Index = index;
            Description = description;
            Identifier = identifier;
        }
    }

    [VerticalGroup("StoreManager-Currency", PaddingTop = 5)]
    [FoldoutGroup("StoreManager-Currency/Currency Items (Purchases with Real World currency)")]
    [SerializeField] List<CurrencyItem> CurrencyItems = new List<CurrencyItem>();

    #region Singleton
    public static GDK_StoreManager Instance { get; private set; }
    #endregion

    [FoldoutGroup("StoreManager-Currency/Currency Items (Purchases with Real World currency)")]
    [BoxGroup("StoreManager-Currency/Currency Items (Purchases with Real World currency)/Get Identifiers", false)]
    [Button("Get Currency Items from NPSettings", ButtonSizes.Medium)]
    [GUIColor(0.133f, 0.655f, 0.941f)]
    void GetIdentifiers()
    {
        BillingProduct[] _products = NPSettings.Billing.Products;

        // The list is emptied before it is rebuilt, so running the button again adds no
        // duplicates, but values typed into existing entries are lost.
        if(CurrencyItems.Count > 0)
        {
            CurrencyItems.Clear();
            CurrencyItems.TrimExcess();
        }

        for (int i = 0; i < _products.Length; i++)
        {
            if (_products[i].IsConsumable)
            {
                // Only name, index, description and identifier come from the billing settings.
                // Price, currency type, amount, icon and button must be filled in the inspector
                // afterwards.
                CurrencyItems.Add(new CurrencyItem(_products[i].Name, i, _products[i].Description, _products[i].ProductIdentifier));
            }
        }
    }
    #endregion

    #region Unity Methods

    private void Awake()
    {
        // To cache a stand-alone/first StoreManager if we enter the scene from somewhere else.
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this.gameObject);
        // Only the surviving instance reaches this, so button listeners are added once per run.
        InitializeStore();
    }

    #endregion
    #region Store Functions

    private void InitializeStore()
    {
        StorePanel.SetActive(false);

        // Each item button needs child objects named "Name", "Price" and "Icon" with Text, Text
        // and Image components. Transform.Find returns null for a missing child, which makes the
        // lookup throw.
        for (int i = 0; i < VirtualItems.Count; i++)
        {
            VirtualItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = VirtualItems[i].Name;
            VirtualItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = VirtualItems[i].Price.ToString();
            VirtualItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = VirtualItems[i].Icon;

            // Each lambda gets its own copy of the index; capturing i directly would hand every
            // button the final loop value.
            int item_id = i;
            VirtualItems[i].ItemButton.onClick.AddListener(() => QueuePurchaseVirtualItem(item_id));
        }

        for (int i = 0; i < CurrencyItems.Count; i++)
        {
            CurrencyItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = CurrencyItems[i].Name;
            CurrencyItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = CurrencyItems[i].Price;
            CurrencyItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = CurrencyItems[i].Icon;

            // Currency buttons pass the billing-product index rather than the list position, since
            // that index is what BuyInAppProduct receives.
            int item_id = CurrencyItems[i].Index;
            CurrencyItems[i].ItemButton.onClick.AddListener(() => PurchaseCurrencyItem(item_id));
        }
    }

    public void QueuePurchaseVirtualItem(int id)
    {
        if (CurrencyCheck(VirtualItems[id].Price, VirtualItems[id].Currency))
        {
            pendingID = id;
            ShowItemPurchasePrompt(VirtualItems[id].Name, VirtualItems[id].Price.ToString(), VirtualItems[id].Identifier, VirtualItems[id].Currency);
        }
        else
        {
            // The message names the currency by its enum name.
            NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You don't have enough " + VirtualItems[id].Currency + ".", "Ok", null);
        }
    }

    void PurchaseVirtualItem()
    {
        // A null identifier means the purchase was cancelled or never queued, so nothing is
        // charged.
        if(pendingIdentifier != null)
        {
            // Only Coin has a deduction, so items priced in any other currency cost nothing here.
            switch (pendingCurrency)
            {
                case CurrencyTypes.Coin:
                    SaveData.Instance.Coins -= VirtualItems[pendingID].Price;
                    break;
                default:
                    break;
            }
            // Item-specific effects are chosen by identifier. Only "onehundred_bullets" has a
            // case, and it only logs.
            switch (pendingIdentifier)
            {
                case "onehundred_bullets":
                    Debug.Log("One Hundred Bullets");
                    break;
            }
            if (GameManager.Instance.IsSFXControllerAvailable()) { GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased); }
            // Saving after the deduction keeps the new coin balance.
            GDK_SaveLoad.SaveProgress();
            NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", VirtualItems[pendingID].Name + " Added to Your Inventory !", "Ok", null);
        }
    }

    void PurchaseCurrencyItem(int ID)
    {
        GDK_InAppController.Instance.BuyInAppProduct(ID);
    }

    void ShowItemPurchasePrompt(string itemName, string itemPrice, string identifier, CurrencyTypes currency)
    {
        // The identifier and currency are stored for the dialog callback. The pressed button's
        // title comes back later through ConfirmItemPurchase.
        pendingIdentifier = identifier;
        pendingCurrency = currency;

        string title = "Confirm your purchase";
        string body = "Do you want to buy " + itemName + " for " + itemPrice + " " + currency.ToString() + "?";
        string[] buttons = { "Purchase", "Cancel" };

        NPBinding.UI.ShowAlertDialogWithMultipleButtons(title, body, buttons, this.ConfirmItemPurchase);
    }

    void ConfirmItemPurchase(string _buttonPressed)
    {
        // The comparison is against button titles, so these strings must match the array built in
        // ShowItemPurchasePrompt.
        if (_buttonPressed == "Purchase")
        {
            PurchaseVirtualItem();
        }
        else if (_buttonPressed == "Cancel")
        {
            pendingID = 0;
            pendingIdentifier = null;
            return;
        }
    }

    /// <summary>
    /// Only Coin can pass. Example: with 100 coins, a price of 100 returns true and 101 returns
    /// false; any other currency returns false.
    /// </summary>
    bool CurrencyCheck(int amount, CurrencyTypes currency)
    {
        switch (currency)
        {
            case CurrencyTypes.Coin:
                if(SaveData.Instance.Coins >= amount) { return true; }
                return false;
        }
        return false;
    }
    #endregion

    #region UI Functions 

    public void OpenStore(bool StopTime = false)
    {
        StorePanel.SetActive(true);
        ButtonPressed();

        if (StopTime)
        {
            // A time scale of 0 freezes scaled time. CloseStore always sets it back to 1, whatever
            // it was before the store opened.
            Time.timeScale = 0f;
        }
    }

    public void CloseStore()
    {
        StorePanel.SetActive(false);
        Time.timeScale = 1f;
        ButtonPressed();
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable()) { GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed); }
    }

    #endregion

}
