/*
 * Runs a dungeon as a series of rounds against generated monsters. CreateDungeon or
 * EnterDungeonFromGuide clears state, picks music, generates monsters and seats the player's
 * heroes on the left half of the board, then starts a round. Each round hands that round's enemies
 * to the battle. The battle's onBattleOver event then either starts the next round, opens the lose
 * panel, or, after the last round, grants loot, coins, experience and stars through the settle
 * screen. round is shared state: it is -1 after Clear and is raised before each battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDefine;
using System;

public class Dungeon : Singleton<Dungeon>
{
    public Battle battle;
    public BattlePrepareController battlePrepare;
    public SettingPanel settingPanel;
    public RewardController reward;
    public SettleController settle;
    public LosePanel losePanel;
    public MonsterManager monsterManager;

    public DungeonInfo dungeonInfo;
    public Model.DungeonDesc desc;
    public int round;
   
    public int totalMoney;
    public int totalItems;

    public bool IsFromGuide;

    /// <summary>
    /// Set whenever round changes so that roundMaxHp is recomputed on its next read.
    /// </summary>
    private bool roundDirty;

    private float _roundMaxHp;
    public float roundMaxHp
    {
        get
        {
            // Takes the largest hp among this round's enemy HeroInfos and the living left-side
            // heroes. _roundMaxHp is only ever raised through Mathf.Max and is never reset, so a
            // larger value from an earlier round is kept.
            if (roundDirty)
            {
                roundDirty = false;
                HeroInfo[] monsters = monsterManager.GetEnemies(round);
                Array.ForEach(monsters, hi => 
                {
                    if (hi != null)
                    {
                        _roundMaxHp = Mathf.Max(hi.hp, _roundMaxHp);
                    }
                });
                Board.Instance.GetSideHeroes(false).ForEach(hi =>
                {
                    if (hi != null)
                    {
                        _roundMaxHp = Mathf.Max(hi.hp, _roundMaxHp);
                    }
                });
            }
            return _roundMaxHp;
        }
    }

    /// <summary>
    /// Left-team HeroInfos indexed by seat; null entries become empty seats in Board.CreateHeroes.
    /// </summary>
    public HeroInfo[] his = new HeroInfo[6];



    void OnEnable()
    {
        // Subscribed only while enabled, so round transitions stop while this object is disabled.
        battle.onBattleOver += OnBattleOver;
    }

    void OnDisable()
    {
        battle.onBattleOver -= OnBattleOver;
    }

    public void EnterDungeonFromGuide(HeroInfo[] heros, DungeonInfo dungeonInfo)
    {
        IsFromGuide = true;

        this.dungeonInfo = dungeonInfo;

        Singleton<HUD>.Instance.Clear();
        Clear();

        settingPanel.PlayMusic(GameData.gameConfig.musicName_guide);

        // The guide run uses record 0 and the supplied heroes instead of the saved team.
        monsterManager.Generate(dungeonInfo.desc, 0);
        Board.Instance.CreateHeroes(heros, false);

        StartNextBattle();
        settle.Hide();
    }

    public void CreateDungeon(int fromRound = -1)
    {
        IsFromGuide = false;

        Singleton<HUD>.Instance.Clear();

        CreateDungeon(dungeonInfo, fromRound);

        settle.Hide();
    }

    void CreateDungeon(DungeonInfo info, int fromRound = -1)
    {
        Clear();

        print(info.scene + ":" + GameTool.GetMusicNameBySceneId(info.scene));
        settingPanel.PlayMusic(GameTool.GetMusicNameBySceneId(info.scene));
        // Clear has already nulled his, so seats without a hero stay null.
        for (int i = 0; i < his.Length; i++)
        {
            if (UserData.Instance.teamSet.heroDatas[i] != null && !UserData.Instance.teamSet.heroDatas[i].isNull)
            {
                his[i] = UserData.Instance.teamSet.heroDatas[i].heroData.GetInfo(true);
            }
        }

        monsterManager.Generate(info.desc, info.record);
        Board.Instance.CreateHeroes(his, false);

        // -1 starts at round 0; otherwise play resumes at fromRound + 1, so fromRound 2 starts
        // round 3.
        if (fromRound == -1)
        {
            StartNextBattle();
        }
        else
        {
            StartNextBattleFrom(fromRound);
        }
    }

    void StartNextBattle()
    {
        // Clear leaves round at -1, so the first battle is round 0.
        ++round;
        roundDirty = true;
        battle.CreateBattle(monsterManager.GetEnemies(round));
        battle.Prepare(round);
    }

    void StartNextBattleFrom(int fromRound)
    {
        round = fromRound + 1;
        roundDirty = true;
        battle.CreateBattle(monsterManager.GetEnemies(round));
        battle.Prepare(round);
    }

    void OnBattleOver(bool result)
    {
        if (result)
        {
            // Rounds are zero-based, so with tier 5 the reward follows a win in round 4.
            if (round == dungeonInfo.tier - 1)
            {
                StartReward();
            }
            else
            {
                StartNextBattle();
            }
        }
        else
        {
            GameOver();
        }
    }

    void StartReward()
    {
        List<Loot> loots = TakeLoots(dungeonInfo, monsterManager);
        UserData.Instance.GainAward(loots, monsterManager.totalMoney);
        UserData.Instance.AddExp(dungeonInfo.exp, true, true);

        UserData.Instance.RefreshSpeedupEffe(false);

        int star = GetDungeonStar(battle.GetDeadHero());
        dungeonInfo.DungeonWin(star);

        settle.pickedLoots = loots;
        settle.pickedCoins = monsterManager.totalMoney;
        settle.stars = star;
        settle.dungeonInfo = dungeonInfo;

        settle.Show();
    }

    // The loot of the generated run that a win grants, shared with the sweep; an event run counts
    // against today's runs.
    public static List<Loot> TakeLoots(DungeonInfo dungeonInfo, MonsterManager monsterManager)
    {
        List<Loot> loots = new List<Loot>();
        Array.ForEach(monsterManager.awards, loot =>
        {
            // Skips empty award slots.
            if (loot == null || loot.type == LootType.None) return;
            loots.Add(loot);
        });

        if (dungeonInfo.isSpecialDungeon)
        {
            dungeonInfo.sceneInfo.farmedTimes++;
            // An all-money loot list, including an empty one, is turned into a coin total and
            // loots becomes null, so only coins are granted and shown.
            bool isCoinDungeon = true;
            loots.ForEach(loot=>
            {
                if (loot.iteminfo.type != Model.ItemType.money)
                {
                    isCoinDungeon = false;
                }
            });

            if (isCoinDungeon)
            {
                monsterManager.totalMoney = 0;
                loots.ForEach(loot =>
                {
                    monsterManager.totalMoney += loot.iteminfo.coinQuantity;
                });
                loots = null;
            }
        }
        return loots;
    }

    int GetDungeonStar(int deadAmount)
    {
        // 0 dead heroes give 3 stars, 1 gives 2, and 2 or more give 1.
        return deadAmount >= 2 ? 1 : 3 - deadAmount;
    }

    void StartSettle()
    {
        settle.Show();
    }

    void GameOver()
    {
        losePanel.dungeonInfo = dungeonInfo;
        losePanel.Show();
    }

    IEnumerator ShowGameWin()
    {
        yield break;
    }

    void EndDungeon()
    {

    }

    void Clear()
    {
        totalMoney = 0;
        totalItems = 0;
        // -1 so that the next StartNextBattle moves to round 0.
        round = -1;

        for (int i = 0; i < his.Length; i++)
        {
            his[i] = null;
        }

        battlePrepare.RewindAllPrepareJingle();
    }
}
