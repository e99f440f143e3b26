// Stand-in for Soomla Store (Soomla.Store): the ledger of bought items. Nothing but a test's own
// call to MarkBought puts anything in it.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreStandIn
    {
        internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        /// <summary>For tests only: completes a market purchase of the item as the market would,
        /// raising the purchase events and giving a pack's currency.</summary>
        public static void MarkBought(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
            Give(itemId, 1);
            VirtualCurrencyPack pack = item as VirtualCurrencyPack;
            if (pack != null)
            {
                int balance = Give(pack.CurrencyItemId, pack.CurrencyAmount);
                StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)StoreInfo.GetItemByItemId(pack.CurrencyItemId), balance, pack.CurrencyAmount);
            }
            StoreEvents.OnItemPurchased(item, "");
        }

        static int Give(string itemId, int amount)
        {
            int balance = StoreInventory.GetItemBalance(itemId) + amount;
            balances[itemId] = balance;
            return balance;
        }
    }
}
