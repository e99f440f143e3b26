/*
 * The player's save: one instance, loaded from the save folder at first use or made new by
 * Initialize, written whole as JSON by Save. This part holds the purse (coins, gems), the player
 * level and exp from the player rows, stamina, the settings and the change events; the other
 * parts of the class hold heroes, items, quests, gifts, scenes and the shop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public partial class UserData
{
	public static Action onMoneyChanged;
	public static Action OnNameChanged;
	public static Action onGiftChanged;
	public static Action onTimeSynced;
	public static Action onQuestCollected;
	public static Action onSummonBookChanged;
	public static Action onCardStockChanged;

	static UserData _instance;

	public static UserData Instance
	{
		get
		{
			if(_instance == null)
			{
				if(File.Exists(savePath))
				{
					SetInstance(JsonUtility.FromJson<UserData>(File.ReadAllText(savePath)));
				}
				else
				{
					Initialize();
				}
			}
			return _instance;
		}
	}

	static string savePath
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, "userdata.json");
		}
	}

	public static SystemLanguage LANGUEGE
	{
		get
		{
			return Application.systemLanguage;
		}
	}

	public string name = "";
	public int money = 10000;
	public int diamond = 100;
	public int level = 1;
	public int exp;
	public int vigor;
	public bool isVirgin = true;
	public bool isMusicOn = true;
	public bool isSoundOn = true;
	public bool isAuto;
	public bool isSpeedup;
	public bool ISDEBUG_MODE;
	public Dictionary<string, int> guides = new Dictionary<string, int>(){
		{ "NewGameGuide", 0 },
		{ "SummonGuide", 0 },
		{ "TeamFormatGuide", 0 },
		{ "EvolveHeroGuide", 0 }
	};
	public TimeManager timeManager = new TimeManager();

	public static void Initialize()
	{
		SetInstance(new UserData());
		_instance.vigor = _instance.vigorMax;
	}

	static void SetInstance(UserData data)
	{
		_instance = data;
		BattleForceClient.onServerTime = t => _instance.timeManager.Update(t);
		GameData.Instance._researchMgr = new ResearchManager();
		GameData.researchMgr.Update();
		_instance.RefreshSpeedupEffe(false);
	}

	public static void Save(bool needSave = true)
	{
		if(!needSave)
			return;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(savePath, JsonUtility.ToJson(Instance));
	}

	static void MoneyChanged()
	{
		if(onMoneyChanged != null)
			onMoneyChanged();
	}

	#region money
	public void AddMoney(int value)
	{
		money += value;
		MoneyChanged();
	}

	public bool CanPayMoney(int cost)
	{
		return money >= cost;
	}

	public bool PayMoney(int cost, bool needSave)
	{
		if(!CanPayMoney(cost))
			return false;
		money -= cost;
		MoneyChanged();
		Save(needSave);
		return true;
	}

	public void AddDiamond(int value)
	{
		diamond += value;
		MoneyChanged();
	}

	public bool ConsumeDiamond(int cost, bool needSave)
	{
		if(diamond < cost)
			return false;
		diamond -= cost;
		MoneyChanged();
		Save(needSave);
		return true;
	}
	#endregion

	#region level
	Model.PlayerDesc playerDesc
	{
		get
		{
			return GameData.data.playerCsvs[level];
		}
	}

	public float expProgress
	{
		get
		{
			return Mathf.Clamp01((float)exp / playerDesc.exp);
		}
	}

	/// <summary>
	/// Each level's row gives the exp to the next level; a level up adds the row's lvlUpVigor.
	/// At the last row exp stops at that row's need.
	/// </summary>
	public void AddExp(int value, bool needSave = true, bool notify = true)
	{
		exp += value;
		while(exp >= playerDesc.exp)
		{
			if(!GameData.data.playerCsvs.ContainsKey(level + 1))
			{
				exp = playerDesc.exp;
				break;
			}
			exp -= playerDesc.exp;
			vigor += playerDesc.lvlUpVigor;
			level++;
		}
		if(notify)
			MoneyChanged();
		Save(needSave);
	}
	#endregion

	#region vigor
	public int vigorMax
	{
		get
		{
			return playerDesc.maxVigor;
		}
	}

	public void AddVigor(int value, bool needSave)
	{
		vigor += value;
		Save(needSave);
	}

	public bool ConsumeVigor(int value)
	{
		timeManager.UpdateVigor();
		if(vigor < value)
			return false;
		// Regeneration counts from the moment stamina drops below the cap.
		if(vigor >= vigorMax)
			timeManager.lastVigorSyncTime = timeManager.simSyncTimeNow;
		vigor -= value;
		Save();
		return true;
	}

	public void BuyVigor(int value, bool needSave = true)
	{
		AddVigor(value, needSave);
	}
	#endregion

	#region settings
	public void ChangeName(string newName)
	{
		name = newName;
		Save();
		if(OnNameChanged != null)
			OnNameChanged();
	}

	public void ChangeAutoPlay()
	{
		isAuto = !isAuto;
		Save();
	}

	public void ChangeSpeedup()
	{
		isSpeedup = !isSpeedup;
		Time.timeScale = isSpeedup ? 3 : 1;
		Save();
	}

	/// <summary>
	/// 3x speed belongs to Happy Boost users: once the boost has run out the speed-up and its 3x clock go off.
	/// </summary>
	public void RefreshSpeedupEffe(bool needSave)
	{
		if(isSpeedup && !awardManager.isHappyBoostActived)
		{
			isSpeedup = false;
			Time.timeScale = 1;
			Save(needSave);
		}
	}
	#endregion

	public void GainAward(List<Loot> loots, int coins)
	{
		AddMoney(coins);
		if(loots != null)
		{
			loots.ForEach(loot => {
				if(loot.type == LootType.hero)
					AddHero(loot.heroinfo, false);
				else
					ItemManager.AddItem(loot.iteminfo, false);
			});
		}
		Save();
	}
}
