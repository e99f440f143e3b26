/*
 * Combines a scene's table entry with the player's saved SceneData. One instance per scene is kept
 * by UserData.sceneMgr, so the selected difficulty is shared by every caller. Special scenes
 * (type 1, the event dungeons) hold difficulty-0 dungeons, open from their unlock level on the
 * weekdays whose farmTimes entry is above 0, and can be farmed that many times a day.
 */
using System.Collections.Generic;

public class SceneInfo
{
	public int id;

	UserData.SceneData _sceneData;
	Model.SceneDesc _desc;
	int _difficulty;
	List<DungeonInfo> _dungeonInfos;
	List<SceneAwardInfo> _sceneAwardInfos;

	public static SceneInfo GetInfo(int sceneId)
	{
		return UserData.Instance.sceneMgr.sceneInfos.Find(s => s.id == sceneId);
	}

	public static SceneInfo Create(UserData.SceneData data)
	{
		SceneInfo info = new SceneInfo() { id = data.id, _sceneData = data };
		info._difficulty = info.isSpecial ? 0 : 1;
		return info;
	}

	public Model.SceneDesc desc
	{
		get
		{
			if (_desc == null)
			{
				_desc = GameData.data.sceneCsvs[id];
			}
			return _desc;
		}
	}

	public bool isSpecial
	{
		get
		{
			return desc.type == 1;
		}
	}

	public string name
	{
		get
		{
			return desc.name;
		}
	}

	public string nameImage
	{
		get
		{
			return desc.image;
		}
	}

	public int star
	{
		get
		{
			return _sceneData.star;
		}
	}

	public int maxStar
	{
		get
		{
			return desc.maxStar;
		}
	}

	// Event scenes open by player level, like their dungeons; others by the saved flag.
	public bool unlocked
	{
		get
		{
			return _sceneData.unlocked || isSpecial && UserData.Instance.level >= desc.unlockLevel;
		}
	}

	public bool isOpen
	{
		get
		{
			return unlocked && (!isSpecial || farmLimit > 0);
		}
	}

	// Today's farm limit, by the server-synced weekday (0 is Monday).
	public int farmLimit
	{
		get
		{
			return desc.farmTimes[UserData.Instance.timeManager.dayIndex];
		}
	}

	public int farmedTimes
	{
		get
		{
			return _sceneData.farmedTimes;
		}
		set
		{
			_sceneData.farmedTimes = value;
		}
	}

	public string farmStr
	{
		get
		{
			return string.Format("{0}/{1}", farmLimit - farmedTimes, farmLimit);
		}
	}

	public int difficulty
	{
		get
		{
			return _difficulty;
		}
		set
		{
			SelectDifficulty(value);
		}
	}

	public void SelectDifficulty(int diff)
	{
		if (_difficulty != diff)
		{
			_difficulty = diff;
			_dungeonInfos = null;
		}
	}

	// The scene's dungeons at the selected difficulty, by number.
	public List<DungeonInfo> dungeonInfos
	{
		get
		{
			if (_dungeonInfos == null)
			{
				List<Model.DungeonDesc> descs = new List<Model.DungeonDesc>(GameData.data.dungeonCsvs.Values);
				descs = descs.FindAll(d => d.scene == id && d.difficulty == _difficulty);
				descs.Sort((d1, d2) => d1.no.CompareTo(d2.no));
				_dungeonInfos = descs.ConvertAll(d => DungeonInfo.GetDungeonInfo(d.Id));
			}
			return _dungeonInfos;
		}
	}

	// One reward per entry of the table's awards, the n-th for (n+1)*10 stars.
	public List<SceneAwardInfo> sceneAwardInfos
	{
		get
		{
			if (_sceneAwardInfos == null)
			{
				_sceneAwardInfos = new List<SceneAwardInfo>();
				for (int i = 0; i < desc.awards.Length; i++)
				{
					_sceneAwardInfos.Add(new SceneAwardInfo() { index = i, itemInfo = ItemInfo.CreateItem(desc.awards[i]), sceneData = _sceneData });
				}
			}
			return _sceneAwardInfos;
		}
	}
}
