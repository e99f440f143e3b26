namespace Model
{
    public enum QuestTarget
    {
        SkillUpgrade,
        EquipmentEnhance,
        Shop,
        BuyGold,
        DungeonAny,
        DungeonHard,
        DungeonHell,
        DungeonGold,
        DungeonMaterial,
        DungeonSlame,
        DungeonRaid,
        Summon,
    }
}
