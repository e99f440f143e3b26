/*
 * The skills of one fighter: a basic attack and its main skills. Passive main skills run before
 * the turn's actions (an aura once per battle, the others whenever their cooldown allows). On its
 * action the hero uses its first ready active skill unless it is silenced, and the basic attack
 * otherwise; the board picks the targets and the packet is queued on the battle.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public Skill basicSkill;
    public List<Skill> mainSkills = new List<Skill>();

    Hero _host;

    Hero host
    {
        get
        {
            if (_host == null)
            {
                _host = GetComponent<Hero>();
            }
            return _host;
        }
    }

    public void Initialize()
    {
        mainSkills.ForEach(s => s.Initialize());
    }

    public List<Skill> GetPassSkills()
    {
        return mainSkills.FindAll(s => !s.active);
    }

    public void ApplyPassive()
    {
        foreach (Skill skl in GetPassSkills())
        {
            if (skl.isAura ? skl.auraApplied : !skl.isReady)
            {
                continue;
            }
            Hero[] targets = Board.Instance.GetTargets(host, skl.targetChoice);
            if (targets == null || targets.Length <= 0)
            {
                continue;
            }
            AttackPacket ap = skl.GetAttackPacket(host);
            if (ap.attack.targetHandlers.Count == 0)
            {
                continue;
            }
            ap.targets = targets;
            ap.ApplyPassive();
            skl.Use();
        }
    }

    /// <summary>
    /// The basic attack has no cooldown, and an empty seat has only an empty list.
    /// </summary>
    public void Tick()
    {
        mainSkills.ForEach(s => s.Tick());
    }

    public void ApplyNext()
    {
        if (host.status.canUseSkill)
        {
            foreach (Skill skl in mainSkills)
            {
                if (skl.active && skl.isReady && Apply(skl, true))
                {
                    return;
                }
            }
        }
        Apply(basicSkill, false);
    }

    bool Apply(Skill skl, bool isSkill)
    {
        Hero[] targets = Board.Instance.GetTargets(host, skl.targetChoice);
        if (targets == null || targets.Length <= 0)
        {
            return false;
        }
        AttackPacket ap = skl.GetAttackPacket(host);
        ap.isSkill = isSkill;
        ap.targets = targets;
        ap.Apply();
        skl.Use();
        return true;
    }
}
