/*
 * One dropped or summoned reward: a bag item (iteminfo) or a hero card (heroinfo). type says
 * which of the two is set.
 */
using System;

[Serializable]
public class Loot
{
    public LootType type;
    public ItemInfo iteminfo;
    public HeroInfo heroinfo;

    public int id
    {
        get
        {
            return type == LootType.hero ? heroinfo.Id : iteminfo.id;
        }
    }

    public static Loot GenerateLootByItemId(int itemId)
    {
        return new Loot { type = LootType.item, iteminfo = ItemInfo.CreateItem(itemId) };
    }

    public static Loot GenerateLootByHero(HeroInfo hero)
    {
        return new Loot { type = LootType.hero, heroinfo = hero };
    }
}
