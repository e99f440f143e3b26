/*
 * The enemies of one dungeon run. Generate builds each of the dungeon's tier rounds from its
 * monster row (six seats), or, for a round without one, picks monNums monsters from that round's
 * defMons ids, with the boss joining the last round as an elite. Monsters take the dungeon's
 * level, star and power; each one's drops are rolled from the dungeon's drop rates, and the
 * first-clear heroes are added while the dungeon has no record. awards holds every drop of the
 * run and totalMoney the coins that all monsters carry.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterManager : MonoBehaviour
{
    public Loot[] awards;

    public int totalMoney;

    HeroInfo[][] enemies = new HeroInfo[0][];
    List<Loot>[][] loots = new List<Loot>[0][];

    public void Generate(Model.DungeonDesc desc, int record)
    {
        int rounds = desc.tier;
        enemies = new HeroInfo[rounds][];
        loots = new List<Loot>[rounds][];
        List<Loot> all = new List<Loot>();
        totalMoney = 0;

        for (int r = 0; r < rounds; r++)
        {
            Model.MonsterCsvUnit[] units = r < desc.monsters.Count ? desc.monsters[r] : ChooseUnits(desc, r);
            enemies[r] = new HeroInfo[6];
            loots[r] = new List<Loot>[6];
            for (int i = 0; i < 6; i++)
            {
                if (units[i] == null || units[i].id == 0)
                {
                    continue;
                }
                HeroInfo monster = new UserData.HeroData { heroId = units[i].id, level = desc.level, star = desc.star, power = desc.power }.GetInfo();
                monster.isElite = units[i].isElite;
                enemies[r][i] = monster;
                totalMoney += (int)monster.dropMoney;

                loots[r][i] = new List<Loot>();
                if (desc.drops != null)
                {
                    foreach (Model.Drop drop in desc.drops)
                    {
                        if (Random.value < drop.rate)
                        {
                            loots[r][i].Add(Loot.GenerateLootByItemId(drop.id));
                        }
                    }
                }
                all.AddRange(loots[r][i]);
            }
        }

        if (record == 0 && desc.firstHero != null)
        {
            foreach (int heroId in desc.firstHero)
            {
                all.Add(Loot.GenerateLootByHero(HeroInfo.CreateHero(heroId, GameData.data.heroCsvs[heroId].star, 0, 1)));
            }
        }
        awards = all.ToArray();
    }

    Model.MonsterCsvUnit[] ChooseUnits(Model.DungeonDesc desc, int round)
    {
        List<Model.MonsterCsvUnit> chosen = Model.MonsterCsvUnit.ChooseMonsters(desc.defMons[round], desc.monNums);
        if (round == desc.tier - 1)
        {
            chosen.Add(new Model.MonsterCsvUnit { id = desc.boss, isElite = true });
        }
        Model.MonsterCsvUnit[] units = new Model.MonsterCsvUnit[6];
        chosen.CopyTo(0, units, 0, Mathf.Min(6, chosen.Count));
        return units;
    }

    public HeroInfo[] GetEnemies(int round)
    {
        return enemies[round];
    }

    /// <summary>
    /// One list per right seat.
    /// </summary>
    public List<Loot>[] GetLoots(int round)
    {
        return loots[round];
    }
}
