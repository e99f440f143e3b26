// Stand-in for Soomla Store (Soomla.Store): the billing service. No market is reached: there is no
// service to start or stop, the refresh lists the declared products and a restore finds nothing bought.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.SetStoreAssets(storeAssets);
        }

        public static void StartIabServiceInBg()
        {
        }

        public static void StopIabServiceInBg()
        {
        }

        public static void RefreshMarketItemsDetails()
        {
            StoreEvents.OnMarketItemsRefreshStarted();
            List<MarketItem> marketItems = new List<MarketItem>();
            foreach (PurchasableVirtualItem item in StoreInfo.PurchasableItems)
            {
                PurchaseWithMarket market = item.PurchaseType as PurchaseWithMarket;
                if (market != null) marketItems.Add(market.MarketItem);
            }
            StoreEvents.OnMarketItemsRefreshFinished(marketItems);
        }

        public static void RestoreTransactions()
        {
            StoreEvents.OnRestoreTransactionsStarted();
            StoreEvents.OnRestoreTransactionsFinished(true);
        }
    }
}
