namespace Model
{
    public enum AnimationType
    {
        newnode,
        animation,
        action,
    }
}
