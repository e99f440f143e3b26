// Stand-in for 2D Toolkit: a sprite drawn only inside ClipRect (fractions of the sprite, 0 to 1).
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}
