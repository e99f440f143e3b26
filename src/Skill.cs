/*
 * One skill of a fighter in battle, built from a SkillInfo. It keeps the turns left before it is
 * ready again and turns the skill row's effects into an AttackPacket through Attack.GenerateAttack.
 * Property effects are stat bonuses already counted in the hero's stats, so they are left out of
 * the attack.
 */
using System;
using Model;

public class Skill
{
    public SkillInfo info;

    /// <summary>
    /// Turns left before the skill can be used again; 0 means ready.
    /// </summary>
    public int cooldown;

    /// <summary>
    /// Set when an aura (a passive with preActive) has been applied since the last Initialize.
    /// </summary>
    public bool auraApplied;

    public int level
    {
        get
        {
            return info.level;
        }
    }

    public TargetChoice targetChoice
    {
        get
        {
            return info.desc.targetChoice;
        }
    }

    public bool active
    {
        get
        {
            return info.active;
        }
    }

    public bool isAura
    {
        get
        {
            return info.desc.preActive;
        }
    }

    public bool isReady
    {
        get
        {
            return cooldown <= 0;
        }
    }

    public static Skill CreateSkill(SkillInfo info)
    {
        Skill skill = new Skill { info = info };
        skill.Initialize();
        return skill;
    }

    public void Initialize()
    {
        cooldown = info.desc.firstCd;
        auraApplied = false;
    }

    public void Tick()
    {
        if (cooldown > 0)
        {
            cooldown--;
        }
    }

    public void Use()
    {
        cooldown = info.cd;
        auraApplied = true;
    }

    public AttackPacket GetAttackPacket(Hero source)
    {
        Effect[] effects = Array.FindAll(info.desc.effects, e => e.name != EffectName.Property);
        Attack attack = Attack.GenerateAttack(source, level, effects);
        attack.isPierce = info.desc.isPierce;
        return new AttackPacket { skill = this, source = source, attack = attack, targetChoice = targetChoice, se = info.desc.se };
    }
}
