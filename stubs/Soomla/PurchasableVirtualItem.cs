// Stand-in for Soomla Store (Soomla.Store): an item that is bought, and how.
namespace Soomla.Store
{
    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }
}
