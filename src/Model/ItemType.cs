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
