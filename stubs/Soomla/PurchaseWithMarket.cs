// Stand-in for Soomla Store (Soomla.Store): an item paid for with real money in the market.
namespace Soomla.Store
{
    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(price);
        }
    }
}
