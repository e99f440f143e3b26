/*
 * Tests battle rules on a board built by Board12, where all twelve seats hold the same 100-hp hero
 * with no defence or crit, so each expected number can be worked by hand. Seats 0 to 5 are one
 * side and 6 to 11 the other. The static heros array is shared by Seats and Targets, so each test
 * assigns it first. Turn plays one Battle.PlayNextTurn as a coroutine and pumps frames until it
 * ends. Effect, layout and win-side rules are called directly.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;
using static Helpers;

// The rules that battles rest on: targets, damage and heal, statuses, effects, layouts, results.
[Collection("Engine")]
public class BattleRuleTests
{
    static Hero[] heros;

    static int[] Seats(Hero[] targets)
    {
        // A null array stays null and a null entry becomes -1, so "no array" and "an array holding
        // no hero" stay apart.
        return targets == null ? null : targets.Select(t => t == null ? -1 : t.seat).ToArray();
    }

    static int[] Targets(int seat, TargetChoice choice)
    {
        return Seats(Board.Instance.GetTargets(heros[seat], choice));
    }

    [Fact]
    public void TargetsFollowTheSeatsAndSkipDeadAndEmptyOnes()
    {
        heros = Board12();
        // Seat 1's standard target is the foe across, seat 7; line from seat 4 adds the seat
        // behind it, 10; front and back are the foe rows 6-8 and 9-11.
        Assert.Equal(new[] { 7 }, Targets(1, TargetChoice.standard));
        Assert.Equal(new[] { 7, 10 }, Targets(4, TargetChoice.line));
        Assert.Equal(new[] { 6, 7, 8 }, Targets(0, TargetChoice.front));
        Assert.Equal(new[] { 9, 10, 11 }, Targets(0, TargetChoice.back));
        Assert.Equal(new[] { 3, 4, 5 }, Targets(0, TargetChoice.allyBack));
        Assert.Equal(new[] { 0, 1, 2 }, Targets(6, TargetChoice.row));
        Assert.Equal(new[] { 0 }, Targets(0, TargetChoice.self));
        Assert.Equal(new[] { 1 }, Targets(0, TargetChoice.spawn));
        Assert.Equal(6, Targets(0, TargetChoice.allies).Length);
        // All hp are equal here, and the three picked are the first three seats.
        Assert.Equal(new[] { 0, 1, 2 }, Targets(0, TargetChoice.allyHpTopThree));
        Assert.Equal(2, Targets(0, TargetChoice.randomTwo).Length);
        // randomThree must give three distinct seats.
        Assert.Equal(3, Targets(0, TargetChoice.randomThree).Distinct().Count());

        // With seat 7 dead and seat 6 empty: seat 1's standard target moves to 8, cleave adds 11
        // behind it, line from seat 4 keeps only 10, and all lists the four foes left.
        heros[7].dead = true;
        heros[6].isNull = true;
        Assert.Equal(new[] { 8 }, Targets(1, TargetChoice.standard));
        Assert.Equal(new[] { 8, 11 }, Targets(1, TargetChoice.cleave));
        Assert.Equal(new[] { 10 }, Targets(4, TargetChoice.line));
        Assert.Equal(new[] { 8, 9, 10, 11 }, Targets(0, TargetChoice.all));
        heros[8].dead = true;
        // With 6, 7 and 8 all gone, row falls back to the back row.
        Assert.Equal(new[] { 9, 10, 11 }, Targets(0, TargetChoice.row));

        // weakest picks the foe with the least hp, and allyHp the ally with the least hp.
        heros[10].hp = 5;
        Assert.Equal(new[] { 10 }, Targets(0, TargetChoice.weakest));
        heros[2].hp = 20;
        Assert.Equal(new[] { 2 }, Targets(0, TargetChoice.allyHp));
        for (int i = 6; i < 12; i++)
        {
            heros[i].dead = true;
        }
        // With every foe dead, standard and cleave give null, all gives an empty array, and
        // weakest gives one null entry, shown as -1, so callers meet three different shapes.
        Assert.Null(Targets(0, TargetChoice.standard));
        Assert.Null(Targets(0, TargetChoice.cleave));
        Assert.Empty(Targets(0, TargetChoice.all));
        Assert.Equal(new[] { -1 }, Targets(0, TargetChoice.weakest));
    }

    [Fact]
    public void DamageTakesCritDefenceShieldsAndTheMinimumOfOne()
    {
        heros = Board12();
        Hero h = heros[0];
        // def 30: a 50 hit deals 20, so defence comes off the raw amount. The crit takes 50 more,
        // and hp goes 100 → 80 → 30. A 5 hit would go below zero and deals 1.
        Set(h, 100, 30, 10, 0);
        Assert.Equal(20, h.Damage(50, false, 0));
        Assert.Equal(50, h.Damage(50, true, 0));
        Assert.Equal(30, h.hp);
        Assert.Equal(1, h.Damage(5, false, 0));
        Assert.Equal(70, h.Damage(50, false, 100));
        Assert.Equal(90, h.MagicDamage(50, false, 100));

        Set(h, 100, 0, 0, 0);
        h.dead = false;
        // The shield of 30 takes the whole 20 and returns 0. The next 25 uses the 10 left and 15
        // reaches hp, emptying the shield.
        h.status.Shield(30, 2);
        Assert.Equal(0, h.Damage(20, false, 0));
        Assert.Equal(100, h.hp);
        Assert.Equal(15, h.Damage(25, false, 0));
        Assert.Equal(85, h.hp);
        Assert.Equal(0, h.status.shield);

        // Overkill stops hp at 0 and sets dead.
        h.Damage(500, false, 0);
        Assert.Equal(0, h.hp);
        Assert.True(h.dead);
    }

    [Fact]
    public void HealIsScaledCritDoubledAndClampedToMaxHp()
    {
        heros = Board12();
        Hero h = heros[0];
        // 10 + 20 = 30. With beHealRate 0.5 and a second argument of 100, the 40 heals exactly 40,
        // 30 → 70. The 500 heal stops at hpMax 100.
        h.hp = 10;
        h.Heal(20, 0);
        Assert.Equal(30, h.hp);
        h.beHealRate = new PropertyFloat(0.5f);
        h.Heal(40, 100);
        Assert.Equal(70, h.hp);
        h.Heal(500, 0);
        Assert.Equal(100, h.hp);
    }

    [Fact]
    public void StatusesTickAndEnd()
    {
        heros = Board12();
        Hero h = heros[0];
        // Tick applies statuses for the turn and End counts them down: a 2-turn silence holds
        // through one Tick/End pair and is gone after the second.
        h.status.Silent(2);
        Assert.False(h.status.canUseSkill);
        h.Tick();
        h.End();
        Assert.False(h.status.canUseSkill);
        h.Tick();
        h.End();
        Assert.True(h.status.canUseSkill);

        h.hp = 50;
        // A heal over time of 5 adds on Tick, 50 → 55, and the list is empty after End.
        h.status.AddHot(5, 1);
        h.Tick();
        Assert.Equal(55, h.hp);
        h.End();
        Assert.Empty(h.status.list);

        float atk = h.atk;
        // The atk buff counts at once and is gone after its one turn.
        h.status.AddAtkBuff(10, 1);
        Assert.Equal(atk + 10, (float)h.atk);
        h.Tick();
        h.End();
        Assert.Equal(atk, (float)h.atk);

        // The atk increase stands at +20 after its second Tick and is gone when it ends.
        h.status.AddAtkIncrease(10, 2);
        h.Tick();
        h.End();
        h.Tick();
        Assert.Equal(atk + 20, (float)h.atk);
        h.End();
        Assert.Equal(atk, (float)h.atk);
    }

    static bool turnDone;

    static IEnumerator PlayTurn()
    {
        // turnDone is set only after Battle's own PlayNextTurn coroutine finishes, so Turn waits
        // for the whole turn to play out, up to 900 frames.
        yield return Battle.Instance.StartCoroutine(Battle.Instance.PlayNextTurn());
        turnDone = true;
    }

    static void Turn()
    {
        turnDone = false;
        Battle.Instance.StartCoroutine(PlayTurn());
        WaitUntil(() => turnDone, 30);
    }

    // A board with only seat 0's hero and its foe in seat 6.
    static void Duel()
    {
        heros = Board12();
        // Every seat from 1 to 11 except 6 is set empty; seat 0 stays as Board12 made it.
        for (int i = 1; i < 12; i++)
        {
            heros[i].isNull = i != 6;
        }
    }

    [Fact]
    public void BattleTurnsTickStatusesEndThemAndSkipStunnedHeroes()
    {
        Duel();
        Hero hero = heros[0], foe = heros[6];
        Set(foe, 1000, 0, 0, 0);
        hero.acc = new PropertyFloat(2);
        // A buffing attack against the foe must not be a miss.
        Assert.False(AttackPacket.IsMiss(new Attack { isBuff = true, buffLevel = 1 }, foe));
        hero.status.Stun(1);
        foe.status.Stun(2);
        foe.status.BePoison(12, 2);

        Turn();
        // Turn 1: both are stunned, so only the poison lands, 1000 - 12 = 988. The hero's 1-turn
        // stun is over; the foe's 2-turn stun is not.
        Assert.Equal(988, foe.hp);
        Assert.Equal(100, hero.hp);
        Assert.True(hero.status.canAction);
        Assert.False(foe.status.canAction);

        Turn();
        // Turn 2: the poison takes the foe to 976 and the hero, now free, hits as well, so hp ends
        // below it. The foe never acted and both statuses have ended.
        Assert.True(foe.hp < 976);
        Assert.Equal(100, hero.hp);
        Assert.Empty(foe.status.list);
        Assert.True(foe.status.canAction);
    }

    [Fact]
    public void NormalAttacksReturnTheSpriteToItsSpotUnderAScaledOrMirroredSeat()
    {
        Duel();
        Hero hero = heros[0], foe = heros[6];
        hero.acc = foe.acc = new PropertyFloat(2);
        // Silence leaves both on normal attacks. Seat 0 scaled by 2 and seat 6 mirrored in x check
        // that each sprite comes back to local zero under either transform.
        hero.status.Silent(1);
        foe.status.Silent(1);
        Run("set Dungeon/Board/seat0 Transform.localScale (2,2,1)");
        Run("set Dungeon/Board/seat6 Transform.localScale (-1,1,1)");
        Turn();
        Assert.True(hero.hp < 100 && foe.hp < 100);
        Assert.All(new[] { hero, foe }, h => Assert.True(h.anim.tk2d_hero.transform.localPosition == Vector3.zero));
    }

    [Fact]
    public void EffectsParseFromTheirText()
    {
        // A device whose locale writes 1,5 reads the data's 1.5 all the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Effect e = new Effect();
        e.StringToEffect("Damage#1.5#10#atk");
        Assert.Equal(EffectName.Damage, e.name);
        // The de-DE culture writes decimals with a comma, yet 1.5 must still read as 1.5. The
        // third number is missing and reads 0; atk sits at index 2 of strings, its place in the
        // text; the text rebuilds unchanged.
        Assert.Equal(new float[] { 1.5f, 10, 0 }, e.values);
        Assert.Equal("atk", e.strings[2]);
        Assert.Equal("Damage#1.5#10#atk", e.EffectToString());
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    [Fact]
    public void LayoutStringsPlaceMonstersInSixSeats()
    {
        // As the assertions trace it, in "3abA#101#202" a takes 101, b 202 and A 101 as an elite,
        // filling three seats and leaving seats 3 to 5 null.
        Assert.Equal("12a", CustomExtension.TeamString("1a"));
        MonsterCsvUnit[] units = CustomExtension.TeamMonster("3abA#101#202");
        Assert.Equal(new[] { 101, 202, 101 }, units.Take(3).Select(u => u.id));
        Assert.True(units[2].isElite);
        Assert.All(units.Skip(3), u => Assert.Null(u));
        units = CustomExtension.TeamMonster("12a22bb#7#8");
        Assert.Null(units[0]);
        Assert.Equal(7, units[1].id);
        Assert.Equal(new[] { 8, 8 }, new[] { units[3].id, units[5].id });
        // TeamInts gives 0 where TeamMonster gives null.
        Assert.Equal(new[] { 101, 202, 101, 0, 0, 0 }, CustomExtension.TeamInts("3abA#101#202"));
    }

    [Fact]
    public void WinSideAndStarsCountTheDeadAndTheTurnCap()
    {
        heros = Board12();
        Battle battle = Battle.Instance;
        // GetWinSide gives 0 while both sides stand and -1 once all foes are dead. Reaching
        // turnsCap gives 1 even then, so turns goes back to 0 before the next case.
        battle.turns = 0;
        Assert.Equal(0, battle.GetWinSide());
        for (int i = 6; i < 12; i++)
        {
            heros[i].dead = true;
        }
        Assert.Equal(-1, battle.GetWinSide());
        battle.turns = battle.turnsCap;
        Assert.Equal(1, battle.GetWinSide());
        battle.turns = 0;

        heros[0].dead = true;
        heros[1].isNull = true;
        // Seat 0 dead and seat 1 empty count as 1 dead hero, so empty seats are not counted.
        Assert.Equal(1, battle.GetDeadHero());
        for (int i = 0; i < 6; i++)
        {
            heros[i].dead = true;
        }
        Assert.Equal(1, battle.GetWinSide());
    }
}
