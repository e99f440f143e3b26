/*
 * Kind of a Loot: nothing, a bag item (money, books, materials, spirits) or a hero card.
 */
public enum LootType
{
    None,
    item,
    hero,
}
