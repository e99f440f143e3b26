/*
 * Finds the game's sprites by name.
 */
using UnityEngine;

public static class SpriteFactory
{
    public static Sprite GetSpriteByName(string name)
    {
        return Resources.Load<Sprite>(name);
    }
}
