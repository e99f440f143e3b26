/*
 * The player's heroes: one HeroData per owned hero (level, exp, star, power, skill levels,
 * equipment and second classes), the bought hero slots, the team that the next dungeon seats and
 * every hero id and star ever owned, for the gallery.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class UserData
{
	const int CARD_STACK_SIZE = 6;
	const int CARD_STACK_COST = 10;
	const int EVOLVE_UNLOCK_LEVEL = 5;
	const int SECJOB_UNLOCK_LEVEL = 10;

	public List<HeroData> heroDatas = new List<HeroData>();
	public int heroUid;
	public int cardStock = 30;
	public bool isNewHeroUnread;
	public TeamSet teamSet = new TeamSet();
	public HerosMap ownedHerosMap = new HerosMap();

	public List<HeroInfo> heroInfos
	{
		get
		{
			return heroDatas.ConvertAll(d => d.GetInfo());
		}
	}

	SideMenu.SortType heroSortType;

	/// <summary>
	/// The heroes in the order that the hero list last asked for.
	/// </summary>
	public List<HeroInfo> SortedHeroInfos
	{
		get
		{
			return GetHeroList(heroSortType);
		}
	}

	/// <summary>
	/// By star, by level or by job; ties go to the higher star, then the higher level, then the
	/// lower id.
	/// </summary>
	public List<HeroInfo> GetHeroList(SideMenu.SortType sortType)
	{
		heroSortType = sortType;
		var list = heroInfos;
		list.Sort((a, b) => {
			int c = 0;
			if(sortType == SideMenu.SortType.level)
				c = b.level.CompareTo(a.level);
			else if(sortType == SideMenu.SortType.job)
				c = ((int)a.hDesc.job).CompareTo((int)b.hDesc.job);
			if(c == 0) c = b.star.CompareTo(a.star);
			if(c == 0) c = b.level.CompareTo(a.level);
			return c != 0 ? c : a.Id.CompareTo(b.Id);
		});
		return list;
	}

	public int heroInfoOverviewCount
	{
		get
		{
			int count = 0;
			for(int jobId = 1; jobId < 7; jobId++)
			{
				count += GetHeroInfosByJobId(jobId).Count;
			}
			return count;
		}
	}

	public static bool IsEvolveUnlocked
	{
		get
		{
			return Instance.level >= EVOLVE_UNLOCK_LEVEL;
		}
	}

	public string evolveUnlockStr
	{
		get
		{
			return string.Format(Language.GetString("Evolve unlocks at level {0}"), EVOLVE_UNLOCK_LEVEL);
		}
	}

	public static bool IsSecJobUnlocked
	{
		get
		{
			return Instance.level >= SECJOB_UNLOCK_LEVEL;
		}
	}

	public string secJobUnlockStr
	{
		get
		{
			return string.Format(Language.GetString("Second class unlocks at level {0}"), SECJOB_UNLOCK_LEVEL);
		}
	}

	public bool BuyCardStack()
	{
		if(!ConsumeDiamond(CARD_STACK_COST, false))
		{
			return false;
		}
		cardStock += CARD_STACK_SIZE;
		Save();
		if(onCardStockChanged != null)
		{
			onCardStockChanged();
		}
		return true;
	}

	public void AddHero(HeroInfo hero, bool needSave)
	{
		heroDatas.Add(new HeroData{uid = ++heroUid, heroId = hero.Id, star = hero.star, power = hero.power, level = hero.level});
		ownedHerosMap.Add(hero.Id, hero.star);
		isNewHeroUnread = true;
		Save(needSave);
	}

	public List<HeroInfo> GetTeamHeroList()
	{
		return SortedHeroInfos.FindAll(h => h.isHero);
	}

	/// <summary>
	/// Every hero of the job as the gallery lists it: one entry per hero row and each star from
	/// the row's own star up to the top star, sorted by id and star.
	/// </summary>
	public List<HeroInfo> GetHeroInfosByJobId(int jobId)
	{
		var infos = new List<HeroInfo>();
		foreach(var kv in GameData.data.heroCsvs)
		{
			if((int)kv.Value.job == jobId && kv.Value.isHero)
			{
				for(int s = Mathf.Max(1, kv.Value.star); GameData.data.starCsvs.ContainsKey(s); s++)
				{
					infos.Add(HeroInfo.CreateHero(kv.Key, s, 0, 1));
				}
			}
		}
		infos.Sort((a, b) => a.Id != b.Id ? a.Id.CompareTo(b.Id) : a.star.CompareTo(b.star));
		return infos;
	}

	[Serializable]
	public class HeroData
	{
		public int uid;
		public int heroId;
		public int level = 1;
		public int exp;
		public int star = 1;
		public int power;
		public int secJob;
		public int[] skillLevels;
		public int[] secJobLevels = new int[7];
		public List<EquipmentData> equipments;

		[NonSerialized]
		HeroInfo info;

		public HeroInfo GetInfo()
		{
			return GetInfo(false);
		}

		/// <summary>
		/// The same HeroInfo on each call, so its screens keep their handlers; renew makes a fresh
		/// one for a battle.
		/// </summary>
		public HeroInfo GetInfo(bool renew)
		{
			if(info == null || renew)
			{
				info = new HeroInfo{data = this};
			}
			return info;
		}

		public static int GetMaxExp(int level, int star)
		{
			return Mathf.RoundToInt(GameData.data.levelCsvs[level].exp * GameData.data.starCsvs[star].lvlUpExpPlus);
		}

		/// <summary>
		/// Levels up while the exp reaches the level's maximum, up to the star's top level, where
		/// the exp stops at the maximum.
		/// </summary>
		public void AddExp(int gained)
		{
			exp += gained;
			int maxLevel = GameData.data.starCsvs[star].maxLevel;
			while(level < maxLevel && exp >= GetMaxExp(level, star))
			{
				exp -= GetMaxExp(level, star);
				level++;
			}
			if(level >= maxLevel)
			{
				exp = Mathf.Min(exp, GetMaxExp(level, star));
			}
		}
	}

	[Serializable]
	public class EquipmentData
	{
		public int id;
		public int star;
		public int power;
		public int powerTimes;

		public void AddPower(bool needSave)
		{
			power++;
			Save(needSave);
		}
	}

	/// <summary>
	/// Six seats; a seat holds the uid of an owned hero, 0 when empty.
	/// </summary>
	[Serializable]
	public class TeamSet
	{
		public TeamHero[] heroDatas = new TeamHero[]{new TeamHero(), new TeamHero(), new TeamHero(), new TeamHero(), new TeamHero(), new TeamHero()};

		public bool Contains(HeroData data)
		{
			return Array.Exists(heroDatas, t => t.uid == data.uid && data.uid != 0);
		}

		public void SetHero(int seat, HeroData data)
		{
			Array.ForEach(heroDatas, t => { if(t.uid == data.uid) t.uid = 0; });
			heroDatas[seat].uid = data.uid;
			Save();
		}
	}

	[Serializable]
	public class TeamHero
	{
		public int uid;

		public HeroData heroData
		{
			get
			{
				return uid == 0 ? null : Instance.heroDatas.Find(d => d.uid == uid);
			}
		}

		public bool isNull
		{
			get
			{
				return heroData == null;
			}
		}
	}

	/// <summary>
	/// Hero id and star pairs ever owned.
	/// </summary>
	[Serializable]
	public class HerosMap
	{
		public List<int> keys = new List<int>();

		public bool Contains(int heroId, int star)
		{
			return keys.Contains(heroId * 100 + star);
		}

		public void Add(int heroId, int star)
		{
			if(!Contains(heroId, star))
			{
				keys.Add(heroId * 100 + star);
			}
		}
	}
}
