/*
 * Daily quests: the player's QuestData rows and the static QuestManager, whose events advance
 * every daily quest of a target and whose Reset deals the day's quests at the 5 a.m. reset.
 */
using System;
using System.Collections.Generic;

public partial class UserData
{
	public List<QuestData> questDatas = new List<QuestData>();

	[NonSerialized]
	List<QuestInfo> _dailyMissionInfos;

	[Serializable]
	public class QuestData
	{
		public int id;
		public int progress;
		public bool isCollected;

		public void Collect(int money, int diamond, int exp)
		{
			isCollected = true;
			Instance.AddMoney(money);
			Instance.AddDiamond(diamond);
			Instance.AddExp(exp);
			Save();
			if(onQuestCollected != null)
				onQuestCollected();
		}
	}

	public static class QuestManager
	{
		public static Dictionary<Model.QuestTarget, Action> events = CreateEvents();

		static Dictionary<Model.QuestTarget, Action> CreateEvents()
		{
			var dict = new Dictionary<Model.QuestTarget, Action>();
			foreach(Model.QuestTarget target in Enum.GetValues(typeof(Model.QuestTarget)))
			{
				Model.QuestTarget t = target;
				dict[t] = () => DoQuest(t);
			}
			return dict;
		}

		static void DoQuest(Model.QuestTarget target)
		{
			foreach(QuestInfo info in dailyMissionInfos)
			{
				if(info.target == target)
				{
					info.DoOne();
				}
			}
			Save();
		}

		public static List<QuestInfo> dailyMissionInfos
		{
			get
			{
				if(Instance._dailyMissionInfos == null)
				{
					Instance._dailyMissionInfos = Instance.questDatas.ConvertAll(QuestInfo.GetInfo);
				}
				return Instance._dailyMissionInfos;
			}
		}

		public static void QuestCompleted()
		{
			Instance.awardManager.unreadMission = true;
		}

		/// <summary>
		/// Deals a fresh set of the daily quests (table type 1) with no progress.
		/// </summary>
		public static void Reset()
		{
			Instance.questDatas.Clear();
			foreach(Model.QuestDesc desc in GameData.data.questCsvs.Values)
			{
				if(desc.type == 1)
				{
					Instance.questDatas.Add(new QuestData{id = desc.Id});
				}
			}
			Instance._dailyMissionInfos = null;
		}
	}
}
