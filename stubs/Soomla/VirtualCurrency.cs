// Stand-in for Soomla Store (Soomla.Store): a currency the store keeps a balance of.
namespace Soomla.Store
{
    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }
    }
}
