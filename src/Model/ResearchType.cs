/*
 * What a research row improves.
 */
namespace Model
{
	public enum ResearchType
	{
		prop,
	}
}
