/*
 * Serializable record for one hero row, holding names, base stats with matching Level fields,
 * skill ids and equipment arrays; rows live in Data.heroCsvs.
 */
using System;

namespace Model
{
	[System.Serializable]
	public class HeroDesc : BaseModel
	{
		// IDs
		public Job job;

		// Base info
		public bool isCard;
		public bool isHero;

		public int star;

		// Base stats
		public String[] name;
		public String[] nameEN;
		public String[] nameCN;
		public int[] icon;
		public float hp;
		public float atk;
		public float def;
		public float res;
		public float eva;
		public float acc;
		public float crt;

		public float hpLevel;
		public float atkLevel;
		public float defLevel;
		public float resLevel;
		public float accLevel;
		public float crtLevel;
		public float evaLevel;

		public int[] skillId;

		// Equipments
		public int[] equipments;
		/// <summary>
		/// Nothing here ties its length to equipments.
		/// </summary>
		public int[] equipmentBonus;
	}
}
