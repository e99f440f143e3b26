/// <summary>
/// 战斗管理器
/// </summary>

using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that runs the battle loop. Turn logic queues coroutines into animations through the
/// static Add helpers, and PlayAnimations runs that queue in order. Spare coroutines run outside
/// the queue and are only counted, so that BattleSettle can wait for them.
/// </summary>
public class Battle : Singleton<Battle>
{

    /// <summary>
    /// True from the start of DoPlay until BattleSettle has reported the result.
    /// </summary>
    public bool isBattle = false;

    public Board board;
    public HUD hud;
    public BattlePrepareController prepareController;
    public int turns = 0;
    /// <summary>
    /// Once turns reaches this value, GetWinSide reports a left-side loss (1). The field is not
    /// serialized, so the cap always comes from this initializer. On the turn where DoPlay raises
    /// turns to 30, PlayNextTurn stops after the first seat in actionOrders, because its win check
    /// sees the cap.
    /// </summary>
    [NonSerialized]
    public int turnsCap = 30;

    /// <summary>
    /// Count of coroutines started by PlaySpareIEnumerator that have not finished yet; WaitForCalm
    /// polls until it is back to 0.
    /// </summary>
    public int spareIEnumeratorsCount = 0;

    /// <summary>
    /// Invoked once by BattleSettle: true when every right-side seat is dead or empty, false when
    /// the left side lost or the turn cap was hit. It is called without a null check, so it must be
    /// assigned before a battle ends.
    /// </summary>
    public Action<bool> onBattleOver;

    /// <summary>
    /// Queue consumed in order by PlayAnimations and cleared after each run.
    /// </summary>
    public List<IEnumerator> animations = new List<IEnumerator>();


    public void CreateBattle(HeroInfo[] enemies)
    {
        // Resets turns to 0 and empties the animation queue, so the HUD shows turn 0 for the new
        // board.
        Clear();

        //创建战场
        board.ResetHeros();
        board.CreateHeroes(enemies, true);
        hud.RefreshTurns(turns);
    }

    public void SetLoots(Loot[] loots)
    {
        board.SetLoots(loots, true);
    }

    public void Prepare(int round)
    {
        prepareController.StartPrepare(round);
    }

    public void Play()
    {
        StartCoroutine(DoPlay());
    }

    /// <summary>
    /// The win side is checked before every turn. Each turn increments turns and queues the HUD
    /// refresh ahead of that turn's animations, then waits for PlayNextTurn. Settlement is started
    /// rather than yielded, so DoPlay ends while it runs.
    /// </summary>
    public IEnumerator DoPlay()
    {
        isBattle = true;

        prepareController.EndPrepare();
        spareIEnumeratorsCount = 0;

        //没有决出胜负
        while (GetWinSide() == 0)
        {
            turns++;
            AddIEnumerator(RefreshTurns(turns));
            yield return StartCoroutine(PlayNextTurn());
        }

        StartCoroutine(BattleSettle());
    }

    public IEnumerator RefreshTurns(int turns)
    {
        hud.RefreshTurns(turns);
        yield break;
    }

    public IEnumerator BattleSettle()
    {
        // Remaining queued animations play first, then spare coroutines are awaited, so
        // onBattleOver fires only after everything visible has finished.
        yield return StartCoroutine(PlayAnimations());
        yield return StartCoroutine(WaitForCalm());

        onBattleOver(GetWinSide() == -1);
        isBattle = false;
    }

    /// <summary>
    /// Returns 0 while the fight goes on, 1 when the turn cap is hit or seats 0 to MAX_SEATS/2-1
    /// are all dead or empty, and -1 when the other half is. The left side is checked first, so a
    /// board with both halves empty yields 1.
    /// </summary>
    public int GetWinSide()
    {

        if (turns >= turnsCap)
        {
            return 1;
        }
        bool win = true;
        for (int i = 0; i < Board.MAX_SEATS / 2; i++)
        {
            if (!board.heros[i].IsDeadOrNull())
            {
                win = false;
                break;
            }
        }
        //left lose
        if (win)
        {
            return 1;
        }

        win = true;
        for (int i = Board.MAX_SEATS / 2; i < Board.MAX_SEATS; i++)
        {
            if (!board.heros[i].IsDeadOrNull())
            {
                win = false;
                break;
            }
        }
        //right lose
        return win ? -1 : 0;

    }

    /// <summary>
    /// Counts left-side seats holding a hero that is dead; empty seats are skipped through isNull.
    /// </summary>
    public int GetDeadHero()
    {
        int deadCount = 0;
        for (int j = 0; j < Board.MAX_SEATS / 2; j++)
        {
            if (board.heros[j].isNull)
            {
                continue;
            }
            if (board.heros[j].dead)
            {
                deadCount++;
            }
        }
        return deadCount;
    }

    /// <summary>
    /// For each living hero in action order, each passive skill gets targets from the board. Skills
    /// with no targets are skipped; otherwise the skill's packet is applied and awaited before the
    /// next skill.
    /// </summary>
    public IEnumerator PlayPassiveSkill()
    {
        //被动Pass
        foreach (int seat in board.actionOrders)
        {
            Hero hero = board.heros[seat];
            if (hero.IsDeadOrNull())
            {
                continue;
            }
            foreach (Skill skl in hero.skillManager.GetPassSkills())
            {
                Hero[] targets = Singleton<Board>.Instance.GetTargets(hero, skl.targetChoice);
                if (targets == null || targets.Length <= 0)
                {
                    continue;
                }
                AttackPacket ap = skl.GetAttackPacket(hero);
                ap.targets = targets;
                Debug.LogWarning(string.Format("{2}({3}) Passive Skill Active:{0}(Lv.{1})", skl.info.name, skl.level, hero.name, hero.GetHashCode()));
                yield return StartCoroutine(ap.DoApply());
            }
        }

    }

