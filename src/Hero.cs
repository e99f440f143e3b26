/*
 * Represents one fighter on the board: its seat, current hp and stats copied from a HeroInfo, its
 * skills and its status effects. CreateHero marks the seat empty or loads a HeroInfo and calls
 * Initialize, which resets hp, stats, statuses and skills. Damage, MagicDamage, PoisonDamage and
 * Heal apply crit rolls, defence, shields and clamping to hp, play the matching animations and
 * call Die at 0 hp. A right-side death plays money and item pickups using the dungeon's loot for
 * the current round.
 */
using System;
using UnityEngine;
using GameDefine;

public class Hero : MonoBehaviour 
{
    /// <summary>
    /// Crit multipliers; physical crits are further scaled by tough.
    /// </summary>
    const float physicsCrtRate = 2f;
    const float magicCrtRate = 2f;
    const float healCrtRate = 2f;

    Transform _cachedTransform;
    SkillManager _skillManager;
    StatusAnimation _statusAnimation;
    HeroAnimation _anim;
    HeroPrepare _prepare;

    /// <summary>
    /// Marks an empty seat; IsDeadOrNull treats it like a dead hero.
    /// </summary>
    public bool isNull;
    public int level;
    public int seat;
    public float hp; 
    public Model.PropertyFloat hpMax;
    public Model.PropertyFloat def;
    public Model.PropertyFloat res;
    public Model.PropertyFloat atk;
    public Model.PropertyFloat acc;
    public Model.PropertyFloat eva;
    public Model.PropertyFloat crt;
    public Model.PropertyFloat drains;
    Model.PropertyFloat basicAtk;
    Model.PropertyFloat tough;
    public Model.PropertyFloat beHealRate;

    public Loot loot;

    public bool dead;

    public StatusManager status;

    public HeroInfo heroInfo;

    /// <summary>
    /// This and the following accessors fetch their component on first use and cache it.
    /// </summary>
    public Transform cachedTransform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    public SkillManager skillManager
    {
        get
        {
            if (_skillManager == null)
            {
                _skillManager = gameObject.GetComponent<SkillManager>();
            }
            return _skillManager;
        }
    }

    public StatusAnimation statusAnimation
    {
        get
        {
            if (_statusAnimation == null)
            {
                _statusAnimation = gameObject.GetComponentInChildren<StatusAnimation>();
            }
            return _statusAnimation;
        }
    }

    public HeroAnimation anim 
    {
        get
        {
            if (_anim == null)
            {
                _anim = gameObject.GetComponent<HeroAnimation>();
            }
            return _anim;
        }
    }

    public HeroPrepare prepare
    {
        get
        {
            if (_prepare == null)
            {
                _prepare = gameObject.GetComponent<HeroPrepare>();
            }

            return _prepare;
        }
    }

    public int fame
    {
        get
        {
            // 1 for seats 0–5 and -1 for the right side.
            return seat > 5 ? -1 : 1;
        }
    }

    public bool isElite
    {
        get
        {
            return heroInfo.isElite;
        }
    }

    public void CreateHero(int heroId, int level)
    {
        // A temporary HeroData is used only to obtain a HeroInfo for this id and level.
        UserData.HeroData cloneData = new UserData.HeroData { heroId = heroId, level = level };

        CreateHero(cloneData.GetInfo());
    }

    public void CreateHero(HeroInfo heroInfo)
    {
        // Id 0 marks an empty seat and returns early, leaving the previous stats untouched.
        if (heroInfo.Id == 0)
        {
            isNull = true;
            return;
        }

        isNull = false;
        this.heroInfo = heroInfo;

        Initialize();
    }

    public void Initialize()
    {
        // Restores full hp and the base stats. The new StatusManager below drops every earlier
        // status, and tough and beHealRate start at 1.
        dead = false;
        hp = heroInfo.hp;
        level = heroInfo.level;

        hpMax = heroInfo.hp;
        def = heroInfo.def;
        res = heroInfo.res;
        atk = heroInfo.atk;
        acc = heroInfo.acc;
        eva = heroInfo.eva;
        crt = heroInfo.crt;

        basicAtk = new Model.PropertyFloat();
        drains = new Model.PropertyFloat();
        tough = new Model.PropertyFloat(1f);
        beHealRate = new Model.PropertyFloat(1f);

        status = new StatusManager() { host = this };

        skillManager.basicSkill = SkillInfo.GetSkillInfo(heroInfo.basicAttack, 0, 0, false).GetSkill();

        // Main skills are rebuilt from heroInfo, skipping null, empty and locked entries.
        skillManager.mainSkills.Clear();
        foreach (SkillInfo skillInfo in heroInfo.skillInfos)
        {
            if (skillInfo == null || skillInfo.isNull || skillInfo.isLock)
            {
                continue;
            }
            skillManager.mainSkills.Add(skillInfo.GetSkill());
        }

        skillManager.Initialize();
        if (statusAnimation != null)
        {
            statusAnimation.UpdateStatuses();
        }

        anim.Refresh();
    }

    public void Revive()
    {
        Initialize();
    }

    public bool IsDeadOrNull()
    {
        return isNull || dead;
    }

