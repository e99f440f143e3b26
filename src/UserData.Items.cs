/*
 * The player's bag and research entries: ItemData is one bag entry (or an amount to grant),
 * ItemManager adds granted items to the bag, money and gems going to the purse instead.
 */
using System;
using System.Collections.Generic;

public partial class UserData
{
	public List<ItemData> itemDatas = new List<ItemData>();

	public List<ResearchData> researcheDatas = new List<ResearchData>();

	public ItemData GetItem(int itemId)
	{
		return itemDatas.Find(d => d.id == itemId);
	}

	[Serializable]
	public class ItemData
	{
		public int id;
		public int quantity;

		public bool isNull
		{
			get
			{
				return id <= 0;
			}
		}

		public static ItemData CreateItem(int itemId, int quantity)
		{
			return new ItemData{id = itemId, quantity = quantity};
		}

		public ItemInfo GetInfo()
		{
			return ItemInfo.GetInfo(this);
		}
	}

	public static class ItemManager
	{
		public static void AddItem(ItemInfo item, bool needSave)
		{
			// Ids 1 and 2 are money and gems (ItemInfo.CreateMoney/CreateDiamond).
			if(item.id == 1)
			{
				Instance.AddMoney(item.quantity);
			}
			else if(item.id == 2)
			{
				Instance.AddDiamond(item.quantity);
			}
			else
			{
				ItemData bag = Instance.GetItem(item.id);
				if(bag == null)
				{
					Instance.itemDatas.Add(ItemData.CreateItem(item.id, item.quantity));
				}
				else
				{
					bag.quantity += item.quantity;
				}
			}
			Save(needSave);
		}

		public static List<ItemInfo> GetItems(Model.ItemType type)
		{
			List<ItemInfo> infos = new List<ItemInfo>();
			foreach(ItemData data in Instance.itemDatas)
			{
				if(data.quantity > 0)
				{
					ItemInfo info = data.GetInfo();
					if(info.type == type)
					{
						infos.Add(info);
					}
				}
			}
			infos.Sort((a, b) => a.sortIndex != b.sortIndex ? a.sortIndex.CompareTo(b.sortIndex) : a.id.CompareTo(b.id));
			return infos;
		}
	}

	[Serializable]
	public class ResearchData
	{
		public int id;
		public int level;
	}
}
