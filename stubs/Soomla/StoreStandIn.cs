// Stand-in for Soomla Store (Soomla.Store): the market's side of a purchase. Nothing but a test's own
// call to MarkBought completes one.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreStandIn
    {
        /// <summary>For tests only: completes a market purchase of the item as the market would,
        /// raising the purchase events.</summary>
        public static void MarkBought(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased(item, "");
        }
    }
}
