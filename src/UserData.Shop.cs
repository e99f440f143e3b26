/*
 * The market and the summon books. The market deals goods from the shop row for the player's
 * level and restocks them at fixed hours (or for gems); the special offers trade gems for gold or
 * vigor. Summon books roll heroes within the summon row's star bounds: the silver book costs coins,
 * the golden book gems, but a golden book is free again once its wait is over; a book in the bag
 * is used before any payment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UserData
{
	public Shop shop = new Shop();
	public SummonBookManager summonBookManager = new SummonBookManager();

	[Serializable]
	public class GoodsData
	{
		public int id;
		public int quantity;
		public bool payByDiamond;
		public int price;
		public bool soldOut;

		public bool Purchase()
		{
			if(!(payByDiamond ? Instance.ConsumeDiamond(price, false) : Instance.PayMoney(price, false)))
				return false;
			soldOut = true;
			ItemManager.AddItem(ItemInfo.CreateItem(id, quantity), false);
			QuestManager.events[Model.QuestTarget.Shop]();
			return true;
		}
	}

	[Serializable]
	public class Shop
	{
		public static int[] SPECIALITEM_COST_GEM = new int[]{20, 100, 200, 50};
		/// <summary>
		/// Coins for the first three offers, vigor for the last.
		/// </summary>
		public static int[] SPECIALITEM_GAIN = new int[]{20000, 110000, 240000, 60};
		public static int[] REFRESH_HOURS = new int[]{5, 11, 17, 23};
		public const int REFRESH_COST = 20;

		public List<GoodsData> goodsDatas = new List<GoodsData>();
		public DateTime nextRefreshTime = DateTime.MinValue;

		public int refreshCost
		{
			get
			{
				return REFRESH_COST;
			}
		}

		public List<GoodsInfo> GetGoodsList()
		{
			if(goodsDatas.Count == 0)
			{
				Restock();
			}
			return goodsDatas.ConvertAll(GoodsInfo.GetInfo);
		}

		public int GetRemainTime()
		{
			return Mathf.Max(0, (int)Math.Ceiling(Instance.timeManager.GetTimeSpanByLocal(nextRefreshTime).TotalSeconds));
		}

		public bool CanRefresh()
		{
			return Instance.timeManager.CheckCanDoneByLocal(nextRefreshTime);
		}

		public void RefreshAction(List<GoodsInfo> goods)
		{
			Restock();
			goods.Clear();
			goods.AddRange(goodsDatas.ConvertAll(GoodsInfo.GetInfo));
		}

		/// <summary>
		/// The next of REFRESH_HOURS after now.
		/// </summary>
		DateTime GetNextRefreshTime()
		{
			DateTime next = DateTime.MaxValue;
			foreach(int hour in REFRESH_HOURS)
			{
				DateTime t = Instance.timeManager.GetNextTimeByHour(hour);
				if(t < next)
					next = t;
			}
			return next;
		}

		void Restock()
		{
			Model.ShopDesc desc = null;
			foreach(Model.ShopDesc d in GameData.data.shopCsvs.Values)
			{
				if(desc == null || (d.Id <= Instance.level && d.Id > desc.Id))
					desc = d;
			}
			List<Model.ItemDesc> souls = new List<Model.ItemDesc>();
			List<Model.ItemDesc> materials = new List<Model.ItemDesc>();
			foreach(Model.ItemDesc item in GameData.data.itemCsvs.Values)
			{
				if(item.type == Model.ItemType.spirit && item.star == desc.soulStar)
					souls.Add(item);
				else if(item.type == Model.ItemType.material && Array.IndexOf(desc.itemStar, item.star) >= 0)
					materials.Add(item);
			}
			goodsDatas.Clear();
			AddGoods(souls, desc.soulNum, desc);
			AddGoods(materials, desc.goodsNum - goodsDatas.Count, desc);
			nextRefreshTime = GetNextRefreshTime();
			Save();
		}

		void AddGoods(List<Model.ItemDesc> pool, int count, Model.ShopDesc desc)
		{
			for(int i = 0; i < count && pool.Count > 0; i++)
			{
				Model.ItemDesc item = pool[UnityEngine.Random.Range(0, pool.Count)];
				pool.Remove(item);
				bool byDiamond = UnityEngine.Random.value < desc.payRate;
				goodsDatas.Add(new GoodsData{id = item.Id, quantity = 1, payByDiamond = byDiamond,
					price = byDiamond ? item.diamond : Mathf.Max(1, (int)(item.price * desc.moneyRate))});
			}
		}
	}

	[Serializable]
	public class SummonBookManager
	{
		public const int GOLDENBOOK_WAIT_HOURS = 24;
		/// <summary>
		/// Bag item ids of the books (ItemInfo.CreateSilvrBook/CreateGoldenBook).
		/// </summary>
		public const int SILVERBOOK_ID = 4;
		public const int GOLDENBOOK_ID = 5;

		public DateTime goldenBookFreeTime = DateTime.MinValue;

		public int GetRemainTime()
		{
			return Mathf.Max(0, (int)Math.Ceiling(Instance.timeManager.GetTimeSpanByLocal(goldenBookFreeTime).TotalSeconds));
		}

		public bool IsFree(Model.SummonBookType type)
		{
			return type == Model.SummonBookType.goldenBook && GetRemainTime() == 0;
		}

		/// <summary>
		/// The summon row named after the book type; its costGem is paid in coins for the silver
		/// book and in gems for the golden one.
		/// </summary>
		public Model.SummonDesc GetDesc(Model.SummonBookType type)
		{
			foreach(Model.SummonDesc desc in GameData.data.summonCsvs.Values)
			{
				if(desc.name == type.ToString())
					return desc;
			}
			return null;
		}

		ItemData GetBook(Model.SummonBookType type)
		{
			return Instance.GetItem(type == Model.SummonBookType.silverBook ? SILVERBOOK_ID : GOLDENBOOK_ID);
		}

		public int GetBookCount(Model.SummonBookType type)
		{
			return GetBook(type) == null ? 0 : GetBook(type).quantity;
		}

		public bool Collect(Model.SummonBookType type, out List<Loot> loots)
		{
			loots = null;
			Model.SummonDesc desc = GetDesc(type);
			bool silver = type == Model.SummonBookType.silverBook;
			if(IsFree(type))
			{
				goldenBookFreeTime = Instance.timeManager.GetNextTimeByTimeSpan(TimeSpan.FromHours(GOLDENBOOK_WAIT_HOURS));
			}
			else if(GetBookCount(type) > 0)
			{
				GetBook(type).quantity--;
			}
			else if(!(silver ? Instance.PayMoney(desc.costGem, false) : Instance.ConsumeDiamond(desc.costGem, false)))
			{
				return false;
			}

			loots = new List<Loot>{Loot.GenerateLootByHero(Roll(desc))};
			QuestManager.events[Model.QuestTarget.Summon]();
			Save();
			if(onSummonBookChanged != null)
				onSummonBookChanged();
			return true;
		}

		/// <summary>
		/// A hero from the hero rows at a star between the row's floor and ceiling; rare heroes
		/// (3 stars and up at base) only from rows that include them. The hero joins the player.
		/// </summary>
		HeroInfo Roll(Model.SummonDesc desc)
		{
			List<Model.HeroDesc> pool = new List<Model.HeroDesc>();
			foreach(Model.HeroDesc hero in GameData.data.heroCsvs.Values)
			{
				if(hero.isHero && hero.star <= desc.ceiling && (desc.includeRare || hero.star < 3))
					pool.Add(hero);
			}
			Model.HeroDesc picked = pool[UnityEngine.Random.Range(0, pool.Count)];
			int star = UnityEngine.Random.Range(Mathf.Max(desc.floor, picked.star), desc.ceiling + 1);
			HeroInfo info = HeroInfo.CreateHero(picked.Id, star, 0, 1);
			Instance.AddHero(info, false);
			return info;
		}
	}
}
