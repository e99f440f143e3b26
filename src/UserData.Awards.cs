/*
 * Gifts, mission red dots, the Happy Boost and the 21-day login bonus. The award manager's Reset
 * runs at the daily 5 a.m. reset: it drops expired gifts, sends the Happy Boost's daily gems to
 * the gift box and turns the login-bonus calendar over at a new month.
 */
using System;
using System.Collections.Generic;

public partial class UserData
{
	public AwardManager awardManager = new AwardManager();
	public LoginBonusManager loginBonusManager = new LoginBonusManager();

	[Serializable]
	public class GiftData
	{
		public string reason;
		public DateTime lastDate;
		public int id;
		public int quantity;

		public ItemInfo itemInfo
		{
			get
			{
				return ItemInfo.CreateItem(id, quantity);
			}
		}

		public void Collect()
		{
			ItemManager.AddItem(itemInfo, false);
			Instance.awardManager.RemoveGift(this);
		}
	}

	[Serializable]
	public class AwardManager
	{
		public const int HAPPYBOOST_DAYS = 30;
		public const int HAPPYBOOST_DAILY_GEM = 50;
		public const int GIFT_DAYS = 7;

		public List<GiftData> giftDatas = new List<GiftData>();
		public bool unreadGift;
		public bool unreadMission;
		public DateTime happyBoostEndTime = DateTime.MinValue;

		[NonSerialized]
		List<GiftInfo> _giftInfos;

		public List<GiftInfo> giftInfos
		{
			get
			{
				if(_giftInfos == null)
				{
					_giftInfos = giftDatas.ConvertAll(GiftInfo.GetInfo);
				}
				return _giftInfos;
			}
		}

		public bool IsUnreadGift
		{
			get
			{
				return unreadGift;
			}
		}

		public bool IsUnreadMission
		{
			get
			{
				return unreadMission;
			}
		}

		public bool IsMissionCanCollect
		{
			get
			{
				return QuestManager.dailyMissionInfos.Exists(q => q.canCollect);
			}
		}

		public bool ShouldCheckDailyMissionRefresh
		{
			get
			{
				return Instance.timeManager.CheckCanDoneByLocalStandard();
			}
		}

		public bool isHappyBoostActived
		{
			get
			{
				return Instance.timeManager.CheckHasDone(happyBoostEndTime);
			}
		}

		public void ClearUnreadGift()
		{
			unreadGift = false;
			Save();
		}

		public void ClearUnreadMission()
		{
			unreadMission = false;
			Save();
		}

		public void BuyHappyBoost()
		{
			happyBoostEndTime = Instance.timeManager.simSyncTimeNow.AddDays(HAPPYBOOST_DAYS);
			Save();
		}

		public void AddGift(string reason, ItemInfo item)
		{
			giftDatas.Add(new GiftData{reason = reason, id = item.id, quantity = item.quantity,
				lastDate = Instance.timeManager.GetNextGeneralTime(GIFT_DAYS)});
			unreadGift = true;
			GiftChanged();
		}

		public void RemoveGift(GiftData gift)
		{
			giftDatas.Remove(gift);
			GiftChanged();
		}

		void GiftChanged()
		{
			_giftInfos = null;
			Save();
			if(onGiftChanged != null)
				onGiftChanged();
		}

		public void Reset()
		{
			giftDatas.RemoveAll(g => !Instance.timeManager.CheckHasDone(g.lastDate));
			_giftInfos = null;
			if(isHappyBoostActived)
			{
				AddGift("happyBoostGift", ItemInfo.CreateDiamond(HAPPYBOOST_DAILY_GEM));
			}
			Instance.loginBonusManager.CheckMonth();
		}
	}

	[Serializable]
	public class LoginBonusManager
	{
		public const int DAYS = 21;

		public int gainIndex;
		public bool firstMonth = true;
		/// <summary>
		/// Year * 12 + month of the calendar being shown; 0 before the first check.
		/// </summary>
		public int month;
		public int monthHero;
		public DateTime nextGainTime = DateTime.MinValue;

		public bool canGain
		{
			get
			{
				return gainIndex < DAYS && Instance.timeManager.CheckCanDoneByLocal(nextGainTime);
			}
		}

		/// <summary>
		/// A new month restarts the calendar with the next hero's souls; the first month is the one
		/// the player started in.
		/// </summary>
		public void CheckMonth()
		{
			DateTime now = Instance.timeManager.simSyncTimeNow.AddHours(-5);
			int current = now.Year * 12 + now.Month - 1;
			if(month == current)
				return;
			if(month != 0)
			{
				firstMonth = false;
				gainIndex = 0;
			}
			month = current;
			List<int> heroIds = new List<int>();
			foreach(Model.HeroDesc desc in GameData.data.heroCsvs.Values)
			{
				if(desc.isHero && GameData.data.itemCsvs.ContainsKey(desc.Id))
					heroIds.Add(desc.Id);
			}
			heroIds.Sort();
			if(heroIds.Count > 0)
				monthHero = heroIds[current % heroIds.Count];
			Save();
		}

		public bool Gain()
		{
			if(!canGain)
				return false;
			LoginBonusInfo info = LoginBonusInfo.CreateInfos()[gainIndex];
			ItemManager.AddItem(info.itemInfo, false);
			gainIndex++;
			nextGainTime = Instance.timeManager.GetNextGeneralTime();
			Save();
			return true;
		}
	}
}
