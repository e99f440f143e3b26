/*
 * The player's saved scene and dungeon progress: one SceneData per scene (unlock, today's farm
 * count, collected star rewards) and one DungeonData per dungeon (unlock, best star record).
 * Entries are created on first lookup, unlocked as the table says. SceneMgr also keeps the
 * SceneInfo of every scene in the table, built once per load and shared by all callers.
 */
using System;
using System.Collections.Generic;

public partial class UserData
{
	public static Action onSceneAwardChanged;

	public SceneMgr sceneMgr = new SceneMgr();

	[Serializable]
	public class DungeonData
	{
		public int id;
		public int star;
		public bool unlocked;
	}

	[Serializable]
	public class SceneData
	{
		public int id;
		public bool unlocked;
		public int farmedTimes;
		public List<int> awardsCollected = new List<int>();

		// The stars of a scene are the best records of all its dungeons, every difficulty.
		public int star
		{
			get
			{
				int sum = 0;
				Instance.sceneMgr.dungeonDatas.ForEach(d => {
					Model.DungeonDesc desc;
					if (GameData.data.dungeonCsvs.TryGetValue(d.id, out desc) && desc.scene == id)
					{
						sum += d.star;
					}
				});
				return sum;
			}
		}

		public void GainAward(int index)
		{
			awardsCollected.Add(index);
			if (onSceneAwardChanged != null)
				onSceneAwardChanged();
		}
	}

	[Serializable]
	public class SceneMgr
	{
		public List<SceneData> sceneDatas = new List<SceneData>();
		public List<DungeonData> dungeonDatas = new List<DungeonData>();

		[NonSerialized]
		List<SceneInfo> _sceneInfos;

		public List<SceneInfo> sceneInfos
		{
			get
			{
				if (_sceneInfos == null)
				{
					_sceneInfos = new List<SceneInfo>();
					List<int> ids = new List<int>(GameData.data.sceneCsvs.Keys);
					ids.Sort();
					ids.ForEach(id => _sceneInfos.Add(SceneInfo.Create(FindSceneData(id))));
				}
				return _sceneInfos;
			}
		}

		public List<SceneInfo> normalSceneInfos
		{
			get
			{
				return sceneInfos.FindAll(s => !s.isSpecial);
			}
		}

		public List<SceneInfo> specialSceneInfos
		{
			get
			{
				return sceneInfos.FindAll(s => s.isSpecial);
			}
		}

		public SceneData FindSceneData(int id)
		{
			SceneData data = sceneDatas.Find(s => s.id == id);
			if (data == null)
			{
				data = new SceneData() { id = id, unlocked = GameData.data.sceneCsvs[id].unlock };
				sceneDatas.Add(data);
			}
			return data;
		}

		public DungeonData FindDungeonData(int id)
		{
			DungeonData data = dungeonDatas.Find(d => d.id == id);
			if (data == null)
			{
				data = new DungeonData() { id = id, unlocked = GameData.data.dungeonCsvs[id].unlock };
				dungeonDatas.Add(data);
			}
			return data;
		}

		// Opening a scene also opens its first dungeon.
		public bool TryUnlockScene(int id, bool needSave)
		{
			if (!GameData.data.sceneCsvs.ContainsKey(id))
				return false;
			FindSceneData(id).unlocked = true;
			int dungeonId = GameData.data.sceneCsvs[id].unlockDungeon;
			if (dungeonId > 0)
				TryUnlockDungeon(dungeonId, false);
			Save(needSave);
			return true;
		}

		public bool TryUnlockDungeon(int id, bool needSave)
		{
			if (!GameData.data.dungeonCsvs.ContainsKey(id))
				return false;
			FindDungeonData(id).unlocked = true;
			Save(needSave);
			return true;
		}

		// Daily reset at 5 a.m.: the event dungeons can be farmed again.
		public void Reset()
		{
			sceneDatas.ForEach(s => s.farmedTimes = 0);
		}
	}
}