    /// <summary>
    /// The first pass applies passives for every living hero that can act, so all of them are in
    /// place before anyone moves. skillManager.Tick runs even for dead or empty seats. Aliveness is
    /// checked again after hero.Tick, so a hero that the tick leaves dead does not act.
    /// </summary>
    public IEnumerator PlayNextTurn()
    {
        foreach (int seat in board.actionOrders)
        {
            Hero hero = board.heros[seat];
            if (!hero.IsDeadOrNull() && hero.status.canAction)
            {
                hero.skillManager.ApplyPassive();
            }
        }

        //挨个行动,判定技能
        foreach (int seat in board.actionOrders)
        {
            Hero hero = board.heros[seat];

            hero.skillManager.Tick();

            if (!hero.IsDeadOrNull())
            {
                hero.Tick();
            }

            if (!hero.IsDeadOrNull())
            {
                if (hero.status.canAction)
                {
                    hero.skillManager.ApplyNext();
                }
                else
                {
                    Debug.LogWarning(string.Format("[{1}:{0}] cant action!", hero.heroInfo.name, hero.seat));
                }

                // Plays everything queued so far, including the turn's HUD refresh for the first
                // hero that acts, before End closes the hero's action.
                yield return StartCoroutine(PlayAnimations());

                hero.End();
            }

            //战斗结束
            if (GetWinSide() != 0)
            {
                break;
            }
        }

    }

    /// <summary>
    /// Each hero's pending animations run one after another, while different heroes run in
    /// parallel. Pending lists are copied and then cleared, so anything added later waits for the
    /// next call.
    /// </summary>
    public IEnumerator PlayHeroEffects()
    {
        List<IEnumerator> list = new List<IEnumerator>();
        foreach (Hero hero in board.heros)
        {
            if (hero == null)
            {
                continue;
            }
            List<IEnumerator> effectList = new List<IEnumerator>();
            foreach (IEnumerator sub in hero.anim.pendingAnimations)
            {
                effectList.Add(sub);
            }
            list.Add(PlaySeIEnumerators(effectList.ToArray()));
            hero.anim.pendingAnimations.Clear();
        }
        return PlayIEnumerators(list);

    }

    /// <summary>
    /// Runs queued steps strictly in order. Nothing may be added to animations while this loops,
    /// because changing a List during foreach throws.
    /// </summary>
    public IEnumerator PlayAnimations()
    {
        foreach (IEnumerator sub in animations)
        {
            yield return StartCoroutine(sub);
        }
        animations.Clear();
    }

    public IEnumerator WaitForCalm()
    {
        while (spareIEnumeratorsCount != 0)
        {
            yield return null;
        }
    }

    private void Clear()
    {
        turns = 0;
        animations.Clear();
    }

    /// <summary>
    /// Calls onDone once the coroutine has finished; the parallel and spare helpers use it as a
    /// completion counter.
    /// </summary>
    public static IEnumerator PlayIEnumerator(IEnumerator ienumerator, Action onDone)
    {
        yield return Singleton<Battle>.Instance.StartCoroutine(ienumerator);
        onDone();
    }

    /// <summary>
    /// Starts every coroutine at once and waits until each has called back. With three entries,
    /// size goes 3 to 0. An empty list finishes immediately.
    /// </summary>
    public static IEnumerator PlayIEnumerators(IList<IEnumerator> ienumerators)
    {
        int size = ienumerators.Count;
        foreach (IEnumerator sub in ienumerators)
        {
            Singleton<Battle>.Instance.StartCoroutine(PlayIEnumerator(sub, delegate
            {
                size--;
            }));
        }
        while (size != 0)
        {
            yield return null;
        }
    }

    public static IEnumerator PlaySeIEnumerators(IEnumerator[] ienumerators)
    {
        foreach (IEnumerator sub in ienumerators)
        {
            yield return Singleton<Battle>.Instance.StartCoroutine(sub);
        }
    }

    /// <summary>
    /// Appends to the singleton's queue; PlayAnimations will run the steps later, not now.
    /// </summary>
    public static void AddIEnumerator(params IEnumerator[] ienumerators)
    {
        Singleton<Battle>.Instance.animations.AddRange(ienumerators);
    }

    /// <summary>
    /// Queues the whole array as a single step whose members run in parallel.
    /// </summary>
    public static void AddIEnumerators(IEnumerator[] ienumerators)
    {
        AddIEnumerator(PlayIEnumerators(ienumerators));
    }

    public static void AddIEnumerators(List<IEnumerator> ienumerators)
    {
        // A null or empty list queues nothing, so no empty step is added.
        if (ienumerators == null || ienumerators.Count == 0)
        {
            return;
        }
        AddIEnumerator(PlayIEnumerators(ienumerators.ToArray()));
    }

    /// <summary>
    /// Starts at once, outside the animation queue. The counter goes up before the start and back
    /// down on completion, which WaitForCalm waits for.
    /// </summary>
    public static void PlaySpareIEnumerator(IEnumerator ienumerator)
    {
        Singleton<Battle>.Instance.spareIEnumeratorsCount = Singleton<Battle>.Instance.spareIEnumeratorsCount + 1;
        Singleton<Battle>.Instance.StartCoroutine(PlayIEnumerator(ienumerator, delegate
        {
            Singleton<Battle>.Instance.spareIEnumeratorsCount = Singleton<Battle>.Instance.spareIEnumeratorsCount - 1;
        }));
    }
}
