/*
 * Builds the daily login calendar from parallel index and value tables, one reward type each; soul
 * rewards use this month's hero id. Together the tables cover each index from 0 to 20 exactly
 * once, so after sorting, each list position equals its index. Gained and waiting states come from
 * the login bonus manager's gainIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class LoginBonusInfo
{
	
	/// <summary>
	/// Each index array pairs position by position with the value array below it; both arrays must
	/// stay the same length.
	/// </summary>
	static int[] moneyIndex =  new int[]{ 0,7,14,3,10,17};
	static int[] moneyValue =  new int[]{10000,20000,30000,15000,30000,45000};

	
	static int[] diamondIndex= new int[]{ 1,8,15,4,11,18};
	static int[] diamondValue= new int[]{20,40,60,30,60,90};

	static int[] silverBookIndex=new int[]{2,9,16};
	static int[] silverBookValue=new int[]{1,2,3};

	static int[] goldenBookIndex=new int[]{5,12,19};
	static int[] goldenBookValue=new int[]{1,2,3};

	static int[] soulBookIndex  =new int[]{6,13,20};
	static int[] soulBookValue  =new int[]{5,10,15};

	public int index;

	public int itemId;

	public int amount{
		get{
			return itemInfo.quantity;
		}
	}
	public ItemInfo itemInfo;

	public bool isItem
	{
		get{
			return itemInfo.isMaterialOrSpirit;
		}
	}

	public bool isBook
	{
		get{
			return itemInfo.type == Model.ItemType.bookGolden || itemInfo.type == Model.ItemType.bookSilver;
		}
	}

	public bool isCompleted;

	public bool isGained{
		get{
			return index < UserData.Instance.loginBonusManager.gainIndex;
		}
	}

	public bool waitingForGain{
		get{
			return UserData.Instance.loginBonusManager.canGain && index == UserData.Instance.loginBonusManager.gainIndex;
		}
	}

	public string image
	{
		get
		{
			return itemInfo.icon;
		}
	}

	public static List<LoginBonusInfo> CreateInfos()
	{
		List<LoginBonusInfo> infos = new List<LoginBonusInfo>();
		Action<int[],int[],Func<int,ItemInfo>> addToList=(indexs,values,func)=>{
			for(int i=0;i<indexs.Length;i++)
			{
				infos.Add(new LoginBonusInfo{index=indexs[i],itemInfo=func(values[i])});
			}
		};

		addToList(moneyIndex,moneyValue,ItemInfo.CreateMoney);
		addToList(diamondIndex,diamondValue,ItemInfo.CreateDiamond);
		addToList(silverBookIndex,silverBookValue,ItemInfo.CreateSilvrBook);
		addToList(goldenBookIndex,goldenBookValue,ItemInfo.CreateGoldenBook);
		int heroId = UserData.Instance.loginBonusManager.monthHero;
		addToList(soulBookIndex,soulBookValue,num=>ItemInfo.CreateItem(heroId,num));
		// Sorting makes list position match the day index, which the first-month override relies
		// on.
		infos.Sort((a,b)=>a.index.CompareTo(b.index));

		if(UserData.Instance.loginBonusManager.firstMonth)
		{
			// In the first month, the entry at index 1, normally the first diamond reward, is
			// replaced by item 503 with quantity 30.
			infos[1].itemInfo = ItemInfo.CreateItem(503,30);	
		}
		return infos;
	}
}
