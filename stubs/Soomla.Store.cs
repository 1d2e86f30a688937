// Stand-in for the Soomla store SDK (Soomla.Store): a small working virtual economy. Balances and
// the equipped goods are kept in PlayerPrefs; market purchases go to a billing stand-in that
// answers unpaid unless a test switches Billing.Pays on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCategory[] GetCategories();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public abstract class VirtualItem
    {
        public string Name;
        public string Description;
        public string ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }

        public string ID { get { return ItemId; } }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType
    {
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;

        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;

        public string MarketPriceAndCurrency { get { return "$" + Price.ToString("0.00", CultureInfo.InvariantCulture); } }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem { ProductId = productId, Price = price };
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>
    /// Owned at most once.
    /// </summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class EquippableVG : LifetimeVG
    {
        public enum EquippingModel { LOCAL, CATEGORY, GLOBAL }

        public EquippingModel Equipping;

        public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            Equipping = equippingModel;
        }
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;

        public VirtualCategory(string name, List<string> goodItemIds)
        {
            Name = name;
            GoodItemIds = goodItemIds;
        }
    }

    public static class StoreInfo
    {
        public static List<VirtualGood> Goods = new List<VirtualGood>();
        public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
        internal static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
        internal static List<VirtualCategory> Categories = new List<VirtualCategory>();

        internal static void Load(IStoreAssets assets)
        {
            Goods = assets.GetGoods().ToList();
            CurrencyPacks = assets.GetCurrencyPacks().ToList();
            Currencies = assets.GetCurrencies().ToList();
            Categories = assets.GetCategories().ToList();
        }

        internal static VirtualItem Find(string itemId)
        {
            return Goods.Cast<VirtualItem>().Concat(Currencies).Concat(CurrencyPacks).FirstOrDefault(i => i.ItemId == itemId);
        }
    }

    public static class StoreEvents
    {
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action OnSoomlaStoreInitialized;
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static bool Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Load(storeAssets);
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
            return true;
        }

        public static void StartIabServiceInBg() { }

        public static void StopIabServiceInBg() { }
    }

    /// <summary>
    /// The market's billing: it answers unpaid, unless a test's own call sets Pays.
    /// </summary>
    public static class Billing
    {
        public static bool Pays;
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt("soomla_balance_" + itemId);
        }

        public static void GiveItem(string itemId, int amount)
        {
            int balance = GetItemBalance(itemId) + amount;
            PlayerPrefs.SetInt("soomla_balance_" + itemId, balance);
            if (StoreInfo.Find(itemId) is VirtualCurrency currency)
            {
                StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, balance, amount);
            }
        }

        public static bool CanAfford(string itemId)
        {
            return !(((PurchasableVirtualItem)StoreInfo.Find(itemId)).PurchaseType is PurchaseWithVirtualItem price)
                || GetItemBalance(price.TargetItemId) >= price.Amount;
        }

        public static void BuyItem(string itemId)
        {
            var item = (PurchasableVirtualItem)StoreInfo.Find(itemId);
            if (item.PurchaseType is PurchaseWithMarket market)
            {
                Console.WriteLine("Billing " + market.MarketItem.ProductId + " " + market.MarketItem.MarketPriceAndCurrency + (Billing.Pays ? " paid" : " unpaid"));
                if (!Billing.Pays) return;
                Give(item);
                StoreEvents.OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
            }
            else
            {
                if (!CanAfford(itemId))
                {
                    Console.WriteLine("StoreInventory.BuyItem " + itemId + ": not enough");
                    return;
                }
                var price = (PurchaseWithVirtualItem)item.PurchaseType;
                GiveItem(price.TargetItemId, -price.Amount);
                Give(item);
            }
            StoreEvents.OnItemPurchased?.Invoke(item, "");
        }

        static void Give(PurchasableVirtualItem item)
        {
            if (item is LifetimeVG && GetItemBalance(item.ItemId) > 0) return;
            GiveItem(item.ItemId, 1);
        }

        public static bool IsVirtualGoodEquipped(string goodItemId)
        {
            return PlayerPrefs.GetInt("soomla_equipped_" + goodItemId) == 1;
        }

        public static void EquipVirtualGood(string goodItemId)
        {
            var good = (EquippableVG)StoreInfo.Find(goodItemId);
            if (GetItemBalance(goodItemId) <= 0) return;
            VirtualCategory category = StoreInfo.Categories.FirstOrDefault(c => c.GoodItemIds.Contains(goodItemId));
            if (good.Equipping == EquippableVG.EquippingModel.CATEGORY && category != null)
            {
                category.GoodItemIds.ForEach(id => PlayerPrefs.SetInt("soomla_equipped_" + id, 0));
            }
            PlayerPrefs.SetInt("soomla_equipped_" + goodItemId, 1);
            StoreEvents.OnGoodEquipped?.Invoke(good);
        }

        public static void RefreshLocalInventory() { }
    }
}
