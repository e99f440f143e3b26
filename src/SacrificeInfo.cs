/*
 * Sacrificing a hero that is not in the team: it leaves the player's heroes and its spirit
 * pieces, as many as its star's evolve row costs, go to the bag.
 */
public class SacrificeInfo
{
	public HeroInfo heroInfo;
	public ItemInfo heroSpirit;

	public SacrificeInfo(HeroInfo hero)
	{
		heroInfo = hero;
		heroSpirit = ItemInfo.CreateItem(hero.spiritId, GameData.data.evolveCsvs[hero.star].sprirtCost);
	}

	public string numberString
	{
		get
		{
			return string.Format("X{0}", heroSpirit.quantity);
		}
	}

	public bool Sacrifice()
	{
		if(heroInfo.isEquiped)
		{
			return false;
		}
		UserData.Instance.heroDatas.Remove(heroInfo.data);
		UserData.ItemManager.AddItem(heroSpirit, true);
		return true;
	}
}
