// Stand-in for 2D Toolkit: a sprite, as plain data (its collection, sprite id and colour).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;

    [SerializeField]
    Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return Collection != null && spriteId >= 0 && spriteId < Collection.spriteDefinitions.Length ? Collection.spriteDefinitions[spriteId] : null; }
    }

    /// <summary>Switches to the named sprite of the collection; false when it has none of that name.</summary>
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        int id = newCollection.GetSpriteIdByName(spriteName);
        if (id < 0)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
            return false;
        }
        Collection = newCollection;
        spriteId = id;
        return true;
    }
}
