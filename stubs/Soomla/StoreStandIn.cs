// Stand-in for Soomla Store (Soomla.Store): the market's side of a purchase. Nothing but a test's own
// call to MarkBought completes one.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreStandIn
    {
        static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        /// <summary>For tests only: completes a market purchase of the item as the market would,
        /// raising the purchase events and giving a pack's currency.</summary>
        public static void MarkBought(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
            VirtualCurrencyPack pack = item as VirtualCurrencyPack;
            if (pack != null)
            {
                int balance;
                balances.TryGetValue(pack.CurrencyItemId, out balance);
                balances[pack.CurrencyItemId] = balance += pack.CurrencyAmount;
                StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)StoreInfo.GetItemByItemId(pack.CurrencyItemId), balance, pack.CurrencyAmount);
            }
            StoreEvents.OnItemPurchased(item, "");
        }
    }
}
