/*
 * The two summon books.
 */
namespace Model
{
	public enum SummonBookType
	{
		silverBook,
		goldenBook,
	}
}
