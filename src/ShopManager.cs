/*
 * Builds the shop grid of virtual goods and keeps it in step with the Soomla store. Start applies
 * the saved quality and smoke settings, subscribes to store events, and builds the grid either at
 * once or when the store reports it is initialized. Each tile is stored in itemsObjects by item
 * id. Purchase, balance and equip events then hide the prices of owned items, refresh the money
 * label and recolor the equipped marker. OnBuy equips an owned good or starts a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Soomla.Store;

public class ShopManager : MonoBehaviour
{
    public Text moneyText;
    public GameObject itemGO;
    public GridLayoutGroup grid;
    public ScrollRect scrollRect;

    private Dictionary<string, Sprite> itemsTextures;
    private Dictionary<string, GameObject> itemsObjects = new Dictionary<string, GameObject>();
    private Dictionary<string, bool> itemsAffordability;
    private Vector3 autoLocalScale;
    private GameObject equipped;

    // Colors
    public Color unEquippedColor;
    public Color equippedColor;

    // Use this for initialization  
    void Start()
    {
        // Shadows default to off, which selects the Fastest quality level.
        if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.ShadowsEnabled, 0) == 1)
        {
            QualitySettings.SetQualityLevel((int)QualityLevel.Simple);
        }
        else
        {
            QualitySettings.SetQualityLevel((int)QualityLevel.Fastest);
        }

        // Smoke defaults to on. When on, a Smoke prefab is attached to the Player-tagged object at
        // zero offset. When off, any existing Smoke-tagged objects are destroyed.
        if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.SmokeEnabled, 1) == 1)
        {
            GameObject smoke = Instantiate(Resources.Load<GameObject>("Prefabs/Smoke"));
            smoke.transform.parent = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            smoke.transform.localPosition = Vector3.zero;
            smoke.transform.localRotation = Quaternion.identity;
        } else
        {
            GameObject[] smoke = GameObject.FindGameObjectsWithTag("Smoke");
            foreach( GameObject go in smoke)
            {
                Destroy(go);
            }
        }

        autoLocalScale = new Vector3(1.0f, 1.0f, 1.0f);
        // These handlers stay subscribed until OnDestroy removes them.
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodEquipped += onGoodEquipped;
        // If the store is not ready, the grid is built later by onSoomlaStoreInitialized;
        // otherwise it is built now.
        if (!SoomlaStore.Initialized)
        {
            // You MUST initialize the SoomlaStore object before making ANY calls to it!
            // ===========================
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            SoomlaStore.Initialize(new IStore());
        }
        else
        {
            Initialize();
        }

        try
        {
            // Any exception from starting the billing service is ignored so the shop still opens.
            SoomlaStore.StartIabServiceInBg();
        }
        catch (Exception)
        {
        }

        UpdateUI();
        CheckItemsAvailability();

        // A grid that is built later from the init event is marked there instead.
        string currentEquipped = Utilities.GetCurrentEquipped();
        if (itemsObjects.ContainsKey(currentEquipped))
        {
            EquipItem(currentEquipped);
        }
    }

    void EquipItem(string itemId)
    {
        GameObject equippedObject = itemsObjects[itemId];
        // This relies on the item prefab's child order: the fifth Image found by
        // GetComponentsInChildren is tinted as the equipped marker.
        equippedObject.GetComponentsInChildren<Image>()[4].color = equippedColor;
    }

    public void onGoodEquipped(EquippableVG good)
    {
        // All owned items are reset to the unequipped color first, so only the new good stays
        // marked.
        UnEquipItem();

        EquipItem(good.ItemId);
    }

    void UnEquipItem()
    {
        if (itemsAffordability != null)
        {
            List<string> items = new List<string>(itemsAffordability.Keys);
            foreach (var e in items)
            {
                // no_ads is owned like any other good but is never equipped, so its tile is left
                // alone.
                if (CheckIsBought(e) && !e.Equals("no_ads"))
                {
                    GameObject lastEquipped = itemsObjects[e];
                    lastEquipped.GetComponentsInChildren<Image>()[4].color = unEquippedColor;
                }
            }
        }
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        CheckItemsAvailability();
        // Buying no_ads removes the banner at once.
        if ( pvi.ID.Equals("no_ads") || pvi.ItemId.Equals("no_ads") )
        {
            Heyzap.HZBannerAd.Hide();
            Heyzap.HZBannerAd.Destroy();
        }
    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        CheckItemsAvailability();
        UpdateUI();
        // Skin achievements are checked against the new count of bought skins and sent right away.
        SocialManager.instance.CheckSkinAchievements(Utilities.GetBoughtSkinsCount());
        SocialManager.instance.FlushAchievements();
    }

    private void UpdateUI()
    {
        moneyText.text = "" + StoreInventory.GetItemBalance(IStore.GOLD_RHOMBUS_CURRENCY_ITEM_ID);
    }

    public void onSoomlaStoreInitialized()
    {
        Initialize();
        CheckItemsAvailability();
        // EquipItem looks up itemsObjects, so it only works after Initialize has filled the grid.
        EquipItem(Utilities.GetCurrentEquipped());
    }

    private void CheckItemsAvailability()
    {
        if (itemsAffordability != null)
        {
            // We do this in a helper list to avoid modifying the iterator of the dictionary.
            List<string> items = new List<string>(itemsAffordability.Keys);
            foreach (var e in items)
            {
                itemsAffordability[e] = StoreInventory.CanAfford(e);
                bool isBought = CheckIsBought(e);
                // For owned goods, the price text, the Image at index 3 and the first Text of the
                // tile are hidden.
                if ( isBought )
                {
                    itemsObjects[e].GetComponentsInChildren<Text>()[1].enabled = false;
                    itemsObjects[e].GetComponentsInChildren<Image>()[3].enabled = false;
                    itemsObjects[e].GetComponentsInChildren<Text>()[0].enabled = false;
                }
            }
        }
    }

    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        CheckItemsAvailability();
        UpdateUI();
    }

    private bool CheckIsBought(String key)
    {
        // Any balance above zero counts as owned.
        return StoreInventory.GetItemBalance(key) > 0;
    }

    private void Initialize()
    {
        // Textures must be loaded before AddItem runs, because AddItem reads itemsTextures for
        // each tile.
        SetupItemsTextures();
        SetupItemsAffordability();

        List<VirtualGood> vg = StoreInfo.Goods;
        // Goods are ordered with CompareByPrice so tiles are added cheapest first.
        vg.Sort(CompareByPrice);
     
        foreach (var v in vg)
        {
            AddItem(v);
        }
    }

    private void SetupItemsTextures()
    {
        itemsTextures = new Dictionary<string, Sprite>();

        /* Goods */
        foreach (var v in StoreInfo.Goods)
        {
            // Sprites are loaded from Resources/Sprites/Player/ by item id; a missing file gives a
            // null sprite.
            itemsTextures[v.ItemId] = Resources.Load<Sprite>("Sprites/Player/" + v.ItemId);            
        }


        /* Currency Packs */
        foreach (var c in StoreInfo.CurrencyPacks)
        {
            itemsTextures[c.ItemId] = Resources.Load<Sprite>("Sprites/Player/" + c.ItemId);
        }

    }

    private void SetupItemsAffordability()
    {
        itemsAffordability = new Dictionary<string, bool>();
        foreach (var v in StoreInfo.Goods)
        {
            itemsAffordability.Add(v.ID, StoreInventory.CanAfford(v.ID));
        }
    }

    private void AddItem(VirtualGood item)
    {
        GameObject go = Instantiate(itemGO);
        go.transform.SetParent(grid.transform);
        go.transform.localScale = autoLocalScale;
        go.transform.localPosition = Vector3.zero;

        go.GetComponent<ItemObject>().item = item;

        go.GetComponentsInChildren<Text>()[2].text = item.Name;
        go.GetComponentsInChildren<Image>()[2].sprite = itemsTextures[item.ItemId];

        bool isBought = CheckIsBought(item.ItemId);

        // Owned goods show no price. no_ads shows its localized market price in a larger font, and
        // all other goods show the result of GetPrice.
        if ( isBought )
        {
            go.GetComponentsInChildren<Text>()[1].enabled = false;
        }
        else if (item.ItemId.Equals("no_ads"))
        {
            go.GetComponentsInChildren<Text>()[1].fontSize = 34;
            go.GetComponentsInChildren<Text>()[1].text = ((PurchaseWithMarket)item.PurchaseType).MarketItem.MarketPriceAndCurrency;
        }
        else
        {
            go.GetComponentsInChildren<Text>()[1].text = GetPrice(item);
        }


        // The scroll view is moved back to its left end after each tile is added.
        scrollRect.horizontalNormalizedPosition = 0.0f;

        // Tiles are keyed by ItemId, which is the key that EquipItem, UnEquipItem and
        // CheckItemsAvailability use.
        itemsObjects[item.ItemId] = go;
    }

    public void OnBuy(VirtualGood item, GameObject gameObject)
    {
        // Tapping an owned good equips it, except for no_ads, which does nothing. Tapping an
        // unowned good starts a purchase.
        if (CheckIsBought(item.ItemId))
        {
            if (!item.ItemId.Equals("no_ads"))
            {
                StoreInventory.EquipVirtualGood(item.ItemId);
            }
        }
        else
        {
            StoreInventory.BuyItem(item.ItemId);
        }
    }

    private string GetPrice(VirtualGood item)
    {
        // Virtual-currency goods show the plain amount, for example 150. Market goods show the
        // price with two decimals, for example 0.99 or 2.00.
        if (item.PurchaseType is PurchaseWithVirtualItem)
        {
            return ((PurchaseWithVirtualItem)item.PurchaseType).Amount.ToString();
        }
        else
        {
            return ((PurchaseWithMarket)item.PurchaseType).MarketItem.Price.ToString("0.00");
        }

    }

    void OnDestroy()
    {
        // Clean up
        SoomlaStore.StopIabServiceInBg();
        StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        StoreEvents.OnItemPurchased -= onItemPurchased;
        StoreEvents.OnGoodEquipped -= onGoodEquipped;
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
    }

    private int CompareByPrice(VirtualGood c1, VirtualGood c2)
    {
        // Sorting uses the displayed price parsed back to a number. For example, a market item at
        // 0.99 comes before a good costing 150 virtual units.
        return (double.Parse(GetPrice(c1)) < double.Parse(GetPrice(c2))) ? -1 : 1;
    }
}
