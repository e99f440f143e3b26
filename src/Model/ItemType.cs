namespace Model
{
    public enum ItemType
    {
        None,
        money,
        bookSilver,
        bookGolden,
        material,
        spirit,
    }
}
