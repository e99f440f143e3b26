namespace Model
{
    public enum ResearchType
    {
        prop,
    }
}
