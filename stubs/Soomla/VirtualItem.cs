// Stand-in for Soomla Store (Soomla.Store): an item of the store, by id.
namespace Soomla.Store
{
    public class VirtualItem
    {
        public string Name;
        public string ItemId;

        public VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            ItemId = itemId;
        }
    }
}
