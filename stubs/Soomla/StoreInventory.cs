// Stand-in for Soomla Store (Soomla.Store): buying. Every market purchase ends as cancelled.
namespace Soomla.Store
{
    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            StoreEvents.OnMarketPurchaseStarted(item);
            StoreEvents.OnMarketPurchaseCancelled(item);
        }
    }
}
