/*
 * Pairs an ItemData amount (the amount required or granted) with the matching bag entry in the
 * player's inventory and the static ItemDesc. Display and check properties compare the two.
 * bagQuantity is capped at 999, while Consume works on the uncapped bag value. Factory methods
 * build ItemData through UserData.ItemData.CreateItem and wrap it; GetInfo returns null for empty
 * data.
 */
using UnityEngine;
using System;
[System.Serializable]
public class ItemInfo
{

	
	UserData.ItemData data;
	
	/// <summary>
	/// The bag entry is resolved once. If the player holds none, an unsaved zero-quantity entry is
	/// used instead.
	/// </summary>
	UserData.ItemData _bagData;
	
	public int id
	{
		get
		{
			return data.id;
		}
	}
	
	public int quantity
	{
		get
		{
			return data.quantity;
		}
	}
	
	public int coinQuantity
	{
		get{
			return desc.price;
		}
	}

	public int bagQuantity
	{
		get
		{
			// Display value only: a bag of 1200 reports 999.
			return Mathf.Min(999,bagData.quantity);
		}
	}
	
	public bool canConsume{
		get
		{
			// Compares the required quantity against the real bag count, not the capped display;
			// needing 1000 with 1200 in the bag is true.
			return this.quantity <= bagData.quantity;
		}
	}
	
	public string consumeStr
	{
		get
		{
			return string.Format("{0}/{1}",bagQuantity,quantity);
		}
	}
	
	public static ItemInfo CreateMoney(int value)
	{
		return CreateItem(1,value);
	}
	
	public static ItemInfo CreateItem(int itemId,int quantity)
	{
		return UserData.ItemData.CreateItem(itemId,quantity).GetInfo();
	}
	
	public string name
	{
		get
		{
			return desc.name;
		}
	}
	
	public string description
	{
		get
		{
			return desc.description.Replace("\\n","\n");
		}
	}
	
	public int star
	{
		get
		{
			return desc.star;
		}
	}
	
	public int sortIndex
	{
		get
		{
			return desc.sortIndex;
		}
	}
	
	public Model.ItemType type
	{
		get
		{
			return desc.type;
		}
	}
	
	public string icon
	{
		get
		{
			return desc.image;
		}
	}
	
	public string bgImage
	{
		get
		{
			return GameData.gameConfig.iconMaterialBackground;
		}
	}
	
	public string frameImage
	{
		get
		{
			return GameData.gameConfig.iconMaterialFrames[star];
		}
	}
	
	public string flagImage
	{
		get
		{
			return GameData.gameConfig.iconMaterialFrames[star];
		}
	}
	
	public string summonCond
	{
		get
		{
			return string.Format("{0}/{1}",quantity,summonNum);
		}
	}
	
	public string evolveCond
	{
		get
		{
			return string.Format("{0}/{1}",bagQuantity,quantity);
		}
	}
	
	public bool canSummon
	{
		get{
			// Also requires a non-empty bag, so a zero requirement with an empty bag still cannot
			// summon.
			return bagQuantity>=quantity && bagQuantity>0;
		}
	}
	
	public int summonNum
	{
		get
		{
			return desc.summonCost;
		}
	}
	
	public int summonId
	{
		get
		{
			return desc.summonId;
		}
	}
	
	public int summonStar
	{
		get
		{
			return desc.summonStar;
		}
	}
	
	public string dropSource
	{
		get
		{
			return desc.sourceDrop;
		}
	}
	
	public int dropDungeonId
	{
		get
		{
			return desc.sourceDungeon;
		}
	}
	
	public bool isMaterial
	{
		get
		{
			return type == Model.ItemType.material;
		}
	}
	public bool isSpirit
	{
		get
		{
			return type==Model.ItemType.spirit;
		}
	}
	
	public bool isMaterialOrSpirit
	{
		get
		{
			return isMaterial || isSpirit;
		}
	}
	
	UserData.ItemData bagData
	{
		get{
			if(_bagData==null)
			{
				_bagData=UserData.Instance.GetItem(id);
				if(_bagData == null)
				{
					_bagData=UserData.ItemData.CreateItem(id,0);
				}
			}
			return _bagData;
		}
	}
	
	Model.ItemDesc _desc;

	public bool IsNull{
		get
		{
			return id<=0;
		}
	}
	
	Model.ItemDesc desc
	{
		get
		{
			if (_desc == null)
			{
				// An unknown id is logged and the lookup is retried on every later read.
				if(!GameData.data.itemCsvs.TryGetValue(id,out _desc))
				{
					Debug.LogWarning("Invalid Item Id: "+id);
				}
			}
			return _desc;
		}
	}
	
	public static ItemInfo GetInfo(UserData.ItemData iData)
	{
		if(iData.isNull)
		{
			return null;
		}
		else
		{
			return new ItemInfo{data=iData};
		}
	}
	
	public static ItemInfo GetInfo(int itemId)
	{
		UserData.ItemData iData=new UserData.ItemData{id=itemId};
		
		return GetInfo(iData);
	}
	
	public string GetPopupText ()
	{
		string title = TextFormat.SetColor(
			string.Format("[{0}]",TextFormat.SetColor(name,TextFormat.PURPLE)),TextFormat.YELLOW);
		return title  + string.Format ("\n{0}",description);
	}
	
	public bool Consume(bool needSave=true)
	{
		// Checks and subtracts the real bag quantity, not the 999-capped one. On failure nothing
		// changes and no save happens.
		if(bagData.quantity < quantity)
		{
			return false;
		}
		
		bagData.quantity -= quantity;
		
		UserData.Save(needSave);
		
		return true;
	}
	
	public bool Consume(int num,bool needSave=true)
	{
		if(bagData.quantity < num)
		{
			return false;
		}
		
		bagData.quantity -= num;
		
		UserData.Save(needSave);
	
		return true;
	}
	
	public static ItemInfo CreateSilvrBook(int value)
	{
		return CreateItem(UserData.SummonBookManager.SILVERBOOK_ID,value);
	}
	
	public static ItemInfo CreateGoldenBook(int value)
	{
		return CreateItem(UserData.SummonBookManager.GOLDENBOOK_ID,value);	
	}
	
	public static ItemInfo CreateDiamond(int value)
	{
		return CreateItem(2,value);
	}
	
	public static ItemInfo CreateHero(int heroId)
	{
		return CreateItem(heroId,1);
	}
	
	public static ItemInfo CreateItem(int itemId)
	{
		var info= UserData.ItemData.CreateItem(itemId,1).GetInfo();
		// Money items are created with quantity 1 and then set to the table price.
		if(info.desc.type == Model.ItemType.money)
			info.data.quantity = info.desc.price;
		return info;
	}
}
