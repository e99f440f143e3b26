/*
 * Presents a pending gift's localized reason, remaining days and reward item; Collect is passed
 * straight to the stored GiftData.
 */
using UnityEngine;
using System;

[Serializable]
public class GiftInfo
{
	UserData.GiftData data;
	
	public string name
	{
		get{
			return Language.GetString(data.reason);
		}
	}
	
	public string daysRemain{
		get{
			// Shows the day count of the span for lastDate plus one, never below 1; a span of 0
			// days shows 1.
			return string.Format(Language.GetString("giftDaysRemain"),Mathf.Max(1,UserData.Instance.timeManager.GetTimeSpanByLocal(data.lastDate).Days+1));
		}
	}
	
	public int quantity{
		get{
			return itemInfo.quantity;
		}
	}
	
	public string image{
		get{
			return itemInfo.icon;
		}
	}
	
	public ItemInfo itemInfo{
		get{
			return data.itemInfo;
		}
	}
	
	public static GiftInfo GetInfo(UserData.GiftData gData)
	{
		return new GiftInfo{data=gData};
	}
	
	
	
	public void Collect()
	{
		data.Collect();
	}
}
