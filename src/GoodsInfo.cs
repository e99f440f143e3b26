/*
 * Wraps a shop GoodsData, exposing its price, currency and sold-out flag, lazily building an
 * ItemInfo for the goods, and passing Purchase straight to the data.
 */
using UnityEngine;
using System;
[Serializable]
public class GoodsInfo
{

	[NonSerialized]
	ItemInfo _iteminfo;
	
	public string name;

	public UserData.GoodsData data;
	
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
	
	public bool payByDiamond
	{
		get
		{
			return data.payByDiamond;
		}
	}
	
	public int price
	{
		get
		{
			return data.price;
		}
		
	}
	
	public bool isSoldOut
	{
		get
		{
			return data.soldOut;
		}
	}
	
	public string image
	{
		get
		{
			return payByDiamond?"ico-btn-gem-store":"ico-btn-market";
		}
	}
	
	public ItemInfo iteminfo
	{
		get
		{
			if(_iteminfo == null)
			{
				// Built once from the goods id and quantity, then reused for every later read.
				_iteminfo = ItemInfo.CreateItem(id,quantity);
			}
			
			return _iteminfo;
		}
	}
	public static GoodsInfo GetInfo(UserData.GoodsData goodsData)
	{
		return new GoodsInfo{data=goodsData};
	}
	
	public bool Purchase()
	{
		return data.Purchase();
	}

}
