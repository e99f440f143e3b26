/*
 * What a SlotItem draws: icon, background and frame sprites, stars, the amount, level and job
 * texts, and the locked, empty and can-add marks. The GenFrom methods build it from a skill, an
 * equipment, a hero, an item or a loot.
 */
using UnityEngine;

public class SlotInfo
{
    public string icon = string.Empty;
    public string bgImage = string.Empty;
    public string frameImage = string.Empty;
    public string jobImage = string.Empty;
    public int star;
    public string amountText = string.Empty;
    public string levelText = string.Empty;
    public AmountConfig amountConfig;
    public bool showFrame;
    public bool canAdd;
    public bool locked;
    public bool empty;

    public static SlotInfo GenFromSkillInfo(SkillInfo info, bool showFrame = false, bool showLevel = false)
    {
        SlotInfo si = new SlotInfo { showFrame = showFrame };
        if (info == null || info.isNull)
        {
            si.empty = true;
            return si;
        }
        si.icon = info.icon;
        if (showLevel)
        {
            si.levelText = string.Format("Lv.{0}", info.level);
        }
        return si;
    }

    public static SlotInfo GenFromEquipInfo(EquipmentInfo info, bool showFrame = true, bool addPower = false)
    {
        return new SlotInfo
        {
            showFrame = showFrame,
            icon = info.icon,
            bgImage = info.bgImage,
            frameImage = info.frameImage,
            star = info.star,
            canAdd = addPower,
        };
    }

    public static SlotInfo GenFromHeroInfo(HeroInfo info, bool showFrame = false, bool locked = false, bool showLevel = false, bool showJob = false)
    {
        return new SlotInfo
        {
            showFrame = showFrame,
            locked = locked,
            icon = HeroItem.GetHeroImage(info),
            bgImage = GameConfig.CardBackgroundImage((int)info.hDesc.job, info.star),
            star = info.star,
            levelText = showLevel ? string.Format("Lv.{0}", info.level) : string.Empty,
            jobImage = showJob ? info.smallJobFlagImage : string.Empty,
        };
    }

    /// <summary>
    /// cond, when given, is drawn in place of the amount (e.g. "3/10" pieces). Without cond or
    /// config no amount is drawn.
    /// </summary>
    public static SlotInfo GenFromItemInfo(ItemInfo info, bool showFrame = false, AmountConfig cfg = null, string cond = null)
    {
        SlotInfo si = new SlotInfo
        {
            showFrame = showFrame,
            icon = info.icon,
            bgImage = info.bgImage,
            frameImage = info.frameImage,
            star = info.star,
            amountConfig = cfg,
        };
        if (!string.IsNullOrEmpty(cond))
        {
            si.amountText = cond;
        }
        else if (cfg != null && (info.quantity != 1 || cfg.showSingle))
        {
            si.amountText = cfg.prefix + info.quantity;
        }
        return si;
    }

    public static SlotInfo GenFromLoot(Loot loot, bool showFrame = false, AmountConfig cfg = null)
    {
        if (loot.type == LootType.hero)
        {
            return GenFromHeroInfo(loot.heroinfo, showFrame);
        }
        return GenFromItemInfo(loot.iteminfo, showFrame, cfg);
    }

    /// <summary>
    /// Leaves only the picture: no amount, level or marks.
    /// </summary>
    public static void SetDefault(SlotInfo info)
    {
        info.amountText = string.Empty;
        info.levelText = string.Empty;
        info.jobImage = string.Empty;
        info.locked = false;
        info.canAdd = false;
    }
}