    public Model.PropertyFloat GetProperty(string propertyName)
    {
        switch(propertyName)
        {
            case "atk": return atk;
            // mag shares the atk value.
            case "mag": return atk;
            case "atkIncrease": return atk;
            case "hpMax":return hpMax;
            case "hp": return hp;
            // Derived values: with hp 30 and hpMax 120, hpRate is 0.25, hpLossR is 0.75 and hpLoss
            // is 90. Unknown names return null.
            case "hpRate": return (Model.PropertyFloat)hp / (float)hpMax;
            case "def": return def;
            case "acc": return acc;
            case "eva": return eva;
            case "res": return res;
            case "drains": return drains;
            case "crt": return crt;
            case "hpLossR": return 1 - (Model.PropertyFloat)hp / (float)hpMax;
            case "hpLoss": return hpMax - hp;
            case "basicAtk": return basicAtk;
            case "tough": return tough;
            case "beHealRate": return beHealRate;
        }
        return null;
    }


    public bool IsCrt(float crt)
    {
        // crt is a percentage: 100 or more always crits, and 25 crits when Random.value is below
        // 0.25.
        if (crt >= 100) 
        {
            return true;
        }
        else
        {
            return UnityEngine.Random.value < crt / 100f;
        }
    }

    public float Damage(float dmg, bool isPierce, float sourceCrt)//physics
    {
        // Order: crit multiplier, then defence unless piercing, then a floor of 1, then shields.
        // For example, 50 with a crit and tough 1 becomes 100, and def 30 leaves 70.
        bool isCrt = IsCrt(sourceCrt);
        if (isCrt)
        {
            dmg *= (float)tough * physicsCrtRate;
        }
        if (!isPierce)
        {
            dmg -= (float)def;
        }

        if (dmg < 1)
        {
            dmg = 1;
        }

        // A shield may absorb the whole hit, in which case hp is unchanged and nothing is shown.
        dmg = status.ReduceShield(dmg);

        if (dmg == 0)
        {
            return 0f;
        }

        // hp stays within 0..hpMax, and reaching 0 marks the hero dead.
        hp = Mathf.Clamp(hp - dmg, 0, hpMax);

        anim.Play(anim.ShowDamage(dmg, isCrt, false));
        anim.Play(anim.TweenHp(hp, hpMax));

        if (hp <= 0)
        {
            Die();
        }

        return dmg;
    }

    /// <summary>
    /// Crits double damage without tough, and res replaces def. The animations are started as
    /// coroutines on this Hero rather than passed to anim.Play.
    /// </summary>
    public float PoisonDamage(float dmg, bool isPierce, float sourceCrt)
    {
        bool isCrt = IsCrt(sourceCrt);
        if (isCrt)
        {
            dmg *= physicsCrtRate;
        }
        if (!isPierce)
        {
            dmg -= (float)res;
        }

        if (dmg < 1)
        {
            dmg = 1;
        }

        dmg = status.ReduceShield(dmg);

        if (dmg == 0)
        {
            return 0f;
        }

        hp = Mathf.Clamp(hp - dmg, 0, hpMax);

        StartCoroutine(anim.ShowDamage(dmg, isCrt, true));
        StartCoroutine(anim.TweenHp(hp, hpMax));

        if (hp <= 0)
        {
            Die();
        }

        return dmg;
    }

    public float MagicDamage(float dmg, bool isPierce, float sourceCrt)
    {
        bool isCrt = IsCrt(sourceCrt);
        // Crits double damage without tough, and res replaces def.
        if (isCrt)
        {
            dmg *= magicCrtRate;
        }
        if (!isPierce)
        {
            dmg -= (float)res;
        }

        if (dmg < 1)
        {
            dmg = 1;
        }

        dmg = status.ReduceShield(dmg);

        if (dmg == 0)
        {
            return 0f;
        }

        hp = Mathf.Clamp(hp - dmg, 0, hpMax);

        anim.Play(anim.ShowDamage(dmg, isCrt, true));
        anim.Play(anim.TweenHp(hp, hpMax));

        if (hp <= 0)
        {
            Die();
        }

        return dmg;
    }

    public bool IsLeftSide()
    {
        return seat < Board.MAX_SEATS / 2;
    }

    public void Heal(float h, float sourceCrt)
    {
        // h is also passed as theoryH.
        Heal(h, h, sourceCrt);
    }

    public void Heal(float h, float theoryH, float sourceCrt)
    {
        bool isCrt = IsCrt(sourceCrt);

        // Scaled by beHealRate before the crit; for example, 40 with rate 0.5 and a crit gives 40.
        // The result is clamped to hpMax, with no minimum heal.
        h *= (float)beHealRate;

        if (isCrt)
        {
            h *= healCrtRate;
        }

        hp = Mathf.Clamp(hp + h, 0, hpMax);

        anim.Play(anim.ShowHeal(h, isCrt));
        anim.Play(anim.TweenHp(hp, hpMax));
    }

    public void Tick()
    {
        status.Tick();
    }

    public void End()
    {
        status.End();
    }

    public void Miss()
    {
        anim.Play("Miss");
    }

    public void Die()
    {
        dead = true;
        anim.Play(anim.PlayDie());

        Debug.LogWarning("Die");

        // Only right-side deaths trigger pickups.
        if (!IsLeftSide())
        {
            Pickup();
        }       
    }

    public void Pickup()
    {
        anim.Play(anim.PickupMoney((int)heroInfo.dropMoney));


        // Right-side seats 6–11 map to loot lists 0–5 for the current round. totalItems is the
        // dungeon-wide item count passed to the pickup animation.
        var loots = Dungeon.Instance.monsterManager.GetLoots(Dungeon.Instance.round)[seat - 6];

        if (loots != null && loots.Count > 0)
        {
            Dungeon.Instance.totalItems += loots.Count;
            anim.Play(anim.PickupItem(Dungeon.Instance.totalItems, loots.Count));
        }
    }

    public bool CanAction()
    {
        return !IsDeadOrNull();
    }

}
