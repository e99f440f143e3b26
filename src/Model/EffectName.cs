/*
 * The effects a skill row can carry, named as the skill table's effect text writes them.
 */
namespace Model
{
	/// <summary>
	/// Names are parsed from the skill table's effect text, so they match it exactly.
	/// </summary>
	public enum EffectName
	{
		Damage,
		Magic,
		Heal,
		Poison,
		Silent,
		Drain,
		Stun,
		Shield,
		HealHP,
		Hot,
		ATKBuff,
		AtkIncrease,
		Enhance,
		EnhanceR,
		Reduce,
		ReduceR,
		Dispel,
		Charge,
		Property,
	}
}
