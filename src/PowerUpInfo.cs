/*
 * What the power-up screen lists for a hero: its base stat rows and its bonus rows, read from
 * the hero each time, so they follow a power-up.
 */
using System.Collections.Generic;

public class PowerUpInfo
{
	public HeroInfo hero;
	public List<Model.Property> properties { get { return hero.baseProperties; } }
	public List<Model.Property> powerProperties { get { return hero.bonusProperties; } }
}
