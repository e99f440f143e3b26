/*
 * What the power-up screen lists for a hero: its base stat rows and its bonus rows.
 */
using System.Collections.Generic;

public class PowerUpInfo
{
	public List<Model.Property> properties;
	public List<Model.Property> powerProperties;
}
