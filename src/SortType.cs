/*
 * The hero list orders that the bottom bar's sort button steps through.
 */
namespace SideMenu
{
    public enum SortType
    {
        star,
        level,
        job,
    }
}
