/*
 * The game events that move a quest's progress.
 */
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
