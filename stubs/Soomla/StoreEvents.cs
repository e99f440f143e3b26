// Stand-in for Soomla Store (Soomla.Store): the store's events, raised by the billing stand-in.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
        public static Action OnMarketItemsRefreshStarted = delegate { };
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
        public static Action<string> OnMarketItemsRefreshFailed = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        /// <summary>
        /// BuyItem raises this right after OnMarketPurchaseStarted; only StoreStandIn.MarkBought
        /// raises OnMarketPurchase here, not the market as in Soomla.
        /// </summary>
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static Action<string> OnUnexpectedErrorInStore = delegate { };
        public static Action OnRestoreTransactionsStarted = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }
}
