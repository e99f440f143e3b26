/*
 * The six hero jobs, numbered 1 to 6 as the job table keys them.
 */
namespace Model
{
	/// <summary>
	/// The six jobs are numbered 1 to 6; ResearchManager indexes with (int)job - 1.
	/// </summary>
	public enum Job
	{
		None = 0,
		Warrior = 1,
		Knight = 2,
		Archer = 3,
		Mage = 4,
		Priest = 5,
		Thief = 6,
	}
}
