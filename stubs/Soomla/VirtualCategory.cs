// Stand-in for Soomla Store (Soomla.Store): a group of goods (the game declares none).
namespace Soomla.Store
{
    public class VirtualCategory
    {
    }
}
