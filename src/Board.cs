/*
 * Holds the twelve-seat battle board: seats 0–5 are the left team and 6–11 the right. Each side
 * has a front row (0–2, 6–8) and a back row (3–5, 9–11) of three columns. GetTargets is the single
 * entry that maps a Model.TargetChoice to one of the private selectors, and every selector works
 * from the heros array and skips empty or dead heroes. Enemy selectors read the half opposite the
 * acting hero and ally selectors read its own half. The Create and Set methods fill that array
 * from team or monster data before a battle, and UpdateLayers rebuilds draw order from it.
 */
using GameDefine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Board : Singleton<Board>
{
    public readonly static int MAX_SEATS = 12;
    /// <summary>
    /// Columns per row; seat % LINE_NUM gives a seat's column, so seats 1, 4, 7 and 10 share column
    /// 1.
    /// </summary>
    private readonly static int LINE_NUM = 3;
    private readonly static int[] FRONT = { 0, 1, 2, 6, 7, 8 };
    private readonly static int[] BACK = { 3, 4, 5, 9, 10, 11 };
    /// <summary>
    /// For each seat, the five other seats of its own side, in the order GetSpawnTarget and
    /// GetCleaveTargets try them. Rows 0–2 match the GetStandardSeatPriorities order for those
    /// seats with the seat itself removed, and rows 6–11 repeat rows 0–5 shifted by 6.
    /// </summary>
    private readonly static int[,] NEARBY =
    {
        { 1, 3, 2, 4, 5 },
        { 0, 2, 4, 3, 5 },
        { 1, 5, 0, 4, 3 },
        { 0, 4, 1, 2, 5 },
        { 1, 3, 5, 0, 2 },
        { 2, 4, 1, 3, 0 },

        { 7, 9, 8, 10, 11 },
        { 6, 8, 10, 9, 11 },
        { 7, 11, 6, 10, 9 },
        { 6, 10, 7, 8, 11 },
        { 7, 9, 11, 6, 8 },
        { 8, 10, 7, 9, 6 },
    };

    /// <summary>
    /// X offset from the board centre used by GetLinePosition; BOARD_Y gives the matching Y offset
    /// for GetCollumnPosition.
    /// </summary>
    private readonly static float BOARD_X = 6;
    private readonly static float BOARD_Y = 4;

    SortingLayerManager _layerManager;

    /// <summary>
    /// Fetched from the same GameObject on first use and then cached.
    /// </summary>
    public SortingLayerManager layerManager
    {
        get
        {
            if (_layerManager == null)
            {
                _layerManager = gameObject.GetComponent<SortingLayerManager>();
            }
            return _layerManager;
        }
    }
    public Transform[] seats = new Transform[MAX_SEATS];//for character setting
    /// <summary>
    /// Indexed by seat. The Create and Set methods read every slot directly and only flip isNull
    /// for empty seats, so each slot must already hold a Hero.
    /// </summary>
    public Hero[] heros = new Hero[MAX_SEATS];
    /// <summary>
    /// Lists seats alternately from the left and right side, with all front-row seats (0–2, 6–8)
    /// before the back-row ones.
    /// </summary>
    public int[] actionOrders = new int[] //according to seats index, exclude front lines.
    {
        0,6,1,7,2,8,
        3,9,4,10,5,11,
    };

    public GameObject baseLayers;

    /// <summary>
    /// Column and row offsets tried in order: same column front row, adjacent front columns, same
    /// column back row, far front columns, adjacent back columns, far back columns.
    /// </summary>
    public int[,] standardTargetTemplate = new int[,] { { 0, 0 }, { -1, 0 }, { 1, 0 }, { 0, 1 }, { -2, 0 }, { 2, 0 }, { -1, 1 }, { 1, 1 }, { -2, 1 }, { 2, 1 } };

    /// <summary>
    /// Returns null for a choice not handled below. Most selectors return null when no hero
    /// qualifies, but all, allies, allyHpTopThree and the random choices can return an empty array,
    /// and weakest returns a one-slot array.
    /// </summary>
    public Hero[] GetTargets(Hero hero, Model.TargetChoice targetChoice)
    {
        switch (targetChoice)
        {
            case Model.TargetChoice.standard:
                return GetStandardTargets(hero);
            case Model.TargetChoice.line:
                return GetLineTargets(hero);
            case Model.TargetChoice.front:
                return GetFrontTargets(hero);
            case Model.TargetChoice.row:
                return GetRowTargets(hero);
            case Model.TargetChoice.back:
                return GetBackTargets(hero);
            case Model.TargetChoice.all:
                return GetEnemiesTargets(hero).ToArray();
            case Model.TargetChoice.randomTwo:
                return GetRandomTargets(hero, 2);
            case Model.TargetChoice.randomThree:
                return GetRandomTargets(hero, 3);
            case Model.TargetChoice.spawn:
                return GetSpawnTarget(hero);
            case Model.TargetChoice.allies:
                return GetAlliesTargets(hero);
            case Model.TargetChoice.allyHp:
                return GetAllyHpTargets(hero);
            case Model.TargetChoice.allyHpTopThree:
                return GetAllyThreeTargets(hero);
            case Model.TargetChoice.self:
                return new Hero[] { hero };
            case Model.TargetChoice.weakest:
                return GetWeakestTarget(hero);
            case Model.TargetChoice.allyBack:
                return GetAlliesBackTargets(hero);
            case Model.TargetChoice.cleave:
                return GetCleaveTargets(hero);
        }
        return null;
    }

    public static Vector3 GetLinePosition(Hero target)
    {
        // Keeps the target's centre height and depth but moves X to the edge on the target's own
        // side: -BOARD_X for a left target, +BOARD_X for a right one.
        return new Vector3(BOARD_X * (target.IsLeftSide() ? -1 : 1), target.anim.center.position.y, target.anim.center.position.z);
    }

    public static Vector3[] GetCollumnPosition(Hero target)
    {
        // The two end points of a vertical line through the target's centre, at Y = +BOARD_Y and
        // -BOARD_Y.
        return new Vector3[] 
        { 
            new Vector3(target.anim.center.position.x,  BOARD_Y, target.anim.center.position.z), 
            new Vector3(target.anim.center.position.x, -BOARD_Y, target.anim.center.position.z) 
        };
    }

    private Hero[] GetWeakestTarget(Hero hero)
    {
        List<Hero> enemies = GetEnemiesTargets(hero);

        // If no living enemy exists, the slot stays null, so callers get an array holding null
        // rather than null itself.
        var target = new Hero[1];

        // Picks the living enemy with the lowest current hp; the strict > keeps the earlier one in
        // seat order on ties.
        foreach (var enemy in enemies)
        {
            if (enemy.IsDeadOrNull()) continue;

            if (target[0] == null)
            {
                target[0] = enemy;
            }
            else if (target[0].hp > enemy.hp)
            {
                target[0] = enemy;
            }
        }

        return target;
    }

    private Hero[] GetSpawnTarget(Hero hero)
    {
        List<Hero> targets = new List<Hero>();

        // Searches the hero's own side in NEARBY order and takes only the first living seat, so
        // the result has at most one ally. Returns null when all five seats are empty or dead.
        for (int i = 0; i < 5; i++)
        {
            Hero nearby = heros[NEARBY[hero.seat, i]];
            if (nearby.IsDeadOrNull()) continue;

            targets.Add(nearby);
            break;
        }

        return NotEmptyTargets(targets);
    }

    private Hero[] GetRandomTargets(Hero hero, int count)
    {
        List<Hero> enemies = GetEnemiesTargets(hero);

        // With no more enemies than requested, every living enemy is returned in seat order
        // without shuffling.
        if (enemies.Count <= count) return enemies.ToArray();
        
        Utils.Shuffle(enemies);
        // After shuffling, only the first count entries are kept; for example, five enemies with
        // count = 2 removes three.
        enemies.RemoveRange(count, enemies.Count - count);
        return enemies.ToArray();
    }

    private Hero[] NotEmptyTargets(List<Hero> list)
    {
        // Turns an empty or null list into null so callers can treat null as no target.
        return (list == null || list.Count == 0) ? null : list.ToArray();
    }

    private Hero[] GetRowTargets(Hero hero)
    {
        // Falls back to the enemy back row only when the whole front row is empty or dead.
        Hero[] target = GetFrontTargets(hero);
        if (target == null)
        {
            target = GetBackTargets(hero);
        }

        return target;
    }

    private Hero[] GetFrontTargets(Hero hero)
    {
        // Passing IsLeftSide(hero.seat) as the flag selects the opposite front row: a left hero
        // gets seats 6–8 and a right hero seats 0–2.
        return NotEmptyTargets(GetCollumnHeroes(IsLeftSide(hero.seat), FRONT));
    }

    private Hero[] GetBackTargets(Hero hero)
    {
        return NotEmptyTargets(GetCollumnHeroes(IsLeftSide(hero.seat), BACK));
    }

    private Hero[] GetLineTargets(Hero hero)
    {
        List<Hero> enemies = GetEnemiesTargets(hero);

        // The attacker's column; for example, seat 4 gives column 1, which selects enemies in
        // seats 7 and 10 for a left attacker.
        int line = hero.seat % LINE_NUM;

        enemies.RemoveAll(x =>
        {
            return line != (x.seat % LINE_NUM);
        });

        return NotEmptyTargets(enemies);
    }

    private Hero[] GetAllyThreeTargets(Hero hero)
    {
        // This is the hero's own side: GetSideHeroes(true) is the right half, which is the hero's
        // side when IsLeftSide is false.
        List<Hero> allies = GetSideHeroes(!IsLeftSide(hero.seat));

        // Sorting by seat puts the front row first, so the first three living allies in seat order
        // are kept, the hero itself included.
        allies.Sort((a,b)=>
        {
            return a.seat.CompareTo(b.seat);
        });

        if (allies.Count > 3)
        {
            allies.RemoveRange(3, allies.Count - 3);
        }

        return allies.ToArray();
    }

    private Hero[] GetAllyHpTargets(Hero hero)
    {
        Hero[] targets = GetAlliesTargets(hero);
        // The caster is the default and is also in the ally list. The hero with the most missing
        // hp (hpMax - hp) wins, and the strict < keeps the earlier one on ties.
        Hero target = hero;
        float hpLoss = target.GetProperty("hpLoss");
        foreach (Hero t in targets)
        {
            if (hpLoss < t.GetProperty("hpLoss"))
            {
                target = t;
                hpLoss = target.GetProperty("hpLoss");
            }
        }

        return new Hero[] { target };
    }

    /// <summary>
    /// A seat is kept when IsLeftSide(seat) differs from the flag, so true selects right-side seats
    /// and false selects left-side ones. Returns null, not an empty list, when no seat passes.
    /// </summary>
    private List<Hero> GetCollumnHeroes(bool isRightSide, int[] seatInts)
    {
        List<Hero> list = new List<Hero>();

        Array.ForEach(seatInts, i=>
        {
            if (IsLeftSide(i) != isRightSide && heros[i] != null && !heros[i].IsDeadOrNull())
            {
                list.Add(heros[i]);
            }
        });

        return (list.Count > 0) ? list : null;
    }

    public List<Hero> GetSideHeroes(bool isRightSide)
    {
        List<Hero> heroList = new List<Hero>();
        // Copies all twelve slots, then cuts away the other half: true removes seats 0–5 and false
        // removes seats 6–11.
        heroList.AddRange(heros);

        if (isRightSide)
        {
            heroList.RemoveRange(0, MAX_SEATS / 2);
        }
        else
        {
            heroList.RemoveRange(MAX_SEATS / 2, MAX_SEATS / 2);
        }

        heroList.RemoveAll(x =>
        {
            return x == null || x.IsDeadOrNull();
        });

        return heroList;
    }

    List<Hero> GetEnemiesTargets(Hero hero)
    {
        // A left hero passes true and gets the right half; a right hero gets the left half.
        return GetSideHeroes(IsLeftSide(hero.seat));
    }

    private Hero[] GetCleaveTargets(Hero hero)
    {
        var standard = GetStandardTargets(hero);
        if (standard == null) return null;
        var targets = new List<Hero>(standard);

        // The first entry is the standard target. The extra hero is the first living one in NEARBY
        // order around that target's seat, so both come from the enemy side.
        var target = targets[0];

        for (int i = 0; i < 5; i++)
        {
            Hero nearby = heros[NEARBY[target.seat, i]];
            if (nearby.IsDeadOrNull()) continue;

            targets.Add(nearby);
            break;
        }

        return NotEmptyTargets(targets);
    }

    private Hero[] GetAlliesTargets(Hero hero)
    {
        return GetSideHeroes(!IsLeftSide(hero.seat)).ToArray();
    }

    private Hero[] GetAlliesBackTargets(Hero hero)
    {
        return NotEmptyTargets(GetCollumnHeroes(!IsLeftSide(hero.seat), BACK));
    }

    private Hero[] GetStandardTargets(Hero hero)
    {
        // Priorities are side-relative seats 0–5 computed from the attacker's column and then
        // mapped onto the enemy half.
        var priorities = GetStandardSeatPriorities(GetSideSeat(hero.seat));
        var leftSide = IsLeftSide(hero.seat);

        foreach (int i in priorities)
        {
            // For a left attacker leftSide is true, so !leftSide adds 6 and the seat lands on the
            // right half.
            int desiredSeat = GetRealSeat(!leftSide, i);
            Hero desiredTarget = heros[desiredSeat];
            if (desiredTarget != null && !desiredTarget.IsDeadOrNull())
            {
                return new Hero[] { desiredTarget };
            }
        }

        return null;
    }

    private bool IsLeftSide(int seat)
    {
        return seat < MAX_SEATS / 2;
    }

    private int GetRealSeat(bool leftSide, int seat)
    {
        return leftSide ? seat : seat + MAX_SEATS / 2;
    }

    private int GetSideSeat(int realSeat)
    {
        return realSeat >= MAX_SEATS / 2 ? realSeat - MAX_SEATS / 2 : realSeat;
    }

    private int GetOffsetSeat(int seat, int offsetX, int offsetY)
    {
        // seat % 3 is the column. Offsets that leave columns 0–2 return -1, and a positive Y
        // offset moves to the back row by adding 3.
        int i = seat % (MAX_SEATS / 4);

        if (i + offsetX < 0 || i + offsetX >= MAX_SEATS / 4) return -1;
        
        return i + offsetX + (offsetY > 0 ? MAX_SEATS / 4 : 0);
    }

    private int[] GetStandardSeatPriorities(int seat)
    {
        // The template always yields exactly six in-range seats for any column, filling this
        // array; for example, seat 4 (column 1) gives 1, 0, 2, 4, 3, 5.
        int[] priority = new int[MAX_SEATS / 2];
        int index = 0;
        for (int i = 0; i <= standardTargetTemplate.GetUpperBound(0); i++)
        {
            int n = GetOffsetSeat(seat, standardTargetTemplate[i, 0], standardTargetTemplate[i, 1]);
            if (n >= 0)
            {
                priority[index++] = n;
            }
        }

        return priority;
    }

    public void CreateHeroes(HeroInfo[] his, bool isRightSide)
    {
        // Offset into heros: 0 for the left team, 6 for the right. his must hold at least six
        // entries, with null meaning an empty seat.
        int offset = isRightSide ? MAX_SEATS / 2 : 0;
        for (int i = 0; i < MAX_SEATS / 2; i++)
        {
            if (his[i] == null)
            {
                heros[i + offset].isNull = true;
                heros[i + offset].SendMessage("Refresh");
            }
            else
            {
                heros[i + offset].CreateHero(his[i]);
            }
        }
    }

    public void SetLoots(Loot[] loots, bool isRightSide)
    {
        int offset = isRightSide ? MAX_SEATS / 2 : 0;
        for (int i = 0; i < MAX_SEATS / 2; i++)
        {
            // Empty seats get no loot; loots is indexed by side-relative seat.
            if (!heros[i + offset].isNull)
            {
                heros[i + offset].loot = loots[i];
            }
        }
    }

    public void CreateHeros(int[] ids, int level)
    {
        // Fills only the right half from ids at one shared level; id 0 marks an empty seat.
        for (int i = 0; i < MAX_SEATS / 2; i++)
        {
            if (ids[i] == 0)
            {
                heros[i + MAX_SEATS / 2].isNull = true;
                heros[i + MAX_SEATS / 2].SendMessage("Refresh");
            }
            else
            {
                heros[i+MAX_SEATS/2].CreateHero(ids[i], level);
            }
        }
    }

    public void ResetHeros()
    {
        // Only the left team is reset: living heroes are reinitialised to full stats, while dead
        // and empty seats only refresh their animation.
        for (int i = 0; i < MAX_SEATS / 2; i++)
        {
            Hero h = heros[i];
            if (!h.isNull)
            {
                if (!h.dead)
                {
                    h.Initialize();
                }
                else
                {
                    h.anim.Refresh();
                }
            }
            else
            {
                h.anim.Refresh();
            }
        }
    }

    public List<HeroInfo> GetActiveHeroInfo()
    {
        List<HeroInfo> allHis = new List<HeroInfo>();
        // Includes dead heroes of the left team; only empty seats are skipped.
        for (int i = 0; i < MAX_SEATS / 2; i++)
        {
            if (!heros[i].isNull)
            {
                allHis.Add(heros[i].heroInfo);
            }
        }
        return allHis;
    }

    public void UpdateLayers()
    {
        // Rebuilds the element list from scratch, adding the base layers before any hero.
        layerManager.Clear();
        layerManager.AddElement(baseLayers);
        foreach (Hero h in heros)
        {
            if (h != null)
            {
                layerManager.AddElement(h.gameObject);
            }
        }
        layerManager.UpdateOrders("Board", 0);
    }
}
