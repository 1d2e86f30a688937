using UnityEngine;
using Soomla.Store;

public static class Utilities
{
    public static Color GetRandomColor()
    {
        return new Color(Random.value, Random.value, Random.value, 1);
    }

    /// <summary>
    /// The equipped skin, or red when none is equipped yet.
    /// </summary>
    public static string GetCurrentEquipped()
    {
        foreach (VirtualGood good in new IStore().GetGoods())
        {
            if (good is EquippableVG && StoreInventory.IsVirtualGoodEquipped(good.ItemId))
            {
                return good.ItemId;
            }
        }
        return IStore.RED_ITEM_ID;
    }

    public static bool IsPremiumUser()
    {
        return StoreInventory.GetItemBalance(IStore.NO_ADS_LIFETIME_PRODUCT_ID) > 0;
    }

    public static int GetBoughtSkinsCount()
    {
        int count = 0;
        foreach (VirtualGood good in new IStore().GetGoods())
        {
            if (!good.ItemId.Equals(IStore.NO_ADS_LIFETIME_PRODUCT_ID) && StoreInventory.GetItemBalance(good.ItemId) > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// A speed step of 0.1 to 0.5.
    /// </summary>
    public static float GetRandomGameSpeed()
    {
        return Random.Range(1, 6) / 10.0f;
    }
}
