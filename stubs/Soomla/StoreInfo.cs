// Stand-in for Soomla Store (Soomla.Store): the items that the game's store assets declare.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
        public static List<PurchasableVirtualItem> PurchasableItems = new List<PurchasableVirtualItem>();

        internal static void SetStoreAssets(IStoreAssets assets)
        {
            Currencies = new List<VirtualCurrency>(assets.GetCurrencies());
            PurchasableItems = new List<PurchasableVirtualItem>(assets.GetGoods());
            PurchasableItems.AddRange(assets.GetCurrencyPacks());
        }

        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item = PurchasableItems.Find(i => i.ItemId == itemId);
            if (item == null) item = Currencies.Find(c => c.ItemId == itemId);
            // An unknown id throws KeyNotFoundException here, where Soomla throws its own
            // VirtualItemNotFoundException.
            if (item == null) throw new KeyNotFoundException("Soomla: no store item with id " + itemId);
            return item;
        }
    }
}
