/*
 * What an item row is: money, a summon book, a material or a hero's spirit pieces.
 */
namespace Model
{
	public enum ItemType
	{
		money,
		bookSilver,
		bookGolden,
		material,
		spirit,
	}
}
