// Stand-in for Soomla Store (Soomla.Store): the way an item is paid for.
namespace Soomla.Store
{
    public abstract class PurchaseType
    {
    }
}
