/*
 * How a skill effect chooses its targets on the board.
 */
namespace Model
{
	public enum TargetChoice
	{
		standard,
		line,
		front,
		row,
		back,
		all,
		randomTwo,
		randomThree,
		spawn,
		allies,
		allyHp,
		allyHpTopThree,
		self,
		weakest,
		allyBack,
		cleave,
	}
}
