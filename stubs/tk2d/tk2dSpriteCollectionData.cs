// Stand-in for 2D Toolkit: a sprite collection, as the list of its sprites.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    public int GetSpriteIdByName(string name)
    {
        return System.Array.FindIndex(spriteDefinitions, d => d.name == name);
    }
}
