// Stand-in for Soomla Store (Soomla.Store): buying and balances. Every market purchase ends as
// cancelled; balances come from StoreStandIn's ledger.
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

        public static int GetItemBalance(string itemId)
        {
            int balance;
            return StoreStandIn.balances.TryGetValue(itemId, out balance) ? balance : 0;
        }
    }
}
