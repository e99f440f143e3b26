/*
 * Builds an Attack from a skill's effect list and applies it to targets. GenerateAttack looks up
 * each Effect by name in the events table. The matching static builder reads the effect's numeric
 * values and scales them by the source hero's stats and the skill level. It then adds a handler to
 * the attack's target list or its self list. The Attack also carries hit and crit chances copied
 * from the source, plus pierce, buff and no-miss flags that builders set. Each handler's Apply
 * later runs against a concrete target, changing its health, status or properties, and damage
 * handlers return the amount dealt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;

/// <summary>
/// 对技能效果的加工解析类
/// </summary>
[System.Serializable]
public class Attack{
    /// <summary>
    /// Maps each effect name to its builder; GenerateAttack logs an error and skips any effect
    /// whose name is not a key here, so an effect type takes part only once it is listed in this
    /// table.
    /// </summary>
    public static Dictionary<EffectName, EffectEvent> events = new Dictionary<EffectName, EffectEvent>()
    {
        {EffectName.Damage, Damage},
        {EffectName.Magic, Magic},
        {EffectName.Heal, Heal},
        {EffectName.Poison, Poison},
        {EffectName.Silent, Silent},
        {EffectName.Drain, Drain},
        {EffectName.Stun, Stun},
        {EffectName.Shield, Shield},
        {EffectName.HealHP, HealHP},
        {EffectName.Hot, Hot},
        {EffectName.ATKBuff, AtkBuff},
        {EffectName.AtkIncrease, AtkIncrease},
        {EffectName.Enhance, Enhance},
        {EffectName.EnhanceR, EnhanceR},
        {EffectName.Reduce, Reduce},
        {EffectName.ReduceR, ReduceR},
        {EffectName.Dispel, Dispel},
        {EffectName.Charge, Charge}
    };
    /// <summary>
    /// Passed to the target's Damage and MagicDamage calls by every damage-dealing handler of this
    /// attack.
    /// </summary>
    public bool isPierce;
    /// <summary>
    /// Hit chance, copied from the source hero at the end of GenerateAttack; IsMiss subtracts the
    /// target's evasion from it.
    /// </summary>
    public float acc;
    /// <summary>
    /// When true, IsMiss reports a hit without any roll.
    /// </summary>
    public bool noMissing;
    /// <summary>
    /// Set together with buffLevel by IsBuff; a buff attack's hit is decided by comparing buffLevel
    /// with the target's level instead of by acc.
    /// </summary>
    public bool isBuff;
    public int buffLevel;
    /// <summary>
    /// Crit chance copied from the source; handlers pass it on to Damage, MagicDamage and Heal.
    /// </summary>
    public float crt;
    /// <summary>
    /// AttackPacket.DoApply runs these in list order on each target that is not missed; effects
    /// built with self set go to selfHandlers instead.
    /// </summary>
    public List<EffectHandler> targetHandlers = new List<EffectHandler>();
    public List<EffectHandler> selfHandlers = new List<EffectHandler>();
    /// <summary>
    /// Animation descriptions for the three stages, starting as empty arrays rather than null.
    /// </summary>
    public AnimationDesc[] prefaceAnims = new AnimationDesc[0];
    public AnimationDesc[] transmissionAnims = new AnimationDesc[0];
    public AnimationDesc[] finalAnims = new AnimationDesc[0];

    /// <summary>
    /// 解析Model技能效果的效果块, 返回一个攻击手柄
    /// </summary>
	public delegate EffectHandler EffectEvent(Hero source, int skillLevel, Attack attack, Effect effect, bool self);
    /// <summary>
    /// 生成攻击对象的方法
    /// </summary>
    /// <param name="source">攻击者</param>
    /// <param name="skillLevel">攻击者攻击等级</param>
    /// <param name="attack">返回的Attack对象</param>
    /// <param name="effect">攻击效果</param>
    /// <param name="self">作用对象是否为自己</param>
    public static Attack.EffectHandler Poison(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Upfront hit scaled only by attack (values[0] × atk); when it is zero, PoisonHandler
        // deals no direct damage and only applies the poison.
        float damage = effect.values[0] * source.atk;
        // Total poison damage: for example, values 30 and 10 at skill level 3 give 30 + 10 × 3 =
        // 60, which PoisonHandler splits into three parts of 20.
        float poisonDmg = effect.values[1] + effect.values[2] * skillLevel;
        var handle = new PoisonHandler() { damage = damage, poisonDmg = poisonDmg };
        attack.AddHandler(handle, self);
        // Every builder returns null; its work is the handler it adds to attack.
        return null;
    }
    public static Attack.EffectHandler Silent(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Silence is marked as a buff attack, so it hits by the level roll rather than by accuracy
        // against evasion.
        attack.IsBuff(skillLevel);
        var handle = new SilentHandler() { turn = effect.values[0] };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Stun(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Stun is not marked as a buff, so it uses the normal accuracy-against-evasion roll.
        var handle = new StunHandler() { turn = effect.values[0] };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Heal(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Scales with attack: for example, values 0.5, 20 and 5 with atk 100 at level 2 give 50 +
        // 20 + 10 = 80; a total of zero or less adds no handler.
        float heal = effect.values[0] * source.atk + effect.values[1] + effect.values[2] * skillLevel;
        if (heal > 0)
        {
            var handle = new HealHandler() { heal = heal };
            attack.AddHandler(handle, self);
        }
        return null;
    }
    public static Attack.EffectHandler HealHP(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Same formula as Heal, but scaled by the source's maximum HP instead of attack.
        float heal = effect.values[0] * source.hpMax + effect.values[1] + effect.values[2] * skillLevel;
        if (heal > 0)
        {
            var handle = new HealHandler() { heal = heal };
            attack.AddHandler(handle, self);
        }
        return null;
    }
    public static Attack.EffectHandler Magic(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Same formula as Damage; the handler routes the amount through the target's MagicDamage
        // instead.
        float damage = effect.values[0] * source.atk + effect.values[1] + effect.values[2] * skillLevel;
        if (damage > 0)
        {
            var handle = new MagicHandler() { damage = damage };
            attack.AddHandler(handle, self);
        }
        return null;
    }
    public static Attack.EffectHandler Damage(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // 攻击类技能
        float damage = effect.values[0] * source.atk + effect.values[1] + effect.values[2] * skillLevel;
        // For example, values 1.2, 50 and 10 with atk 100 at level 3 give 120 + 50 + 30 = 200; a
        // non-positive total adds no handler.
        if (damage > 0)
        {
            var handle = new DamageHandler() { damage = damage };
            attack.AddHandler(handle, self);
        }
        return null;
    }
    public static Attack.EffectHandler Hot(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Here values[0] is the duration and the amount moves to values[1] to values[3];
        // HotHandler later splits the total evenly per turn.
        float value = effect.values[1] * source.atk + effect.values[2] + effect.values[3] * skillLevel;
        if (value > 0)
	    {
		    var handle = new HotHandler(){ value = value, turn = effect.values[0]};
            attack.AddHandler(handle, self);
	    }
        return null;
    }
    public static Attack.EffectHandler Drain(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        float damage = effect.values[0] * source.atk + effect.values[1] + effect.values[2] * skillLevel;
        // values[3] is optional; without it, a fifth of the damage actually dealt is returned to
        // the caster.
        float drainRate = effect.ExistValue(3) ? effect.values[3] : 0.2f;
        if (damage > 0)
        {
            var handle = new DrainHandler() { damage = damage, drainRate = drainRate };
            attack.AddHandler(handle, self);
        }
        return null;
    }
    public static Attack.EffectHandler Enhance(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // values[0] picks the property through PropHandler's type table; this variant sets only
        // value and leaves rate at 0.
        float value = effect.values[1] + effect.values[2] * skillLevel;
        var handle = new PropHandler() { isEnhance = true, type = (int)effect.values[0], value = value };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler EnhanceR(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Rate variant of Enhance: it sets rate and leaves value at 0.
        float rate = effect.values[1] + effect.values[2] * skillLevel;
        var handle = new PropHandler() { isEnhance = true, type = (int)effect.values[0], rate = rate };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler ReduceR(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        float rate = effect.values[1] + effect.values[2] * skillLevel;
        // isEnhance stays false, so PropHandler reduces the chosen property by rate.
        var handle = new PropHandler() { type = (int)effect.values[0], rate = rate };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Dispel(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Dispel rolls by level like other buff attacks; noMissing is cleared so that IsMiss does
        // not skip the roll.
        attack.IsBuff(skillLevel);
        attack.noMissing = false;
        var handle = new GeneralHandler()
        {
            applyFunc = (host, target, att) =>
            {
                // Removes every debuff in one pass, calling onRemove on each before it leaves the
                // list; statuses that are not debuffs stay.
                target.status.list.RemoveAll(buf =>
                {
                    if (buf.isDebuff)
                    {
                        buf.onRemove();
                        return true;
                    }
                    else
                        return false;
                });
                // Returns an empty result because nothing is dealt.
                return new AttackResult();
            }
        };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Charge(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        var handle = new GeneralHandler()
        {
            applyFunc = (host, target, att) =>
            {
                // Adds one aura status to the target with fixed arguments, whatever the skill
                // level.
                target.status.AddStatus(Status.StatusType.aura, 1f, false);
                return new AttackResult();
            }
        };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Reduce(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        float value = effect.values[1] + effect.values[2] * skillLevel;
        // Flat-value counterpart of ReduceR.
        var handle = new PropHandler() { type = (int)effect.values[0], value = value };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Shield(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // values[0] is the duration and values[1] to values[2] give the scaled shield amount; both
        // are passed unchanged to the target's status.
        float value = effect.values[1] + effect.values[2] * skillLevel;
        float turn = effect.values[0];
        var handle = new ShieldHandler() { value = value, turn = turn };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler AtkBuff(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Same layout as Shield: duration first, then a base amount with per-level growth.
        float value = effect.values[1] + effect.values[2] * skillLevel;
        float turn = effect.values[0];
        var handle = new AtkBuffHandler() { value = value, turn = turn };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler AtkIncrease(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Only two values are read here, a base and a per-level growth, with no duration field.
        float value = effect.values[0] + effect.values[1] * skillLevel;
        var handle = new AtkIncreaseHandler() { value = value };
        attack.AddHandler(handle, self);
        return null;
    }
    public static Attack.EffectHandler Pierce(Hero source, int skillLevel, Attack attack, Effect effect, bool self)
    {
        // Sets a flag instead of adding a handler, so it changes how every damage handler of this
        // attack calls Damage.
        attack.isPierce = true;
        return null;
    }

	/// <summary>
	/// 生成攻击类
	/// </summary>
	/// <param name="source">攻击者</param>
	/// <param name="level">攻击者的攻击等级</param>
	/// <param name="targetEffects">对攻击对象的效果</param>
	/// <param name="selfEffects">对自己的效果</param>
    public static Attack GenerateAttack(Hero source, int level, Effect[] targetEffects, Effect[] selfEffects)
    {
        // All builders change this one Attack, so handlers pile up in the order the effects
        // appear.
        var attack = new Attack();
        // targetEffects is iterated without a null check, unlike selfEffects, so callers pass an
        // array, possibly empty.
        foreach (var effect in targetEffects)
        {
            EffectEvent handle = null;
            if (events.TryGetValue(effect.name, out handle))
                handle(source, level, attack, effect, false);
            else
            {
                Debug.LogError("Can not find effect: " + effect.name);
            }
        }
        if (selfEffects != null)
        {
            foreach (var effect in selfEffects)
            {
                EffectEvent handle = null;
                if (events.TryGetValue(effect.name, out handle))
                    handle(source, level, attack, effect, true);
                else
                {
                    Debug.LogError("Can not find effect: " + effect.name);
                }
            }
        }
        // Hit and crit chances are copied after all builders run, so builders cannot read them;
        // with a null source both stay 0.
        if (source != null)
        {
            attack.acc = source.acc;
            attack.crt = source.crt;
        }
        return attack;
    }
	public static Attack GenerateAttack(Hero hero, int level, Effect[] targetEffects)
	{
		// Overload for skills without self effects.
		return GenerateAttack(hero, level, targetEffects, null);
	}
    public void AddHandler(EffectHandler handler, bool self)
    {
        if (self)
            this.selfHandlers.Add(handler);
        else
            this.targetHandlers.Add(handler);
    }
    public void IsBuff(int skillLevel)
    {
        // Turns the hit decision for the whole attack into the level-based roll.
        this.isBuff = true;
        this.buffLevel = skillLevel;
    }

    /// <summary>
    /// 使用指定攻击手段的方法
    /// </summary>
    [Serializable]
    public abstract class EffectHandler
    {
        /// <summary>
        /// Applies one effect to one target; damage handlers return an AttackResult with the amount
        /// dealt and the others return null, so callers must allow null.
        /// </summary>
        public abstract AttackResult Apply(Hero source, Hero target, Attack attack);
    }
    [Serializable]
    public class GeneralHandler : EffectHandler
    {
        /// <summary>
        /// Lets a builder supply its effect as a lambda; it must be set before Apply, or invoking
        /// the null delegate throws.
        /// </summary>
        public Func<Hero, Hero, Attack, AttackResult> applyFunc;
        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            return applyFunc(source, target, attack);
        }
    }
    [Serializable]
    public class DamageHandler : EffectHandler
    {
        public float damage;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            var ret = new AttackResult();
            // The target works out the final amount from pierce and crit, and the value it
            // returns, not the raw damage, is recorded.
            ret.damage += target.Damage(damage, attack.isPierce, attack.crt);
            return ret;
        }
    }
    [Serializable]
    public class DrainHandler: EffectHandler
    {
        public float damage;
        public float drainRate;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            var ret = new AttackResult();
            float realDmg = target.Damage(damage, attack.isPierce, attack.crt);
            ret.damage += realDmg;
            // Healing is based on the damage actually dealt: 150 dealt at rate 0.2 restores 30 to
            // the source, with 0 as the second argument instead of the crit chance.
            source.Heal(realDmg * drainRate, 0);
            return ret;
        }
    }
    [System.Serializable]
    public class PropHandler : EffectHandler
    {
        public int type;
        public bool isEnhance;
        public float rate;
        public float value;

        /// <summary>
        /// Maps the effect's numeric type to the property name passed to the target's GetProperty.
        /// </summary>
        private static Dictionary<int, string> propertyNames = new Dictionary<int, string>()
        {
            {1, "atk"},
            {2, "mag"},
            {3, "hpMax"},
            {4, "atkIncrease"},
            {5, "res"},
            {6, "basicAtk"},
            {7, "tough"},
            {8, "def"},
            {9, "res"},
            {10,"drains"},
			{11,"beHealRate"}
        };

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            if (!propertyNames.ContainsKey(type))
            {
                Debug.LogError(string.Format("{0} {1} {2}", type, source.transform.parent.name, target.transform.parent.name));
            }
            // Both rate and value are passed; each builder sets only one of them, so the other is
            // 0.
            if (isEnhance)
                target.GetProperty(propertyNames[type]).Enhance(rate, value);
            else
                target.GetProperty(propertyNames[type]).Reduce(rate, value);
            return null;
        }
    }
    [Serializable]
    public class MagicHandler : EffectHandler
    {
        public float damage;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            var ret = new AttackResult();
            // Magic damage is recorded in magicDamage, separate from physical damage.
            ret.magicDamage += target.MagicDamage(damage, attack.isPierce, attack.crt);
            return ret;
        }
    }
    [Serializable]
    public class HealHandler : EffectHandler
    {
        public float heal;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            // Passes the attack's crit chance, unlike the drain heal, which passes 0.
            target.Heal(heal, attack.crt);
            return null;
        }
    }
    [Serializable]
    public class StunHandler : EffectHandler
    {
        public float turn;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            target.status.Stun(turn);
            return null;
        }
    }
    [Serializable]
    public class SilentHandler : EffectHandler
    {
        public float turn;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            target.status.Silent(turn);
            return null;
        }
    }
    [Serializable]
    public class ShieldHandler : EffectHandler
    {
        public float value;
        public float turn;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            target.status.Shield(value, turn);
            return null;
        }
    }
    [Serializable]
    public class PoisonHandler : EffectHandler
    {
        public float damage;
        public float poisonDmg;

        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            // Applies the poison status before the direct hit, as three equal parts with 3 as the
            // second argument: a total of 60 becomes 20 each.
            target.status.BePoison(poisonDmg/3,3);
            if (damage > 0)
            {
                var ret = new AttackResult();
                ret.damage += target.Damage(damage, attack.isPierce, attack.crt);
                return ret;
            }
            return null;
        }
    }
    [Serializable]
    public class AtkBuffHandler : EffectHandler
    {
        public float value;
        public float turn;
        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            target.status.AddAtkBuff(value, turn);
            return null;
        }
    }
    [Serializable]
    public class AtkIncreaseHandler : EffectHandler
    {
        public float value;
        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            target.status.AddAtkIncrease(value, 999);
            return null;
        }
    }
    [Serializable]
    public class HotHandler : EffectHandler
    {
        public float value;
        public float turn;
        public override AttackResult Apply(Hero source, Hero target, Attack attack)
        {
            // Divides the total by the duration: 90 over 3 turns becomes 30 per turn.
            target.status.AddHot(value/turn, turn);
            return null;
        }
    }
}
