/*
 * Persistent singleton that loads the encrypted "data" tables and the GameConfig asset, exposes
 * them through static properties, and applies the saved language. AdjustData builds each dungeon's
 * drop list and then records, for every item, the lowest-ranked dungeon that drops it.
 */
using System;
using System.Collections.Generic;
using Model;
using Lanroro;
using UnityEngine;

public class GameData : Singleton<GameData> {
    Data _data;
    GameConfig _gameConfig;
    public ResearchManager _researchMgr;

    public static Data data {
        get {
            return Instance._data;
        }
    }

    public static GameConfig gameConfig {
        get {
            return Instance._gameConfig;
        }
    }

    public static ResearchManager researchMgr {
        get {
            return Instance._researchMgr;
        }
    }

    void Awake() {
        DontDestroyOnLoad(gameObject);
        // Data must load before RefreshLanguege, which reads GameData.data to swap text.
        _data = FileManager.LoadEncryptResourceObject<Data>("data");
        _gameConfig = Resources.Load<GameConfig>("GameConfig");
        AdjustData(_data);
        Language.RefreshLanguege();
    }

    void Start() {
        SingletonAuto<Linker>.Instance.Init();
        Soomla.Store.SoomlaStore.Initialize(new Soomla.Store.Example.LanroroStoreAssets());
    }

    public static float GetHeroExp(HeroInfo heroinfo) {//經驗

        return heroinfo.maxExp;
    }

    public static void AdjustData(Data data) {

        AdjustDungeonDesc(data);
    }


    static void AdjustDungeonDesc(Data data) {
        // dropList with boss then material in scene desc 
        foreach (var desc in data.dungeonCsvs.Values) {
            List<int> drop = new List<int>();
            // The boss id goes first in the list, and only when soulRate is positive.
            if (desc.soulRate > 0) {
                drop.Add(desc.boss);
            }
            for (int i = 0; i < desc.materialValues.Length; i++) {
                if (desc.materialValues[i] > 0) {

                    // material no wont start before 1
                    int materialNo = Mathf.Max(1, (desc.materialStar + i - 1));
                    foreach (int nId in desc.materialSerie) {
                        drop.Add(nId + materialNo);
                    }
                }
            }
            // Drops repeated ids and keeps each first occurrence, so the boss stays first.
            drop.Unique();
            desc.dropList = drop.ToArray();
        }

        ItemCsvSourceDropFresh(data);
    }

    static void ItemCsvSourceDropFresh(Data data) {
        List<DungeonDesc> ascDesc = new List<DungeonDesc>();
        ascDesc.AddRange(data.dungeonCsvs.Values);
        // Dungeons with difficulty 0 never count as a source.
        ascDesc.RemoveAll((d) => d.difficulty == 0);//列表移除特定條件的元素
        // Rank is level + 7 × difficulty: level 5 at difficulty 1 scores 12, and level 2 at
        // difficulty 2 scores 16.
        ascDesc.Sort((d1, d2) => (d1.level + (d1.difficulty * 7)).CompareTo(d2.level + (d2.difficulty * 7)));//列表排序和比較方式指定
        foreach (var item in data.itemCsvs.Values) {//來源分配
            // Find returns the lowest-ranked dungeon whose dropList has the item id. Items with no
            // match keep their previous sourceDungeon.
            var targetDugeon = ascDesc.Find((d) => Array.Exists(d.dropList, (id) => id == item.Id));//取得目標副本
            if (targetDugeon != null) {
                item.sourceDungeon = targetDugeon.Id;
            }

        }
    }
}
