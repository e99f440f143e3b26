/*
 * The kind of one step in a skill's animation row.
 */
namespace Model
{
	public enum AnimationType
	{
		newnode,
		animation,
		action,
	}
}
