namespace Model
{
    public enum SummonBookType
    {
        silverBook,
        goldenBook,
    }
}
