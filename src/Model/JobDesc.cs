/*
 * Serializable record for one job row, holding names, elite stat values, a basicAttack int,
 * research values and a drops list; rows live in Data.jobCsvs.
 */
using System;

namespace Model
{
	[System.Serializable]
	public class JobDesc : BaseModel
	{
		// Name
		public string name;
		public string nameEN;
		public string nameCN;

		public float eliteAtk;
		public float eliteDef;
		public float eliteRes;
		public float eliteHp;
		public float eliteCrt;
		public float eliteEva;

		public int basicAttack;  // Basic Attack

		public int researchAp;
		public int researchHp;

		public int[] drops;   // Drops item list
	}
}
