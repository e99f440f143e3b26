/*
 * One hero's next star: the hero now and after, the spirit pieces that the evolve row asks for
 * and the skill that unlocks at that star. Evolve spends the pieces and raises the star.
 */
using System;

public class EvolveInfo
{
	public HeroInfo heroInfo;
	public HeroInfo nextHeroInfo;
	public ItemInfo heroPiece;
	public SkillInfo newSkill;
	public string evolveFailStr;

	public EvolveInfo(HeroInfo hero)
	{
		heroInfo = hero;
		nextHeroInfo = HeroInfo.CreateHero(hero.Id, hero.star + 1, hero.power, hero.level);
		heroPiece = ItemInfo.CreateItem(hero.spiritId, GameData.data.evolveCsvs[hero.star].sprirtCost);
		newSkill = Array.Find(nextHeroInfo.skillInfos, s => s != null && !s.isNull && !s.isSecJobSkill && !s.isLock && s.desc.unlockStar == hero.star + 1);
	}

	/// <summary>
	/// A '~' marks where the new skill's icon sits.
	/// </summary>
	public string evolveDetail
	{
		get
		{
			string detail = string.Format(Language.GetString("Evolve to {0} star"), heroInfo.star + 1);
			if(newSkill != null)
			{
				detail += "\n" + Language.GetString("New skill") + " ~ " + newSkill.name;
			}
			return detail;
		}
	}

	public bool Evolve()
	{
		if(heroInfo.isMaxStar)
		{
			evolveFailStr = "evolvemax";
			return false;
		}
		if(!heroPiece.canSummon || !heroPiece.Consume(false))
		{
			evolveFailStr = "Not enough spirits";
			return false;
		}
		var data = heroInfo.data;
		data.star++;
		UserData.Instance.ownedHerosMap.Add(data.heroId, data.star);
		heroInfo.Refresh();
		UserData.Save();
		heroInfo.onDetailChange();
		heroInfo.onSkillLevelUp();
		return true;
	}
}
