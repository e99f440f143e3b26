// Stand-in for Soomla Store (Soomla.Store): a market product's price.
namespace Soomla.Store
{
    public class MarketItem
    {
        public double Price;

        public MarketItem(double price)
        {
            Price = price;
        }
    }
}
