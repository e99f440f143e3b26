/*
 * Combines a dungeon's static table entry, looked up lazily by id, with the player's saved
 * DungeonData to answer display, unlock and reward questions. Instances must come from
 * GetDungeonInfo, because that is the only place the saved data is attached. The monster and loot
 * lists are built once on first read and cached. DungeonWin is the entry point after a victory. It
 * fires quest events by difficulty or scene, unlocks follow-up content on the first clear, stores
 * a better star record and then saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



[System.Serializable]

public class DungeonInfo
{
	public int id;
	
	[NonSerialized]
	SceneInfo _sceneInfo;
	
	/// <summary>
	/// Set only by GetDungeonInfo. The record property and the unlock state of normal dungeons read
	/// it, so they depend on construction through that factory.
	/// </summary>
	UserData.DungeonData _dungeonData;

	public int sweepScroll = 1;
	
	Model.DungeonDesc _desc;
	Model.TerrainDesc _terrainDesc;

	List<HeroInfo> _monsters;

	public string name
	{
		get
		{ 
			// Special dungeons (difficulty 0) show the bare name. Others are prefixed with scene
			// and number; for example, scene 3, no 5 and name "Cave" gives "3-5 Cave".
			return isSpecialDungeon ? desc.name : string.Format ("{0}-{1} {2}",desc.scene,desc.no,desc.name);
		}
	}
	
	public string dunItemTitleStr{
		get{
			return string.Empty;
		}
	}
	
	public int scene
	{
		get
		{
			return desc.scene;
		}
		
	}
	
	public SceneInfo sceneInfo
	{
		get
		{
			// The SceneInfo is fetched once and reused; the field is NonSerialized, so it is
			// fetched again after deserialization.
			if(_sceneInfo==null)
			{
				_sceneInfo=SceneInfo.GetInfo(scene);
			}
			return _sceneInfo;
		}
		
	}
	
	public int difficulty
	{
		get
		{
			return desc.difficulty;
		}
		
	}
	
	public bool isSpecialDungeon
	{
		get
		{
			return difficulty==0;
		}
	}
	
	public int tier
	{
		get
		{
			return desc.tier;
		}
		
	}
	
	public int no
	{
		get
		{
			return desc.no;
		}
		
	}
	
	public int vigor
	{
		get
		{
			return desc.vigor;
		}
		
	}
	
	public int reviveGem
	{
		get
		{
			return 5;
		}
		
	}
	
	public int record
	{
		get
		{
			return dungeonData.star;
		}
		
	}
	
	public int level
	{
		get
		{
			return desc.level;
		}
		
	}
	public int star
	{
		get
		{
			return desc.star;
		}
		
	}
	public int power
	{
		get
		{
			return desc.power;
		}
		
	}
	
	public bool unlocked
	{
		get
		{
			// Special dungeons open by player level, or always in debug mode. Normal dungeons use
			// the saved unlocked flag.
			return isSpecialDungeon?(UserData.Instance.ISDEBUG_MODE?true:UserData.Instance.level>=desc.unlockLvl):dungeonData.unlocked;
		}
	}
	
	public int exp
	{
		get
		{
			return desc.playerExp;
		}
		
	}
	
	public int heroExp
	{
		get
		{
			return desc.exp;
		}
		
	}


	public int sweepVigor{
		get{
			return desc.vigor;
		}
	}
	
	UserData.DungeonData dungeonData
	{
		
		get
		{
			return _dungeonData;
		}
	}
	
	
	public Model.DungeonDesc desc
	{
		get
		{
			// A missing id is logged and null is returned. Because _desc stays null, the lookup is
			// retried on every later read.
			if(_desc==null)
			{
				if(!GameData.data.dungeonCsvs.TryGetValue(id,out _desc))
				{
					Debug.Log("Invalid Dungeon Desc Id:"+id);
				}
			}
			return _desc;
		}
		
	}
	public Model.TerrainDesc terrainDesc
	{
		get
		{
			if(_terrainDesc==null)
			{
				if(!GameData.data.terrainCsvs.TryGetValue(desc.terrain,out _terrainDesc))
				{
					Debug.Log("Invalid Terrain Desc Id:"+desc.terrain);
				}
			}
			return _terrainDesc;
		}
		
	}
	

	public List<HeroInfo> monsters
	{
		get
		{
			
			if(_monsters ==null)
			{
				_monsters=new List<HeroInfo>();
				List<int> monsListId=new List<int>();
				
				// The boss is added first, then every id from each defender group. The combined
				// list goes through Unique before any hero is created.
				monsListId.Add(desc.boss);
				
				foreach(int[] def in desc.defMons)
				{
					foreach(int monsId in def)
					{
						
						monsListId.Add(monsId);
					}
				}
				monsListId.Unique();
				
				foreach(int monsId in monsListId)
				{
					// Each monster takes the dungeon's star, power and level. Non-card heroes then
					// have their star reset to the fixed value from their own table entry.
					HeroInfo monster=HeroInfo.CreateHero(monsId,star,power,level);
					
					//for card,hero star is dynamic
					if(!monster.hDesc.isCard)
					{
						monster.data.star=monster.hDesc.star;
					}
					_monsters.Add(monster);
				}
			}
			return _monsters;
		}
	}
	
	public static DungeonInfo GetDungeonInfo(int id)
	{
		return GetDungeonInfo(UserData.Instance.sceneMgr.FindDungeonData(id));	
	}
	
	public static DungeonInfo GetDungeonInfo(UserData.DungeonData data)
	{
		return new DungeonInfo(){id=data.id,_dungeonData=data};
	}
	List<Loot> _loots;
	public List<Loot> loots
	{
		get
		{
			// Reading monsters here also forces the monster list to be built. The loot list itself
			// is built once, from desc.dropList.
			if(_loots==null && monsters!=null)
			{
				_loots=new List<Loot>();
				foreach(int dropId in desc.dropList)
				{
					_loots.Add(Loot.GenerateLootByItemId(dropId));
				}
				// Loots are ordered by type ascending, then star descending, then id ascending.
				// For example, two loots of the same type with stars 3 and 5 end up with the
				// 5-star first.
				_loots.Sort((l1,l2)=>{
					int compare = l1.type.CompareTo(l2.type);
					if(compare == 0)
					{
						compare = l2.iteminfo.star.CompareTo(l1.iteminfo.star);
					}
					if(compare == 0)
					{
						compare = l1.iteminfo.id.CompareTo(l2.iteminfo.id);
					}
					return compare;
				});
			}
			return _loots;
		}
	}
	
	public void UnlockNext(bool needSave=true)
	{
		Debug.Log("unlock");
		if(desc.unlockDungeon!=null)
		{
			foreach(int dungeonId in desc.unlockDungeon)
			{
				Debug.Log("unlock dungeon :"+dungeonId);
				// Each dungeon and scene in the unlock lists is tried with false; the results are
				// collected and a single UserData.Save(needSave) runs after both loops.
				if(!UserData.Instance.sceneMgr.TryUnlockDungeon(dungeonId,false))
				{
					Debug.LogWarning("Can't unlock dungeon id:"+dungeonId);
				}
			}
		}
		if(desc.unlockScene!=null)
		{
			foreach(int sceneId in desc.unlockScene)
			{
				Debug.Log("unlock scene :"+sceneId);
				if(!UserData.Instance.sceneMgr.TryUnlockScene(sceneId,false))
				{
					Debug.LogWarning("Can't unlock scene id:"+sceneId);
				}
			}
		}
		UserData.Save(needSave);
	}
	
	public void DungeonWin(int newRecord)
	{
		// Every normal difficulty counts toward DungeonAny. Difficulty 2 and 3 also fire their own
		// quest events, so a difficulty-3 win fires two events.
		if(difficulty>0)
		{
			UserData.QuestManager.events[Model.QuestTarget.DungeonAny]();
			if(difficulty==2)
				UserData.QuestManager.events[Model.QuestTarget.DungeonHard]();
			if(difficulty == 3)
				UserData.QuestManager.events[Model.QuestTarget.DungeonHell]();
		}
		else
		{
			switch(desc.scene)
			{
				//case 101 represents dungeons for extra gold
				case 101:
					UserData.QuestManager.events[Model.QuestTarget.DungeonGold]();
				break;
				//case 102 & 103 represents dungeons for extra equipment materials
				case 102:
					UserData.QuestManager.events[Model.QuestTarget.DungeonMaterial]();
				break;
				case 103:
					UserData.QuestManager.events[Model.QuestTarget.DungeonMaterial]();
				break;
				case 104:
					UserData.QuestManager.events[Model.QuestTarget.DungeonSlame]();
				break;
				case 105:
					UserData.QuestManager.events[Model.QuestTarget.DungeonRaid]();
				break;
			default:
				break;
			}
		}

		Debug.Log(string.Format("old record:{0} newRecord:{1}",record,newRecord));
		
		bool needSave=false;
		
		// The first-clear check must read record before the star is updated below, otherwise a
		// first win would no longer see 0 and UnlockNext would be skipped.
		if(record == 0)
		{		
			needSave=true;
			UnlockNext(false);
		}
		
		if(newRecord > record)
		{
			needSave=true;
			dungeonData.star=newRecord;
		}
		
		// needSave is set by either change. For example, old record 0 and new 3 unlocks,
		// stores 3 and saves with true, while old 3 and new 2 changes nothing and passes false.
		UserData.Save(needSave);
	}



}
