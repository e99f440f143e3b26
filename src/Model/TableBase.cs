/*
 * Declares the serializable record types of the game's data tables, each deriving from BaseModel
 * and holding only public fields with no behaviour of its own. Text fields come in a base form
 * plus EN and CN variants, and LanguegeDesc keeps en and cn strings side by side under one
 * stringName. In the code shown, ResearchDesc is the only record read and written at runtime.
 * ResearchManager files each one by its job, and Research stamps a player level onto it, sorts by
 * sort and turns type and property into bonus lists.
 */
using System;

using System.Collections.Generic;

using UnityEngine;



namespace Model

{
    /// <summary>
    /// Skill record; preface, transmission and final hold ids of other skills as plain int arrays,
    /// so nothing here checks that those ids exist.
    /// </summary>
    [System.Serializable]
    public class SkillDesc  : BaseModel
    {

        // 技能名字
        public string name;

        // name that in English language
        public string nameEN;

        // 中文
        public string nameCN;

        // 技能描述
        public string description;

        // 技能描述 英文
        public string descriptionEN;

        // 技能描述 中文
        public string descriptionCN;

        // 升级描述
        public string[] lvlDesc;

        /// <summary>
        /// Unlike lvlDesc, which is an array, the EN and CN level texts are each a single string.
        /// </summary>
        public string lvlDescEN;

        public string lvlDescCN;

        // 技能图标
        public string image;

        public string se;

		// 目标选择
		public TargetChoice targetChoice;

        // 主动技能?
        public bool active;

        // 是否作为光环 (被动技才有效)
        public bool preActive;

        // 是否可升级
        public bool canUpgrade;

        // 解锁星级
        public int unlockStar;

        // 冷却回合
        public int cooldown;

        // 第一回合冷却
        public int firstCd;

        // 技能等级
        public int level;

        // 穿透
        public bool isPierce;

        // 基础成功率
        public float baseRate;

        // 基础数值
        public float baseValue;

        // 固定数值
        public float fixValue;

        // 提升数值
        public float lvlValue;

        // 技能效果
        public Effect[] effects;

        // 前置技能 决定是否可以使用此技能
        public int[] preface;

        // 传递技能 先组装技能(最终技能)
        public int[] transmission;

        // 最终技能 后组装技能
        public int[] final;

    }


    /// <summary>
    /// Animation record; chainId and standbyId refer to other records by id, and nothing here
    /// resolves them.
    /// </summary>
    [System.Serializable]
    public class AnimationDesc : BaseModel
    {
        public string name;
        public int layer;
        public float waitTime;
        public float fullTime;
        public AnimationType type;
        public int transType;
        public int[] chainId;
        public int standbyId;
    }
    /// <summary>
    /// Dungeon record; vigor here is an int cost figure, and the unlock arrays and preDungon list
    /// other records by id.
    /// </summary>
    [System.Serializable]
    public class DungeonDesc : BaseModel
    {
        public int scene;
        public int difficulty;
        public int no;
        public int vigor;
        public string name;

        public string nameEN;
        public string nameCN;

        public bool unlock;
        public int unlockLvl;
        public int[] unlockDungeon;
        public int[] unlockScene;
        public int[] preDungon;
        public int star;
        public int level;
        public int power;
        public int tier;
        public int boss;
        public int[] speMons;
        public int terrain;
        public int playerExp;
        public int exp;
        public float dropMoney;
        public int[] firstHero;
        public float cardRate;
        public float soulRate;
        public int[] materialSerie;
        public int materialStar;
        public float[] materialValues;
        public float cardNum;
        public float soulNum;
        public float materialNum;
        public int[] dropList;
        public Drop[] drops;
        /// <summary>
        /// Each list entry is an array of MonsterCsvUnit, while defMons stores plain ids in a
        /// jagged int array.
        /// </summary>
        public List<MonsterCsvUnit[]> monsters;
        public int[][] defMons;
        public int monNums;
    }

    [System.Serializable]
    public class TerrainDesc : BaseModel
    {
        public string background;
        public string[] tile;
    }

    /// <summary>
    /// Research record. job must map to 1 through 6 for ResearchManager, which indexes its array
    /// with (int)job - 1.
    /// </summary>
    [System.Serializable]
    public class ResearchDesc : BaseModel
    {
        public Job job;
        public string icon;
        /// <summary>
        /// Only ResearchType.prop entries feed the property list that Research builds.
        /// </summary>
        public ResearchType type;
        public Property[] property;
        public int value;
        /// <summary>
        /// Research.AddResearch overwrites this with the player's level, so every holder of this
        /// record sees the last level written; RefreshProperties only uses records whose level is
        /// above 1.
        /// </summary>
        public int level;
        /// <summary>
        /// Ascending key for Research.Sort.
        /// </summary>
        public int sort;
    }

