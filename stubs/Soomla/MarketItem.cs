// Stand-in for Soomla Store (Soomla.Store): a market product and its price.
namespace Soomla.Store
{
    public class MarketItem
    {
        public string ProductId;
        public double Price;

        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }
}
