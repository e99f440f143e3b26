// Stand-in for 2D Toolkit: one sprite of a sprite collection.
[System.Serializable]
public class tk2dSpriteDefinition
{
    public string name;
}