    /// <summary>
    /// Item record; sourceDungeon is an id while sourceDrop is free text.
    /// </summary>
    [System.Serializable]
    public class ItemDesc : BaseModel
    {
        public int sortIndex;

        public ItemType type;
        public string name;

        public string nameEN;
        public string nameCN;

        public string description;

        public string descriptionEN;
        public string descriptionCN;

        public int star;

        public int summonId;
        public int summonStar;

        public int summonCost;
        public string image;
        public Property[] property;
        public float deltaValue;
        public int price;
        public float value;
        public int diamond;
        public int sourceDungeon;
        public string sourceDrop;
    }


    /// <summary>
    /// Localisation record holding the English and Chinese text for one stringName.
    /// </summary>
    [System.Serializable]
    public class LanguegeDesc : BaseModel
    {
        public string stringName;

        public string en;
        public string cn;
    }

    /// <summary>
    /// Level record with both per-level exp and a running totalExp.
    /// </summary>
    [System.Serializable]
    public class LevelDesc : BaseModel
    {
        public int exp;
        public int totalExp;
        public int skillCost;
        public float coinValue;
    }

    [System.Serializable]
    public class EfficiencyDesc : BaseModel
    {
        public string name;
        public float value;
    }
    /// <summary>
    /// Star record pairing a level range, baseLevel to maxLevel, with growth factors.
    /// </summary>
    [System.Serializable]
    public class StarDesc : BaseModel
    {
        public int baseLevel;
        public int maxLevel;
        public float lvlUpExpPlus;
        public float levelUpPlus;
        public int upgradePower;
    }
    [System.Serializable]
    public class PowerDesc : BaseModel
    {
        public int powerUpStar;
    }
    /// <summary>
    /// Equipment record; property holds the base bonuses and levelProperty a separate per-level
    /// set, with powerUpsArr alongside the single powerUps count.
    /// </summary>
    [System.Serializable]
    public class EquipmentDesc : BaseModel
    {
        public int serie;
        public string name;

        public string nameEN;
        public string nameCN;

        public Job job;
        public int slot;
        public string image;
        public int star;
        public Property[] property;
        public float sumValue;
        public Property[] levelProperty;
        public float deltaValue;
        public int[] powerItem;
        public int powerNum;
        public int powerUps;
        public int[] powerUpsArr;
    }

    [System.Serializable]
    public class SceneDesc : BaseModel
    {
        public bool unlock;
        public int type;
        public string name;

        public string nameEN;
        public string nameCN;

        public string image;
        public int unlockLevel;
        public string ico;
        public int[] farmTimes;
        public int maxStar;
        public int unlockDungeon;
        public int[] awards;
    }

    [System.Serializable]
    public class ShopDesc : BaseModel
    {
        public int goodsNum;
        public int soulNum;
        public int soulStar;
        public float payRate;
        public int[] itemStar;
        public float moneyRate;
    }

    [System.Serializable]
    public class SecjobDesc : BaseModel
    {
        public Job mainJob;
        public Job secJob;
        public int skill;
        public Property[] properties;
        public float[] value;
    }

    /// <summary>
    /// Summon record whose floor and ceiling bound a range, with includeRare as a flag.
    /// </summary>
    [System.Serializable]
    public class SummonDesc : BaseModel
    {
        public int floor;
        public int ceiling;
        public bool includeRare;
        public string name;
        public string image;
        public int costGem;
    }

    [System.Serializable]
    public class QuestDesc : BaseModel
    {
        //0 = main
        //1 = day
        //2 = achievment
        //3 = week
        public int type;

        //if type = 1 
        //0 = login
        //1 = question
        //2 = assault
        //3 = arena
        public QuestTarget target;

        public string name;
        public string nameEN;
        public string nameCN;

        public string description;
        public string descriptionEN;
        public string descriptionCN;
        public int progress;
        public int money;
        public int diamond;
        public int exp;
    }

    [System.Serializable]
    public class EvolveDesc : BaseModel
    {
        public int sprirtCost;
        public int power;
    }

    [Serializable]
    public class PlayerDesc : BaseModel
    {
        public int maxVigor;
        public int lvlUpVigor;
        public int exp;
    }
}
